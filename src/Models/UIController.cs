using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives the texting screen. Most display calls end with DialogueSystem.Ready() to let the story
/// advance; delayed ones call it only after their coroutine finishes.
/// </summary>
public class UIController : MonoBehaviour
{
    [Header("Prefabs")]
    public GameObject violetMessage;
    public GameObject playerMessage;
    public GameObject innerMessage;

    //Miscellaneous variables
    private Text txtTitle;
    private Text txtConversation;
    private ScrollRect conversationWindow;
    private Text txtWaiting;

    private GameObject conversationInput;

    //Variables associated with the break popup
    private Image popupBreak;
    private Text txtPopupBreak;
    private Button btnPopupBreak;

    //Variables associated with the messenger content
    private GameObject messageViewport;
    
    //Variables associated with the enter popups
    private GameObject enterPopup;

    private GameObject textingInterface;

    //Variables that control the speed the different happens during the scene
    [Header("Settings")]
    public float waitTimeViolet = 3f;
    public float waitTimeInner = 3f;
    public float waitTimeEnd = 10f;
    public float choiceDelay = 1f;
    /// <summary>
    /// With the defaults, a message taller than 100 waits 3 * 2 = 6 seconds instead of 3.
    /// </summary>
    public float maxTextHeightBeforeIncrease = 100f; //Height threshold for Violet text
    public float maxTextIncreaseRatio = 2f;

    /// <summary>
    /// The thinking text shows once this node is visited and until endStartNode is visited.
    /// </summary>
    public string mindlinkStartNode = "Friday Morning/Start";
    public string endStartNode = "Saturday Morning/Start";

    public string defaultWaitText = "Violet is typing...";
    public string mindlinkWaitText = "Violet is thinking...";
    public string breakWaitText = "Violet is busy";
    
    public Color defaultTextColor = Color.white;

    //Control/store choice buttons
    private List<Button> allChoiceButtons = new List<Button>();
    /// <summary>
    /// Buttons not yet used by the current choice set. With four buttons, a set holds at most four
    /// choices until ResetChoiceButtons refills it.
    /// </summary>
    private Queue<Button> freeChoiceButtons = new Queue<Button>();

    //Controls
    private bool isScrolling = true;
    private DialogueEnum lastDialogueType = DialogueEnum.None;
    /// <summary>
    /// Only the first SetChoice after a reset waits choiceDelay; later ones in the same set wait 0.
    /// </summary>
    private bool isNewChoice = true;

    /// <summary>
    /// Runs VNStatus checks and initializes the different UIController features
    /// </summary>
    public void InitializeConversationScreen()
    {
        //Conversation content
        txtTitle = GameObject.FindGameObjectWithTag("Title").GetComponent<Text>();
        // Each tag needs an active object in the loaded scene, because the tag search skips
        // inactive objects.
        conversationWindow = GameObject.FindGameObjectWithTag("Conversation Window").GetComponent<ScrollRect>();
        // Any movement of the scroll view turns auto-scroll off, and Update turns it back on at
        // the bottom.
        conversationWindow.onValueChanged.AddListener(x=> { DisableScrollDown(); });
        txtWaiting = GameObject.FindGameObjectWithTag("Waiting").GetComponent<Text>();
        
        //Choices
        allChoiceButtons.Add(GameObject.FindGameObjectWithTag("Choice 1").GetComponent<Button>());
        // The add order is the queue order, so Choice 1 is handed out first, then 2, 3 and 4.
        allChoiceButtons.Add(GameObject.FindGameObjectWithTag("Choice 2").GetComponent<Button>());
        allChoiceButtons.Add(GameObject.FindGameObjectWithTag("Choice 3").GetComponent<Button>());
        allChoiceButtons.Add(GameObject.FindGameObjectWithTag("Choice 4").GetComponent<Button>());
        //Loop through the list of all choice buttons to add them to the Queue
        for (int i = 0; i < allChoiceButtons.Count; i++) { freeChoiceButtons.Enqueue(allChoiceButtons[i]); }

        //Inputs
        conversationInput = GameObject.FindGameObjectWithTag("Conversation Input");

        //Break Popup
        popupBreak = GameObject.FindGameObjectWithTag("Break").GetComponent<Image>();
        txtPopupBreak = GameObject.FindGameObjectWithTag("Break Text").GetComponent<Text>();
        btnPopupBreak = GameObject.FindGameObjectWithTag("Break Button").GetComponent<Button>();

        //Messenger UI variables
        messageViewport = GameObject.FindGameObjectWithTag("Viewport");

        //Enter popup
        enterPopup = GameObject.FindGameObjectWithTag("Enter Popup");
        // It is hidden only after being found, since the tag search could not find it while
        // inactive.
        enterPopup.gameObject.SetActive(false);

        //Grab reference
        textingInterface = GameObject.FindGameObjectWithTag("Texting Interface");

        //Disable the using input screen
        txtWaiting.gameObject.SetActive(false);
        // Input stays hidden until a choice or SetInput(Conversation) shows it.
        SetInput(InputEnum.None);
        popupBreak.gameObject.SetActive(false);

        //Mark it so the while loop can continue
        DialogueSystem.Ready();
    }

