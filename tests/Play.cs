using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

//The state is static, so the tests run one at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game as the example does: a new scene, a story of the test's own, frames run by game time
/// </summary>
public static class Play
{
    public static StringWriter Errors;

    /// <summary>
    /// Builds the scene with the story starting at the given lines (or at the shipped start node) and runs its first frame
    /// </summary>
    public static GameScene Start(params string[] lines)
    {
        // The story file must exist before the scene is built, because the scene reads it while
        // starting.
        if (lines.Length > 0) { Node("Test/Start", lines); }
        // Each scene gets a fresh error writer, so Errors holds only this test's logs; one test
        // compares the whole text.
        Errors = new StringWriter();
        Console.SetError(Errors);
        Host.Clear();
        // Null makes the scene use the shipped start node.
        GameScene scene = new GameScene(lines.Length > 0 ? "Test/Start" : null);
        Host.Frame();
        return scene;
    }

    public static void Node(string node, params string[] lines)
    {
        // Every test writes "Test/Start" to the same path, which is one reason tests cannot run in
        // parallel.
        string file = Path.Combine(AppContext.BaseDirectory, "Resources", node + ".txt");
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        File.WriteAllLines(file, lines);
    }

    public static void Seconds(float seconds)
    {
        // There are 60 frames to a game second, so 2 s runs 120 frames.
        for (int frame = 0; frame < seconds * 60; frame++) { Host.Frame(); }
    }

    /// <summary>
    /// The messages shown in the viewport, as "Violet: text", "Player: text" or "Inner: text"
    /// </summary>
    public static string[] Messages(GameScene scene)
    {
        // Only active children count. "Violet Message(Clone)" becomes "Violet: ".
        return scene.viewport.transform.Cast<Transform>().Where(message => message.gameObject.activeSelf)
            .Select(message => message.gameObject.name.Replace(" Message(Clone)", ": ") + message.GetComponentInChildren<Text>().text).ToArray();
    }

    public static string ChoiceText(GameScene scene, int choice) { return scene.choices[choice].GetComponentInChildren<Text>().text; }
}
