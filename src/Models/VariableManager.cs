using System;
using UnityEngine;

/// <summary>
/// Looks variables up by name ignoring case. Values are stored as strings and parsed for each
/// operation.
/// </summary>
public class VariableManager : MonoBehaviour
{
    //Ref to the variables
    //Lets Dialogue access by string input
    public Variable[] variables;
    /// <summary>
    /// These are not reset in Awake, so they keep their serialized currentValue.
    /// </summary>
    public DialogueVariable[] dialogueVariables;

    //Initialize default values on start
    private void Awake()
    {
        // currentValue is private and not serialized, so it stays null until this reset copies
        // defaultValue in.
        foreach (Variable variable in variables) { variable.ResetValue(); }
    }

    /// <summary>
    /// Determines if the provided name corresponds to a Variable.
    /// </summary>
    /// <param name="name">The name you wish to check.</param>
    /// <returns>True if the name is a Variable</returns>
    public bool IsVariable(string name)
    {
        //Checks for a match
        foreach (Variable variable in variables)
        {
            if (name.ToLower() == variable.name.ToLower()) { return true; }
        }

        //Log a useful error
        Debug.LogError(name + " is not a valid variable");

        // The error is logged here, so a failed check needs no extra logging by callers.
        return false;
    }

    /// <summary>
    /// Determines if the provided name corresponds to a DialogueVariable.
    /// </summary>
    /// <param name="name">The name you wish to check.</param>
    /// <returns>True if the name is a DialogueVariable</returns>
    public bool IsDialogueVariable(string name)
    {
        //Checks for a match
        foreach (DialogueVariable variable in dialogueVariables)
        {
            if (name.ToLower() == variable.name.ToLower()) { return true; }
        }

        //Log a useful error
        Debug.LogError(name + " is not a valid dialogue variable");

        return false;
    }

    /// <summary>
    /// Gets the variable from its string name.
    /// </summary>
    /// <param name="name">The string name of the variable.</param>
    /// <returns>The inspector set value for the variable.</returns>
    public Variable GetVariable(string name)
    {
        //Initialized a default variable
        //Used if there is no match
        Variable variable = new Variable();

        //Gets the matching variable
        foreach (Variable var in variables)
        {
            // There is no break, so with duplicate names the last match wins. With no match, a new
            // unlisted Variable with a null name comes back.
            if (name.ToLower() == var.name.ToLower()) { variable = var; }
        }

        //Returns the variable
        return variable;
    }

    /// <summary>
    /// Gets the dialogue variable from its string name.
    /// </summary>
    /// <param name="name">The string name of the dialogue variable.</param>
    /// <returns>The inspector set value for the dialogue variable.</returns>
    public DialogueVariable GetDialogueVariable(string name)
    {
        //Initialized a default variable
        //Used if there is no match
        DialogueVariable variable = new DialogueVariable();

        //Gets the matching variable
        foreach (DialogueVariable var in dialogueVariables)
        {
            // With no match, the new empty DialogueVariable returned is not in the array, so
            // writes to it are not kept.
            if (name.ToLower() == var.name.ToLower()) { variable = var; }
        }

        //Returns the variable
        return variable;
    }

    /// <summary>
    /// This class houses the information for any Variable we create in the game that is NOT meant ONLY for Dialogue.
    /// </summary>
    [System.Serializable]
    public class Variable
    {
        /// <summary>
        /// Resets the value
        /// </summary>
        public void ResetValue() { currentValue = defaultValue; }

        /// <summary>
        /// Indicate what you want the name of the variable to be.
        /// </summary>
        public string name;

        /// <summary>
        /// Provide the type of the variable.
        /// </summary>
        public VariableType variableType;

        /// <summary>
        /// Completely set a new value.
        /// </summary>
        /// <param name="newValue">The new value of the variable.</param>
        public void SetValue(string newValue) { currentValue = newValue; }

