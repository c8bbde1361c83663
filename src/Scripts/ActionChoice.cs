using UnityEngine;

public class ActionChoice : ActionType
{
    /// <summary>
    /// Used to execute a branch based on the player's decision
    /// </summary>
    /// <remarks>
    /// Choice:/[text]/[path to jump to]
    /// </remarks>
    /// <param name="lineData">Contains a tuple with the text displayed and the destination it jumps to.</param>
    public override void Execute(string[] lineData)
    {
        //The first value in the line is the message to display for the choice
        //The second value in the line is the location to jump to
        string messageToDisplay = lineData[0];
        // The line needs two fields; a missing destination throws.
        string destination = lineData[1];

        // This does not block: the button is set up and the story resumes after the delay.
        DialogueSystem.UIController.SetChoice(messageToDisplay, destination);
    }
}
