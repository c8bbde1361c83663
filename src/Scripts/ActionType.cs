public abstract class ActionType
{
    /// <summary>
    /// Runs one line of the story
    /// </summary>
    /// <param name="lineData">The fields of the line that follow its tag.</param>
    public abstract void Execute(string[] lineData);
}
