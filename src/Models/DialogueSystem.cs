using UnityEngine;

public class DialogueSystem : MonoBehaviour
{
    //The managers, all held by the Dialogue System GameObject
    public static UIController UIController { get; private set; }
    public static SceneController SceneController { get; private set; }
    public static DistractionManager DistractionManager { get; private set; }
    public static DialogueParser DialogueParser { get; private set; }
    public static AudioManager AudioManager { get; private set; }
    public static VariableManager VariableManager { get; private set; }
    public static PuzzleManager PuzzleManager { get; private set; }
    public static TraitManager TraitManager { get; private set; }

    //Grabs the managers from this GameObject
    private void Awake()
    {
        UIController = GetComponent<UIController>();
        SceneController = GetComponent<SceneController>();
        DistractionManager = GetComponent<DistractionManager>();
        DialogueParser = GetComponent<DialogueParser>();
        AudioManager = GetComponent<AudioManager>();
        VariableManager = GetComponent<VariableManager>();
        PuzzleManager = GetComponent<PuzzleManager>();
        TraitManager = GetComponent<TraitManager>();
    }

    //Sets up the conversation screen and starts the story
    private void Start()
    {
        UIController.InitializeConversationScreen();
        Jump(DialogueParser.startNode);
    }

    /// <summary>
    /// Marks the line in hand as done so the story can continue going
    /// </summary>
    public static void Ready() { DialogueParser.Ready(); }

    /// <summary>
    /// Continues the story from the first line of the given node
    /// </summary>
    /// <param name="node">The node, as File/Node.</param>
    public static void Jump(string node) { DialogueParser.Jump(node); }

    /// <summary>
    /// Wipes the conversation clean.
    /// </summary>
    public static void ClearConversation() { UIController.ClearConversation(); }
}