    void Update()
    {
        //Debug key for opening the debug screen
        if (Input.GetKeyUp(KeyCode.M))
        {
            OpenDebugScreen();
        }

        //Determines when to enable auto-scrolling again
        if (!isScrolling && conversationWindow.verticalNormalizedPosition == 0) 
        {
            // This needs the exact bottom position 0, so the player has to scroll all the way down
            // to resume auto-scroll.
            isScrolling = true;
        }
    }

    public void DisableScrollDown()
    {
        isScrolling = false;
    }

    private void OpenDebugScreen()
    {
        // Skips reloading when the debug screen is already open.
        if (!DialogueSystem.SceneController.IsCurrentScene(ScreenName.DEBUG_SCREEN))
        DialogueSystem.SceneController.Load(ScreenName.DEBUG_SCREEN);
    }

    /// <summary>
    /// Used to orchestrate the wait which simulates displaying text in-real-time and having a length related to the length of the provided text.
    /// </summary>
    /// <param name="textToDisplay">The text that Violet is sending.</param>
    public void DisplayTextViolet(string textToDisplay)
    {
        //Pass the text into the distraction manager
        DialogueSystem.DistractionManager.HandleDistraction(textToDisplay);

        //Runs the wait routine until it's time to display the prompt
        StartCoroutine(WaitDisplayTextViolet(textToDisplay));
    }

    /// <summary>
    /// Used in isDistracted cases where the text reading for distraction clues has already occurred.
    /// </summary>
    /// <param name="textToDisplay">The text being displayed.</param>
    /// <param name="isDistracted">Determines if it is a distraction message or not.</param>
    public void DisplayTextViolet(string textToDisplay, bool isDistracted)
    {
        //Pass the text into the distraction manager
        if (!isDistracted)
        DialogueSystem.DistractionManager.HandleDistraction(textToDisplay);

        //Runs the wait routine until it's time to display the prompt
        StartCoroutine(WaitDisplayTextViolet(textToDisplay));
    }

    /// <summary>
    /// Shows at once with no typing delay and resumes the story.
    /// </summary>
    public void DisplayTextInner(string textToDisplay)
    {
        GameObject newMessage = Instantiate(innerMessage);
        newMessage.transform.SetParent(messageViewport.transform);
        newMessage.GetComponentInChildren<Text>().text = textToDisplay;
        newMessage.gameObject.SetActive(true);
        ScrollDown();

        DialogueSystem.Ready();
    }

    /// <summary>
    /// Passing false keeps the story paused; StartBreak uses this so the story waits for its
    /// Continue button.
    /// </summary>
    public void DisplayTextInner(string textToDisplay, bool isReady)
    {
        GameObject newMessage = Instantiate(innerMessage);
        newMessage.transform.SetParent(messageViewport.transform);
        newMessage.GetComponentInChildren<Text>().text = textToDisplay;
        ScrollDown();

        //Resume if it's told to resume
        if (isReady) { DialogueSystem.Ready(); }
    }

