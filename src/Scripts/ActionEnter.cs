using UnityEngine;

public class ActionEnter : ActionType
{
    /// <summary>
    /// Gets things ready to take an enter
    /// </summary>
    public override void Execute(string[] lineData)
    {
        //The type of variable to store the action in while the enter popup is open
        string variableType = lineData[0];

        //The string name to store the input under
        string variableName = lineData[1];

        //The text to display at the top of the enter box
        string text = lineData[2];
        
        // The story resumes only when Done is clicked on a known Variable or DialogueVariable.
        DialogueSystem.UIController.DisplayEnterPopup(variableType, variableName, text);
    }
}
