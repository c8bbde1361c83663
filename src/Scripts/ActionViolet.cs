using UnityEngine;

public class ActionViolet : ActionType
{
    /// <summary>
    /// Displays the provided line data as Violet's text (left side of UI)
    /// </summary>
    /// <param name="lineData">The line Violet texts.</param>
    public override void Execute(string[] lineData)
    {
        DialogueSystem.UIController.DisplayTextViolet(lineData[0]);
    }
}