    /// <summary>
    /// The message is built hidden while the typing indicator shows, then revealed after the wait
    /// and the story resumes.
    /// </summary>
    private IEnumerator WaitDisplayTextViolet(string textToDisplay)
    {
        //Creates the text to display
        GameObject newMessage = Instantiate(violetMessage);
        newMessage.transform.SetParent(messageViewport.transform);
        newMessage.GetComponentInChildren<Text>().text = textToDisplay;

        //Disables it
        newMessage.gameObject.SetActive(false);

        //Fetches the text height
        RectTransform textTransform = newMessage.GetComponentInChildren<Text>().gameObject.GetComponent<RectTransform>();

        // For example, with the defaults a 150-high message waits 6 seconds and an 80-high one
        // waits 3.
        float waitTime = 0;

        //Calculates the wait time based off of what part of the story we are in
        if (textTransform.sizeDelta.y > maxTextHeightBeforeIncrease)
        {
            //Increases the total wait time
            waitTime = waitTimeViolet * maxTextIncreaseRatio;
        }
        //Otherwise, use the normal wait time
        else { waitTime = waitTimeViolet; }

        //Displays custom waiting text if we are in the mindlink scene
        if (DialogueSystem.DialogueParser.IsVisitedNode(mindlinkStartNode) && !DialogueSystem.DialogueParser.IsVisitedNode(endStartNode))
        {
            txtWaiting.text = mindlinkWaitText;
        }
        //Otherwise, default text
        else { txtWaiting.text = defaultWaitText; }
        //Shows the player that Violet is going to text back
        txtWaiting.gameObject.SetActive(true);

        //Wait a few seconds
        yield return new WaitForSeconds(waitTime);

        //Stop waiting
        txtWaiting.gameObject.SetActive(false);

        //Enables the UI text
        newMessage.gameObject.SetActive(true);

        // Scrolls after activation so the newly shown message is part of the layout.
        ScrollDown();

        DialogueSystem.AudioManager.PlayDialogueSound(DialogueEnum.Violet);

        //Resume
        DialogueSystem.Ready();
    }

    /// <summary>
    /// Turns the typing indicator on and leaves it on. WaitDisplayTextViolet or FinishWaiting turn
    /// it off later.
    /// </summary>
    public void DisplayTextPlayer(string textToDisplay)
    {
        //Shows the player that Violet is going to text back
        txtWaiting.gameObject.SetActive(true);

        //Creates the text to display
        GameObject newMessage = Instantiate(playerMessage);
        newMessage.transform.SetParent(messageViewport.transform);
        newMessage.GetComponentInChildren<Text>().text = textToDisplay;

        ScrollDown();

        DialogueSystem.AudioManager.PlayDialogueSound(DialogueEnum.Player);

        DialogueSystem.Ready();
    }

    /// <summary>
    /// Adds one character every conversationRate seconds with a sound each time. For example, 20
    /// characters at 0.05 take 1 second.
    /// </summary>
    private IEnumerator AnimateText(string textToDisplay, float conversationRate, DialogueEnum dialogueType)
    {
        //Goes char by char and is done when the display text count reaches the specified count
        int i = 0;
        while (i < textToDisplay.Length)
        {
            // The postfix increment reads character i and then moves on.
            txtConversation.text += textToDisplay[i++];
            ScrollDown();

            //Play dialogue text-scroll sound effect
            DialogueSystem.AudioManager.PlayDialogueSound(dialogueType);

            yield return new WaitForSeconds(conversationRate);
        }

        //Adds a  line break
        txtConversation.text += "\n";
        ScrollDown();

        DialogueSystem.Ready();
    }

    /// <summary>
    /// The canvas is updated before scrolling so the content size includes new messages, and again
    /// after so the new position applies this frame.
    /// </summary>
    private void ScrollDown()
    {
        //Skip if we turned off scrolling (usually happens if the player chooses to scroll up, for example)
        if (!isScrolling) { return; }

        Canvas.ForceUpdateCanvases();
        conversationWindow.verticalNormalizedPosition = 0f;
        Canvas.ForceUpdateCanvases();
    }

    private void ChangeColor(Color color)
    {
        txtTitle.color = color;
        txtConversation.color = color;
        txtWaiting.color = color;
    }

    /// <summary>
    /// Same text rule as WaitDisplayTextViolet, but the end node is checked first, so after it the
    /// default text always shows.
    /// </summary>
    public void Wait(float delay)
    {
        if (DialogueSystem.DialogueParser.IsVisitedNode(endStartNode)) { txtWaiting.text = defaultWaitText; }
        else if (DialogueSystem.DialogueParser.IsVisitedNode(mindlinkStartNode)) { txtWaiting.text = mindlinkWaitText; }
        else
        {
            txtWaiting.text = defaultWaitText;
        }
        txtWaiting.gameObject.SetActive(true);
        // Ready fires only after the delay, inside FinishWaiting.
        StartCoroutine(FinishWaiting(delay));
    }

    private IEnumerator FinishWaiting(float delay)
    {
        yield return new WaitForSeconds(delay);

        //End the wait phase
        txtWaiting.gameObject.SetActive(false);

        //Go to the next line in the converstion
        DialogueSystem.Ready();
    }
    
