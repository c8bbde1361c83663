using UnityEngine;

public class ActionInner : ActionType
{
    /// <summary>
    /// Displays the provided line data as an inner thought
    /// </summary>
    /// <param name="lineData">The line to display as an inner thought.</param>
    public override void Execute(string[] lineData)
    {
        // Shown at once with no typing delay.
        DialogueSystem.UIController.DisplayTextInner(lineData[0]);
    }
}
