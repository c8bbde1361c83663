/// <summary>
/// The names of the scenes
/// </summary>
public static class ScreenName
{
    public const string START_SCREEN = "main";
    public const string DEBUG_SCREEN = "Debug";
}
