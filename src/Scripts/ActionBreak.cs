using System.Globalization;
using UnityEngine;

public class ActionBreak : ActionType
{
    /// <summary>
    /// Used to start a break within the converstion by Dialogue Parser
    /// </summary>
    /// <remarks>
    /// Break:/[time in minutes]
    /// </remarks>
    /// <param name="lineData">The break time in minutes.</param>
    public override void Execute(string[] lineData)
    {
        //Our break time
        float breakTime = float.Parse(lineData[0], CultureInfo.InvariantCulture);

        // The invariant culture parses "2.5" the same in every locale. Text that is not a number
        // throws.
        DialogueSystem.UIController.StartBreak(breakTime);
    }
}