    /// <summary>
    /// For example, 1 gives "1 minute" and 2.5 gives "2.5 minutes". The story resumes only when
    /// Continue is clicked.
    /// </summary>
    public void StartBreak(float duration)
    {
        //Initialize string
        string durationMessage = string.Empty;

        //Grammar checking depending on plural or singular form
        if (duration == 1) { durationMessage = "Violet is busy. After " + duration + " minute, she eventually returns."; }
        else { durationMessage = "Violet is busy. After " + duration + " minutes, she eventually returns."; }
        // Only the popup text is set here; the popup is not shown.
        txtPopupBreak.text = durationMessage;        

        txtWaiting.gameObject.SetActive(true);
        txtWaiting.text = breakWaitText;

        // False here keeps the story paused behind the Continue button.
        DisplayTextInner(durationMessage, false);

        // The single-argument overload jumps nowhere: its click resets the buttons, then resumes.
        SetChoice("Continue");
    }

    public void EndBreak()
    {
        // Hides the popup only if it is currently active and enabled.
        if (popupBreak.isActiveAndEnabled) { popupBreak.gameObject.SetActive(false); }
        return;
    }

    //Choice 1
    public void SetChoice(string textToDisplay, string destination)
    {
        //Basically fix the timing problem
        float timeDelay = 0;
        // Only the first choice of a set waits choiceDelay.
        if (isNewChoice) { isNewChoice = false; timeDelay = choiceDelay; }

        StartCoroutine(StartChoice(textToDisplay, destination, timeDelay));
    }

    //Used to add an artificial delay onto choice buttons
    private IEnumerator StartChoice(string textToDisplay, string destination, float waitTime)
    {
        // The free-button check runs after the wait, so it sees buttons taken by choices queued
        // during the delay.
        yield return new WaitForSeconds(waitTime);

        if (freeChoiceButtons.Count == 0)
        {
            Debug.LogError("Too many choices: no free button available");
            yield break;
        }

        //Disable the texting interface and enable the start button
        textingInterface.gameObject.SetActive(false);
        if (!conversationInput.activeSelf) { conversationInput.SetActive(true); }

        //Dequeue the button we intend to use and reenqueue it later on when we call it
        Button freeButton = freeChoiceButtons.Dequeue();

        //Configure and enable it
        freeButton.interactable = true;
        freeButton.GetComponentInChildren<Text>().text = textToDisplay;
        // Listeners run in the order added: jump first, then reset. The reset removes both
        // listeners.
        freeButton.onClick.AddListener(() => { DialogueSystem.Jump(destination); });
        freeButton.onClick.AddListener(() => { ResetChoiceButtons(); });
        // Resumes right away so that further Choice lines can fill the remaining buttons.
        DialogueSystem.Ready();
    }

    //Choice 2
    public void SetChoice(string textToDisplay)
    {
        if (freeChoiceButtons.Count == 0)
        {
            Debug.LogError("Too many choices: no free button available");
            return;
        }

        //Enable the start button if it isn't enabled by SetChoice overload 1
        if (!conversationInput.activeSelf) { conversationInput.SetActive(true); }

        //Disable the texting interface
        textingInterface.gameObject.SetActive(false);

        //Dequeue the button we intend to use and reenqueue it later on when we call it
        Button freeButton = freeChoiceButtons.Dequeue();

        //Configure and enable it
        freeButton.interactable = true;
        freeButton.GetComponentInChildren<Text>().text = textToDisplay;
        freeButton.onClick.AddListener(() => { ResetChoiceButtons(); });
        // Ready is tied to the click, so the story waits for the player.
        freeButton.onClick.AddListener(() => { DialogueSystem.Ready(); });
    }

    /// <summary>
    /// Puts all four buttons back in their original order and clears their text and runtime
    /// listeners. Listeners set in the inspector are not removed by RemoveAllListeners.
    /// </summary>
    public void ResetChoiceButtons()
    {
        //Clears the queue
        freeChoiceButtons.Clear();

        //Loop through the list of all choice buttons to reset, disable, and add them to the queue
        for (int i = 0; i < allChoiceButtons.Count; i++)
        {
            freeChoiceButtons.Enqueue(allChoiceButtons[i]);
            allChoiceButtons[i].interactable = false;
            allChoiceButtons[i].onClick.RemoveAllListeners();
            allChoiceButtons[i].GetComponentInChildren<Text>().text = string.Empty;
        }
        // The next choice set gets choiceDelay again.
        isNewChoice = true;

        //Disable the start button
        conversationInput.SetActive(false);

        //Reenable texting interface
        textingInterface.gameObject.SetActive(true);
    }

