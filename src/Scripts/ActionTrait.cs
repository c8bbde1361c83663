using System.Globalization;
using UnityEngine;

public class ActionTrait : ActionType
{
    /// <summary>
    /// Adjusts one of the player's traits
    /// </summary>
    /// <remarks>
    /// Trait:/[trait name]/[amount]
    /// </remarks>
    /// <param name="lineData">The trait's name and the amount to adjust it by.</param>
    public override void Execute(string[] lineData)
    {
        // The amount is parsed with the invariant culture, so "-1" reads the same in every region.
        // A missing amount throws.
        DialogueSystem.TraitManager.AdjustTrait(lineData[0], int.Parse(lineData[1], CultureInfo.InvariantCulture));
    }
}
