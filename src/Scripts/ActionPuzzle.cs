using UnityEngine;

public class ActionPuzzle : ActionType
{
    /// <summary>
    /// Starts the puzzle with the given name
    /// </summary>
    public override void Execute(string[] lineData)
    {
        //Fetches the name of the puzzle we want to call
        string puzzleName = lineData[0];
        // Ready is not called here; the puzzle manager decides when to resume.
        DialogueSystem.PuzzleManager.StartPuzzle(puzzleName);
    }
}