    /// <summary>
    /// The type is matched ignoring case against "variable" or "dialoguevariable". The story
    /// resumes only when Done is clicked.
    /// </summary>
    public void DisplayEnterPopup(string variableType, string variableName, string displayText)
    {
        //Initializes the enter popup components
        enterPopup.gameObject.SetActive(true);
        EnterPopup enterValues = enterPopup.GetComponent<EnterPopup>();
        enterValues.txtContent.text = displayText;

        //Variable
        if (variableType.ToLower() == "variable")
        {
            // IsVariable logs its own error too, so an unknown name is logged twice.
            if (!DialogueSystem.VariableManager.IsVariable(variableName))
            {
                Debug.LogError("Error: " + variableName + " is not a real variable");
            }
            else
            {
                VariableManager.Variable variable = DialogueSystem.VariableManager.GetVariable(variableName);
                // Clears handlers from earlier popups so one click writes only the current
                // variable.
                enterValues.btnDone.onClick.RemoveAllListeners();

                //Sets the answer
                enterValues.btnDone.onClick.AddListener(() =>
                {
                    // Reads the input when Done is clicked, not when the popup opens.
                    variable.SetValue(enterValues.playerInput.text);
                });

                //Closes the popup screen
                enterValues.btnDone.onClick.AddListener(() =>
                {
                    enterPopup.gameObject.SetActive(false);
                });

                enterValues.btnDone.onClick.AddListener(() =>
                {
                    DialogueSystem.Ready();
                });
            }
        }
        //Dialogue Variable
        else if (variableType.ToLower() == "dialoguevariable")
        {
            if (!DialogueSystem.VariableManager.IsDialogueVariable(variableName))
            {
                Debug.LogError("Error: " + variableName + " is not a real dialogue variable");
            }
            else
            {
                VariableManager.DialogueVariable variable = DialogueSystem.VariableManager.GetDialogueVariable(variableName);
                enterValues.btnDone.onClick.RemoveAllListeners();

                //Sets the answer
                enterValues.btnDone.onClick.AddListener(() =>
                {
                    // The raw text is stored as-is, with no type.
                    variable.currentValue = enterValues.playerInput.text;
                });

                //Closes the popup screen
                enterValues.btnDone.onClick.AddListener(() =>
                {
                    enterPopup.gameObject.SetActive(false);
                });

                enterValues.btnDone.onClick.AddListener(() =>
                {
                    DialogueSystem.Ready();
                });
            }
        }
        else { Debug.LogError("Error: " + variableType + " is not a valid variable type; you must use either a Variable or a DialogueVariable"); return; }
    }

    /// <summary>
    /// Call to reset the UI in the same scene
    /// </summary>
    private void ResetGame()
    {
        // Cancels pending waits so no delayed Ready fires after the reset.
        StopAllCoroutines();

        DialogueSystem.ClearConversation();
    }

    public void SetInput(InputEnum inputType)
    {
        switch (inputType)
        {
            case InputEnum.Conversation:
                conversationInput.gameObject.SetActive(true);
                break;
            case InputEnum.None:
                conversationInput.gameObject.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// Can be called during a story to change the title as different characters run "apps" on the device or change situations
    /// </summary>
    /// <param name="newTitle">The text to display in the title.</param>
    public void SetTitle(string newTitle)
    {
        txtTitle.text = newTitle;
        DialogueSystem.Ready();
    }

    /// <summary>
    /// Wipes the conversation clean.
    /// </summary>
    public void ClearConversation()
    {
        // Destroy is deferred to the end of the frame, so the children still count until then.
        foreach (Transform child in messageViewport.transform) { Destroy(child.gameObject); }
    }

    //Runs the OnClick exit
    public void OnClickExit()
    {
        // Has no effect in the Unity editor.
        Application.Quit();
    }

    private void OnGameComplete()
    {
        StartCoroutine(GameOver());
    }

    /// <summary>
    /// Waits 3 seconds, then loads the start screen.
    /// </summary>
    private IEnumerator GameOver()
    {
        yield return new WaitForSeconds(3f);
        UnityEngine.SceneManagement.SceneManager.LoadScene(ScreenName.START_SCREEN);
    }

    public enum DialogueEnum
    {
        Player,
        Violet,
        None
    }

    public enum InputEnum
    {
        Conversation,
        None
    }
}
