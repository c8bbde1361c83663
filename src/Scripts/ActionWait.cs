using System.Globalization;
using UnityEngine;

public class ActionWait : ActionType
{
    /// <summary>
    /// Shows the waiting text for a while before the story goes on
    /// </summary>
    /// <remarks>
    /// Wait:/[time in seconds]
    /// </remarks>
    /// <param name="lineData">The wait time in seconds.</param>
    public override void Execute(string[] lineData)
    {
        // The invariant culture keeps the dot as the decimal mark, so "0.5" is half a second in
        // any region.
        DialogueSystem.UIController.Wait(float.Parse(lineData[0], CultureInfo.InvariantCulture));
    }
}
