using UnityEngine;

public class ActionEnd : ActionType
{
    /// <summary>
    /// Used to jump to the end scene
    /// </summary>
    /// <param name="lineData">Not used.</param>
    public override void Execute(string[] lineData)
    {
        // Goes to the story's End node instead of loading a scene.
        DialogueSystem.Jump("End/End");
    }

    /// <summary>
    /// Ends the game
    /// </summary>
    private void EndGame()
    {
        DialogueSystem.SceneController.Load(ScreenName.START_SCREEN);
    }
}
