public class ActionJump : ActionType
{
    /// <summary>
    /// Jumps to a provided scene and node
    /// </summary>
    /// <param name="lineData">Contains the file to jump to and the node name of the file to jump to.</param>
    public override void Execute(string[] lineData)
    {
        string fileToJumpTo = lineData[0];

        // One field carries both file and node, as in "End/End".
        DialogueSystem.Jump(fileToJumpTo);
    }
}
