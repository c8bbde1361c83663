// Builds the scene that Unity would load: the objects that UIController finds by tag, the three message prefabs,
// the "Dialogue System" with every manager and the inspector data that the story uses, and the exit button.
// The example and the tests use it.
using UnityEngine;
using UnityEngine.UI;

public class GameScene
{
    public Text title, waiting;
    public ScrollRect conversationWindow;
    public GameObject viewport, violetMessage, playerMessage, innerMessage;
    public Button[] choices = new Button[4];
    public EnterPopup enterPopup;
    public Button exit;

    public GameScene(string startNode = null)
    {
        //The conversation screen
        title = Make<Text>("Title");
        conversationWindow = Make<ScrollRect>("Conversation Window");
        viewport = Make("Viewport", conversationWindow.gameObject);
        waiting = Make<Text>("Waiting");
        Make("Texting Interface");

        //Choices, the break popup and the enter popup
        GameObject conversationInput = Make("Conversation Input");
        for (int i = 0; i < choices.Length; i++)
        {
            choices[i] = Make<Button>("Choice " + (i + 1), conversationInput);
            choices[i].interactable = false;
            Make<Text>("Text", choices[i].gameObject);
        }
        Image popupBreak = Make<Image>("Break");
        Make<Text>("Break Text", popupBreak.gameObject);
        Make<Button>("Break Button", popupBreak.gameObject);
        enterPopup = Make<EnterPopup>("Enter Popup");
        enterPopup.txtContent = Make<Text>("Content", enterPopup.gameObject);
        enterPopup.btnDone = Make<Button>("Done", enterPopup.gameObject);
        enterPopup.playerInput = Make<InputField>("Input", enterPopup.gameObject);

        //Message prefabs
        violetMessage = Prefab("Violet Message");
        playerMessage = Prefab("Player Message");
        innerMessage = Prefab("Inner Message");

        //The Dialogue System and its managers
        GameObject system = new GameObject("Dialogue System");
        system.AddComponent<DialogueSystem>();
        UIController uiController = system.AddComponent<UIController>();
        uiController.violetMessage = violetMessage;
        uiController.playerMessage = playerMessage;
        uiController.innerMessage = innerMessage;
        DialogueParser dialogueParser = system.AddComponent<DialogueParser>();
        if (startNode != null) { dialogueParser.startNode = startNode; }
        system.AddComponent<SceneController>();

        VariableManager variableManager = system.AddComponent<VariableManager>();
        variableManager.variables = new[] { new VariableManager.Variable { name = "Name", variableType = VariableManager.VariableType.String } };
        variableManager.dialogueVariables = new[] { new VariableManager.DialogueVariable { name = "Mood" } };
        system.AddComponent<TraitManager>().traits.Add(new TraitManager.Trait { name = "Kind" });
        system.AddComponent<DistractionManager>().distractions.Add(new DistractionManager.Distraction { clue = "coffee", thought = "I could use a coffee too." });

        //Each puzzle's screen has a button that ends it once it is solved
        PuzzleManager puzzleManager = system.AddComponent<PuzzleManager>();
        GameObject lockScreen = Make("Lock Puzzle");
        lockScreen.SetActive(false);
        Make<Button>("Solve", lockScreen).onClick.AddListener(puzzleManager.EndPuzzle);
        puzzleManager.puzzles.Add(new PuzzleManager.Puzzle { name = "Lock", screen = lockScreen });

        AudioManager audioManager = system.AddComponent<AudioManager>();
        audioManager.audioSource = system.AddComponent<AudioSource>();
        audioManager.violetSound = new AudioClip { name = "Violet" };
        audioManager.playerSound = new AudioClip { name = "Player" };

        exit = Make<Button>("Exit");
        exit.onClick.AddListener(uiController.OnClickExit);
    }

    //A GameObject named and tagged as given
    private static GameObject Make(string name, GameObject parent = null)
    {
        GameObject gameObject = new GameObject(name) { tag = name };
        if (parent != null) { gameObject.transform.SetParent(parent.transform); }
        return gameObject;
    }

    private static T Make<T>(string name, GameObject parent = null) where T : Component, new()
    {
        return Make(name, parent).AddComponent<T>();
    }

    //A message prefab: a GameObject with a Text child
    private static GameObject Prefab(string name)
    {
        GameObject prefab = Make(name);
        Make<Text>("Text", prefab);
        return prefab;
    }
}
