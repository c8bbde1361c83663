using System.Collections.Generic;
using UnityEngine;

public class PuzzleManager : MonoBehaviour
{
    //A list of puzzles
    public List<Puzzle> puzzles = new List<Puzzle>();

    //The puzzle being played
    private Puzzle currentPuzzle;

    /// <summary>
    /// Shows the screen of the puzzle with the given name
    /// </summary>
    /// <param name="puzzleName">The name of the puzzle</param>
    public void StartPuzzle(string puzzleName)
    {
        foreach (Puzzle puzzle in puzzles)
        {
            if (puzzleName.ToLower() == puzzle.name.ToLower())
            {
                currentPuzzle = puzzle;
                puzzle.screen.SetActive(true);
                return;
            }
        }

        //Logs an error for debug
        Debug.LogError(puzzleName + " is not a valid Puzzle");
    }

    /// <summary>
    /// Called by the puzzle's own button once it is solved: hides it and continues the story
    /// </summary>
    public void EndPuzzle()
    {
        currentPuzzle.screen.SetActive(false);
        DialogueSystem.Ready();
    }

    /// <summary>
    /// The class used to create a puzzle
    /// </summary>
    [System.Serializable]
    public class Puzzle
    {
        //The puzzle name
        public string name;

        //The GameObject that is the puzzle's screen
        public GameObject screen;
    }
}
