using UnityEngine;

public class ActionTitle : ActionType
{
    /// <summary>
    /// Changes the title shown above the conversation
    /// </summary>
    /// <param name="lineData">The new title.</param>
    public override void Execute(string[] lineData)
    {
        DialogueSystem.UIController.SetTitle(lineData[0]);
    }
}
