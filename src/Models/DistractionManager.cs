using System.Collections.Generic;
using UnityEngine;

public class DistractionManager : MonoBehaviour
{
    //USE: Words Violet may text that distract the player
    public List<Distraction> distractions = new List<Distraction>();

    /// <summary>
    /// Shows the thought of each clue that the text holds, ignoring case
    /// </summary>
    /// <param name="text">The text Violet is sending.</param>
    public void HandleDistraction(string text)
    {
        foreach (Distraction distraction in distractions)
        {
            //Violet's own message resumes the story, so the thought does not
            if (text.ToLower().Contains(distraction.clue.ToLower()))
            {
                DialogueSystem.UIController.DisplayTextInner(distraction.thought, false);
            }
        }
    }

    /// <summary>
    /// The class used to create a distraction
    /// </summary>
    [System.Serializable]
    public class Distraction
    {
        //The word that distracts the player
        public string clue;

        //The thought it gives the player
        public string thought;
    }
}
