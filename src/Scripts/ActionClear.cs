using UnityEngine;

public class ActionClear : ActionType
{
    /// <summary>
    /// Resumes at once; clearing does not wait on the player.
    /// </summary>
    public override void Execute(string[] lineData)
    {
        //First, clears the UI
        DialogueSystem.ClearConversation();

        //Marks as ready so the story can continue going
        DialogueSystem.Ready();
    }
}