        /// <summary>
        /// Adds value for ints, strings, and floats only
        /// </summary>
        /// <param name="newValue">The new value of the variable</param>
        public void AddValue(string newValue)
        {
            // Parsing and ToString use the current culture. For example, Int "5" plus "3" gives
            // "8".
            switch (variableType)
            {
                case VariableType.Int:
                    //Creates and initializes two test values for add/sub operations
                    int compareValue = 0, val = 0;

                    //Trys to set the strings as an int
                    if (int.TryParse(currentValue, out val) && int.TryParse(newValue, out compareValue))
                    {
                        //When able, does the op
                        currentValue = (val + compareValue).ToString();
                    }
                    else { Debug.LogError("Check " + currentValue + " and " + newValue + " to make sure both are ints"); }

                    break;

                case VariableType.String:
                    // Appends text, so "ab" plus "c" gives "abc".
                    currentValue += newValue;
                    break;

                case VariableType.Float:
                    //Creates and initializes two test values for add/sub operations
                    float compareValue1 = 0, val1 = 0;

                    //Trys to set the strings as a float
                    if (float.TryParse(currentValue, out val1) && float.TryParse(newValue, out compareValue1))
                    {
                        //When able, does the op
                        currentValue = (val1 + compareValue1).ToString();
                    }
                    else { Debug.LogError("Check " + currentValue + " and " + newValue + " to make sure both are floats"); }

                    break;

                // Bool cannot be added to; currentValue is left unchanged.
                case VariableType.Bool:
                    Debug.LogError("Cannot add to a bool value");
                    break;
            }
        }

        /// <summary>
        /// Subtracts value for ints and floats only
        /// </summary>
        /// <param name="newValue">The new value of the variable</param>
        public void SubtractValue(string newValue)
        {
            switch (variableType)
            {
                // For example, "5" minus "8" gives "-3". If either value fails to parse,
                // currentValue is unchanged.
                case VariableType.Int:
                    //Creates and initializes two test values for add/sub operations
                    int compareValue = 0, val = 0;

                    //Trys to set the strings as an int
                    if (int.TryParse(currentValue, out val) && int.TryParse(newValue, out compareValue))
                    {
                        //When able, does the op
                        currentValue = (val - compareValue).ToString();
                    }
                    else { Debug.LogError("Check " + currentValue + " and " + newValue + " to make sure both are ints"); }

                    break;

                case VariableType.String:
                    Debug.LogError("Cannot subtract from a string value");
                    break;

                case VariableType.Float:
                    //Creates and initializes two test values for add/sub operations
                    float compareValue1 = 0, val1 = 0;

                    //Trys to set the strings as a float
                    if (float.TryParse(currentValue, out val1) && float.TryParse(newValue, out compareValue1))
                    {
                        //When able, does the op
                        currentValue = (val1 - compareValue1).ToString();
                    }
                    else { Debug.LogError("Check " + currentValue + " and " + newValue + " to make sure both are floats"); }

                    break;

                case VariableType.Bool:
                    Debug.LogError("Cannot subtract from a bool value");
                    break;
            }
        }

        /// <summary>
        /// Takes a generic type parameter to provide a cast operation.
        /// </summary>
        /// <typeparam name="T">The type this returns.</typeparam>
        /// <returns>The variable as a certain type.</returns>
        public T GetValue<T>() { return (T)Convert.ChangeType(currentValue, typeof(T)); }

        //Checks the current value vs the supplied string value, ignoring case
        public bool CheckValue(string valueToCheck)
        {
            // Ignores case, so "True" matches "true".
            if (currentValue.ToLower() == valueToCheck.ToLower()) { return true; }
            else { return false; }
        }

        /// <summary>
        /// Only set at runtime, through ResetValue or SetValue.
        /// </summary>
        private string currentValue;
        /// <summary>
        /// A blank default starts as "", which Int or Float adds cannot parse until a number is
        /// set.
        /// </summary>
        public string defaultValue = string.Empty;
    }

    /// <summary>
    /// This class houses the information for a dialogue variable.
    /// </summary>
    [System.Serializable]
    public class DialogueVariable
    {
        /// <summary>
        /// Indicate what you want the name of the variable to be.
        /// </summary>
        public string name = string.Empty;

        /// <summary>
        /// Provide the value of the variable as a string.
        /// </summary>
        /// <remarks>
        /// Because the parser already handles dialogue input as a string before its conversion, using a string
        /// here saves both time and space.
        /// </remarks>
        public string currentValue = string.Empty;
    }

    /// <summary>
    /// An enum that defines what type of variable it is.
    /// </summary>
    public enum VariableType
    {
        Bool,
        String,
        Int,
        Float
    }
}
