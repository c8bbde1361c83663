using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class DialogueParser : MonoBehaviour
{
    //The node the story starts at, as File/Node
    public string startNode = "Thursday Night/Start";

    //The lines of the current node and the next one to run
    private string[] lines = new string[0];
    private int nextLine = 0;

    //Marks the line in hand as done
    private bool isReady = false;

    private HashSet<string> visitedNodes = new HashSet<string>();

    /// <summary>
    /// Loads a node from Resources and gets ready to run its first line
    /// </summary>
    /// <param name="node">The node, as File/Node.</param>
    public void Jump(string node)
    {
        TextAsset nodeFile = Resources.Load<TextAsset>(node);
        if (nodeFile == null) { Debug.LogError(node + " is not a valid node"); return; }

        lines = nodeFile.text.Split('\n');
        nextLine = 0;
        visitedNodes.Add(node);
        Ready();
    }

    /// <summary>
    /// Determines if the story has been to the given node
    /// </summary>
    public bool IsVisitedNode(string node) { return visitedNodes.Contains(node); }

    /// <summary>
    /// Marks the line in hand as done so the next one runs
    /// </summary>
    public void Ready() { isReady = true; }

    //Runs the next line once the line in hand is done; after the last one, waits for a jump
    private void Update()
    {
        if (!isReady || nextLine >= lines.Length) { return; }

        //Skips blank lines
        string line = lines[nextLine++].Trim();
        if (line == string.Empty) { return; }

        //Tag:/field:/field... where the tag names the Action class
        string[] lineData = line.Split(":/");
        Type actionType = Type.GetType("Action" + lineData[0]);
        if (actionType == null || !actionType.IsSubclassOf(typeof(ActionType)))
        {
            Debug.LogError(lineData[0] + " is not a valid action");
            return;
        }

        isReady = false;
        ((ActionType)Activator.CreateInstance(actionType)).Execute(lineData.Skip(1).ToArray());
    }
}
