using UnityEngine;

public class ActionPlayer : ActionType
{
    /// <summary>
    /// Displays the provided line data as dialogue (right side of UI)
    /// </summary>
    /// <param name="lineData">The line to display as dialogue and colored to indicate it is the player.</param>
    public override void Execute(string[] lineData)
    {
        // Shown at once, with no typing delay, unlike Violet's messages.
        DialogueSystem.UIController.DisplayTextPlayer(lineData[0]);
    }
}
