using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tracks opposing pairs of counts per trait, looked up by name ignoring case, and rates each trait
/// by countUp's share of the total.
/// </summary>
public class TraitManager : MonoBehaviour
{
    //USE: Used to keep track of player behavior and other adjustable traits within visual novels
    [Header("Settings")]

    //The thresholds for what qualifies as low or high
    [Range(0f, 1f)]
    public float lowThreshold = 0.30f;
    /// <summary>
    /// High is tested before Low and both bounds are inclusive, so a share of exactly 0.70 is High
    /// and exactly 0.30 is Low.
    /// </summary>
    [Range(0f, 1f)]
    public float highThreshold = 0.70f;

    //A list of traits
    public List<Trait> traits = new List<Trait>();

    /// <summary>
    /// Given a tag, determines if the tag matches any existing traits
    /// </summary>
    /// <param name="traitNameToCheck">The tag to check</param>
    /// <returns>True if the given tag matches an initialized trait</returns>
    public bool IsTrait(string traitNameToCheck)
    {
        //Loops through all existing traits
        foreach (Trait trait in traits)
        {
            //If the given tag matches one of the trait tags, return the boolean true
            if (traitNameToCheck.ToLower() == trait.name.ToLower()) { return true; }
        }

        //Otherwise, return the boolean false
        return false;
    }

    /// <summary>
    /// Determines where the value of a trait lies (low, average, high)
    /// </summary>
    /// <param name="traitName">The name of the trait to check</param>
    /// <returns>TraitValueEnum indicating where the trait lies on the spectrum</returns>
    public TraitValueEnum CheckTrait(string traitName)
    {
        //Calls the GetTrait method
        if (!GetTrait(traitName, out Trait currentTrait)) { return TraitValueEnum.Undefined; }

        //Returns the Check method
        return CheckTrait(currentTrait);
    }

    //Overload the CheckTrait method for Traits
    public TraitValueEnum CheckTrait(Trait trait)
    {
        //Calculates the percentage of a trait
        float traitPercentage = trait.countUp / (trait.countUp + trait.countDown);

        //Determines where the value lies
        if (traitPercentage >= highThreshold) { return TraitValueEnum.High; }
        else if (traitPercentage <= lowThreshold) { return TraitValueEnum.Low; }
        else { return TraitValueEnum.Average; }
    }

    /// <summary>
    /// Adjusts a given trait
    /// </summary>
    /// <param name="traitName">The trait to adjust</param>
    /// <param name="traitAdj">The amount to adjust it by</param>
    public void AdjustTrait(string traitName, int traitAdj)
    {
        // Logged before the lookup, so unknown names also show here, followed by the error from
        // GetTrait.
        Debug.Log($"Trait {traitName} adjusted: {traitAdj}");

        //If the trait cannot be fetched, do not adjust the trait
        if (!GetTrait(traitName, out Trait targetTrait)) { return; }

        //If the adjustment is a positive, adjust like so
        if (traitAdj >= 0) { targetTrait.countUp += traitAdj; }

        //If the adjustment is a negative, adjust like so
        else { targetTrait.countDown += Mathf.Abs(traitAdj); }

        //Marks as ready so the story can continue going
        DialogueSystem.Ready();
    }

    /// <summary>
    /// This is mainly used to determine how Violet will respond to an action.
    /// </summary>
    /// <returns>Fetches the highest and/or average trait in the trait list</returns>
    public string GetDominantTrait()
    {
        //Creates a new trait list to store 
        List<Trait> tempTraitList = new List<Trait>();

        //Loops through all traits
        foreach (Trait trait in traits)
        {
            //If the trait is high, add it to the list
            if (CheckTrait(trait) == TraitValueEnum.High) { tempTraitList.Add(trait); }
        }

        //If the high list is empty, see if there are any other qualifying traits
        if (tempTraitList.Count == 0)
        {
            //Loops through all traits
            foreach (Trait trait in traits)
            {
                //If the trait is average, add it to the list
                if (CheckTrait(trait) == TraitValueEnum.Average) { tempTraitList.Add(trait); }
            }
        }

        //If the average list is empty, it means nothing qualified therefore all traits
        if (tempTraitList.Count == 0) { tempTraitList = traits; }

        //Gets one random trait from the list if it contains more than one trait
        if (tempTraitList.Count != 1) { return tempTraitList[Random.Range(0, tempTraitList.Count)].name; }

        //Otherwise, return that trait
        else { return tempTraitList[0].name; }
    }

    /// <summary>
    /// Attempts to get an existing trait given a tag
    /// </summary>
    /// <param name="name">The tag to check with</param>
    /// <param name="tempTrait">An out variable used to capture a specific trait</param>
    /// <returns>True if trait exists, otherwise false</returns>
    private bool GetTrait(string name, out Trait tempTrait)
    {
        //Creates a temporary trait that is replaced by the matching trait if it exists
        tempTrait = new Trait();

        //Checks to see if the given variable is a trait
        if (!IsTrait(name))
        {
            //Logs an error for debug
            Debug.LogError(name + " is not a valid Trait");

            //Returns false in the case of a trait error
            return false;
        }

        //Loops through all traits
        foreach (Trait trait in traits)
        {
            //If the tag given matches a trait, it saves it to the tempTrait variable
            if (name.ToLower() == trait.name.ToLower()) { tempTrait = trait; }
        }

        //Returns true (success)
        return true;
    }

    /// <summary>
    /// Determines if the player is fitting a trait.  That is, a low trait indicates the player is low in attribution to the trait but not
    /// necessarily a specific other trait.  This is to give more freedom in the Trait system allowing multiple traits to be low (average, or high).
    /// </summary>
    public enum TraitValueEnum
    {
        /// <summary>
        /// countUp's share is at or below lowThreshold.
        /// </summary>
        Low,
        Average,
        /// <summary>
        /// countUp's share is at or above highThreshold.
        /// </summary>
        High,
        /// <summary>
        /// Only the name overload returns this, when no trait matches.
        /// </summary>
        Undefined
    }

    /// <summary>
    /// The class/struct used to create a trait
    /// </summary>
    [System.Serializable]
    public class Trait
    {
        //The trait name
        public string name;

        //USE: Here, countUp is the left hand side, and countDown is the right hand side
        //The general idea is to keep track of how "extreme" opposites traits are
        public float countUp = 1;
        /// <summary>
        /// Both start at 1, so a new trait sits at 1/2 = 0.5 (Average). One +1 gives 2/3 ≈ 0.67,
        /// still Average, and a second gives 3/4 = 0.75, High.
        /// </summary>
        public float countDown = 1;
    }
}
