// Plays Unity's part on the console: builds the scene, runs about 60 frames a second, prints what the screen shows
// as it changes, and reads the player's answers from standard input when the game waits on them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

GameScene scene = new GameScene(args.Length > 0 ? args[0] : null);
List<GameObject> shown = new List<GameObject>();
string title = string.Empty, waiting = null, sceneName = null;
int idleFrames = 0;

while (!Host.QuitCalled)
{
    Host.Frame();
    Thread.Sleep(16);
    Show();

    //The game waits on the player once nothing has run for a second
    idleFrames = Host.IsWaiting ? 0 : idleFrames + 1;
    if (idleFrames >= 60 && Ask()) { idleFrames = 0; }
}

//Prints what changed on the screen since the last frame
void Show()
{
    if (scene.title.text != title) { title = scene.title.text; Console.WriteLine("== " + title + " =="); }

    List<GameObject> messages = scene.viewport.transform.Cast<Transform>().Select(message => message.gameObject).ToList();
    if (shown.Any(message => !messages.Contains(message))) { shown.Clear(); Console.WriteLine("-- the conversation is cleared --"); }
    foreach (GameObject message in messages.Where(message => message.activeSelf && !shown.Contains(message)))
    {
        shown.Add(message);
        string text = message.GetComponentInChildren<Text>().text;
        if (message.name.StartsWith(scene.violetMessage.name)) { Console.WriteLine("Violet: " + text); }
        else if (message.name.StartsWith(scene.playerMessage.name)) { Console.WriteLine("You: " + text); }
        else { Console.WriteLine("[" + text + "]"); }
    }

    string nowWaiting = scene.waiting.gameObject.activeSelf ? scene.waiting.text : null;
    if (nowWaiting != null && nowWaiting != waiting) { Console.WriteLine("(" + nowWaiting + ")"); }
    waiting = nowWaiting;

    if (SceneManager.GetActiveScene().name != sceneName)
    {
        sceneName = SceneManager.GetActiveScene().name;
        Console.WriteLine("** Scene: " + sceneName + " **");
    }
}

//Shows what the player can do, reads the answer and acts on it; false when the answer did nothing
bool Ask()
{
    for (int i = 0; i < scene.choices.Length; i++)
    {
        if (scene.choices[i].interactable) { Console.WriteLine((i + 1) + ") " + scene.choices[i].GetComponentInChildren<Text>().text); }
    }
    EnterPopup popup = scene.enterPopup;
    if (popup.gameObject.activeSelf) { Console.WriteLine("Enter: " + popup.txtContent.text); }
    PuzzleManager.Puzzle puzzle = DialogueSystem.PuzzleManager.puzzles.FirstOrDefault(shownPuzzle => shownPuzzle.screen.activeSelf);
    if (puzzle != null) { Console.WriteLine("Puzzle: " + puzzle.name + " (Enter solves it)"); }
    Console.Write("(m debug, q quit) > ");

    string input = Console.ReadLine();
    if (Console.IsInputRedirected) { Console.WriteLine(input); }
    if (input == null || input.Trim() == "q") { scene.exit.onClick.Invoke(); }
    else if (input.Trim() == "m") { Host.ReleaseKey(KeyCode.M); }
    else if (popup.gameObject.activeSelf)
    {
        popup.playerInput.text = input;
        popup.btnDone.onClick.Invoke();
    }
    else if (puzzle != null) { puzzle.screen.GetComponentInChildren<Button>().onClick.Invoke(); }
    else if (int.TryParse(input, out int choice) && choice >= 1 && choice <= scene.choices.Length && scene.choices[choice - 1].interactable)
    {
        scene.choices[choice - 1].onClick.Invoke();
    }
    else { return false; }
    return true;
}
