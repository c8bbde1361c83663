/*
 * Drives the game through Play, one story feature per test: each test writes its own Test/Start
 * node (and any node it jumps to), builds a fresh GameScene, runs game time at 60 frames a second,
 * then reads the title, waiting label, message list, choice buttons, popup and the managers
 * reached through DialogueSystem. Story lines are fields split by :/, with the action first. The
 * managers are static state, so every test begins with Play.Start, and any extra node must be
 * written before the story reaches it.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// One test a job, through the scene that the example builds
/// </summary>
public class JobTests
{
    /// <summary>
    /// With no lines, Play.Start writes no node, so the scene opens on its default node, which the
    /// first assertion shows to be Thursday Night/Start; the popup and waiting label begin hidden.
    /// </summary>
    [Fact]
    public void StartSetsUpTheScreenAndRunsTheShippedStartNode()
    {
        GameScene scene = Play.Start();

        Assert.True(DialogueSystem.DialogueParser.IsVisitedNode("Thursday Night/Start"));
        Assert.Equal("Unknown Number", scene.title.text);
        Assert.False(scene.enterPopup.gameObject.activeSelf);
        Assert.False(scene.waiting.gameObject.activeSelf);
    }

    [Fact]
    public void TitleVioletWaitAndTraitPlayThrough()
    {
        GameScene scene = Play.Start("Title:/Violet", "Violet:/Hey, you there?", "Wait:/2", "Trait:/Kind:/1", "Title:/Done");
        // After a tenth of a second the title and waiting label have already changed, but Violet's
        // message is held back while she is shown typing.
        Play.Seconds(0.1f);
        Assert.Equal("Violet", scene.title.text);
        Assert.Equal("Violet is typing...", scene.waiting.text);
        Assert.True(scene.waiting.gameObject.activeSelf);
        Assert.Empty(Play.Messages(scene));

        // By 3.1 s the message is in, and the waiting label stays up for the Wait:/2 that follows
        // it.
        Play.Seconds(3);
        Assert.Equal(new[] { "Violet: Hey, you there?" }, Play.Messages(scene));
        Assert.True(scene.waiting.gameObject.activeSelf);
        Play.Seconds(1.5f);
        // Kind starts at one count up and one down, so a countUp of 1 at 4.6 s means the Trait
        // line has not run yet and the two-second wait is still going.
        Assert.Equal(1, DialogueSystem.TraitManager.traits[0].countUp);

        // By 5.2 s the wait has ended, the trait has been raised to 2 and the closing Title line
        // has run in the same stretch.
        Play.Seconds(0.6f);
        Assert.Equal(2, DialogueSystem.TraitManager.traits[0].countUp);
        Assert.Equal("Done", scene.title.text);

        //The story's numbers read the same where the region writes them otherwise
        CultureInfo culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("fa-IR");
        try
        {
            // Trait:/Kind:/-1 counts down, taking countDown from its starting 1 to 2; Wait:/0.5
            // and Break:/1.5 must still parse although fa-IR formats numbers differently.
            scene = Play.Start("Trait:/Kind:/-1", "Wait:/0.5", "Break:/1.5");
            Play.Seconds(1);
            Assert.Equal(2, DialogueSystem.TraitManager.traits[0].countDown);
            // The expected text concatenates 1.5f, so it is formatted with the current culture:
            // the break notice shows the minutes the way the region writes them.
            Assert.Equal(new[] { "Inner: Violet is busy. After " + 1.5f + " minutes, she eventually returns." }, Play.Messages(scene));
        }
        finally { CultureInfo.CurrentCulture = culture; }
    }

    [Fact]
    public void PlayerAndInnerMessagesShowAtOnce()
    {
        GameScene scene = Play.Start("Player:/Hi", "Inner:/Who is this?");
        Play.Seconds(0.1f);

        Assert.Equal(new[] { "Player: Hi", "Inner: Who is this?" }, Play.Messages(scene));
        Assert.True(scene.waiting.gameObject.activeSelf);
    }

    [Fact]
    public void ChoiceClickJumpsToItsNodeAndResetsTheButtons()
    {
        Play.Node("Test/Other", "Title:/Other");
        // The first choice keeps its slash in "Go on/now" because only :/ separates fields.
        GameScene scene = Play.Start("Choice:/Go on/now:/Test/Other", "Choice:/Stay:/Test/Start");
        Play.Seconds(1.1f);
        Assert.Equal("Go on/now", Play.ChoiceText(scene, 0));
        Assert.Equal("Stay", Play.ChoiceText(scene, 1));
        // Only two choices were given, so the third button stays disabled.
        Assert.False(scene.choices[2].interactable);

        scene.choices[0].onClick.Invoke();
        Play.Seconds(0.1f);
        Assert.Equal("Other", scene.title.text);
        // After the click the story moves to the chosen node, and every button is left disabled
        // and blank.
        Assert.All(scene.choices, choice => Assert.False(choice.interactable));
        Assert.Equal(string.Empty, Play.ChoiceText(scene, 0));
    }

    [Fact]
    public void BreakWaitsForContinue()
    {
        // The break prints its Inner notice, swaps the waiting label and offers a Continue button;
        // Title:/Back stays unread for 2 s until that button is clicked.
        GameScene scene = Play.Start("Break:/5", "Title:/Back");
        Play.Seconds(2);
        Assert.Equal(new[] { "Inner: Violet is busy. After 5 minutes, she eventually returns." }, Play.Messages(scene));
        Assert.Equal("Violet is busy", scene.waiting.text);
        Assert.Equal("Continue", Play.ChoiceText(scene, 0));
        Assert.NotEqual("Back", scene.title.text);

        scene.choices[0].onClick.Invoke();
        Play.Seconds(0.1f);
        Assert.Equal("Back", scene.title.text);
    }

    [Fact]
    public void EnterPopupStoresTheAnswerInAVariableAndADialogueVariable()
    {
        // The popups come one after another: the second prompt appears only after the first Done
        // click, and Title:/Done runs only after both.
        GameScene scene = Play.Start("Enter:/Variable:/Name:/What's your name?", "Enter:/DialogueVariable:/Mood:/How do you feel?", "Title:/Done");
        Play.Seconds(0.1f);
        Assert.True(scene.enterPopup.gameObject.activeSelf);
        Assert.Equal("What's your name?", scene.enterPopup.txtContent.text);
        scene.enterPopup.playerInput.text = "Alex";
        scene.enterPopup.btnDone.onClick.Invoke();

        Play.Seconds(0.1f);
        Assert.Equal("How do you feel?", scene.enterPopup.txtContent.text);
        scene.enterPopup.playerInput.text = "Calm";
        scene.enterPopup.btnDone.onClick.Invoke();

        Play.Seconds(0.1f);
        Assert.False(scene.enterPopup.gameObject.activeSelf);
        Assert.Equal("Done", scene.title.text);
        // The story named the variable Name and the lookup uses name, which works because names
        // are matched ignoring case; the Variable answer is read through CheckValue, the
        // DialogueVariable answer through currentValue.
        Assert.True(DialogueSystem.VariableManager.GetVariable("name").CheckValue("Alex"));
        Assert.Equal("Calm", DialogueSystem.VariableManager.GetDialogueVariable("Mood").currentValue);
    }

    [Fact]
    public void ClearWipesTheConversation()
    {
        // Player and Inner lines show at once, so both are on screen within the first frames, and
        // Clear removes them before the title changes.
        GameScene scene = Play.Start("Inner:/One", "Player:/Two", "Clear", "Title:/Cleared");
        Play.Seconds(0.1f);

        Assert.Empty(Play.Messages(scene));
        Assert.Equal("Cleared", scene.title.text);
    }

    [Fact]
    public void JumpThenEndReachEndNode()
    {
        // Test/Other holds only End, which marks End/End visited; because the story jumps away,
        // Title:/Skipped in Test/Start is never read.
        Play.Node("Test/Other", "End");
        GameScene scene = Play.Start("Jump:/Test/Other", "Title:/Skipped");
        Play.Seconds(0.1f);

        Assert.True(DialogueSystem.DialogueParser.IsVisitedNode("Test/Other"));
        Assert.True(DialogueSystem.DialogueParser.IsVisitedNode("End/End"));
        Assert.NotEqual("Skipped", scene.title.text);
    }

    [Fact]
    public void PuzzleHoldsTheStoryUntilItsButtonEndsIt()
    {
        GameScene scene = Play.Start("Puzzle:/lock", "Title:/Solved");
        // The screen of the first configured puzzle is taken before time runs, so it can be
        // checked once the Puzzle line has activated it.
        GameObject screen = DialogueSystem.PuzzleManager.puzzles[0].screen;
        Play.Seconds(2);
        Assert.True(screen.activeSelf);
        Assert.NotEqual("Solved", scene.title.text);

        // The story waits on the puzzle for 2 s until a button inside its screen is clicked, which
        // hides the screen and resumes with the next line.
        screen.GetComponentInChildren<UnityEngine.UI.Button>().onClick.Invoke();
        Play.Seconds(0.1f);
        Assert.False(screen.activeSelf);
        Assert.Equal("Solved", scene.title.text);
    }

    [Fact]
    public void DistractionClueShowsItsThoughtBeforeVioletsMessage()
    {
        // The word COFFEE in Violet's line brings up an Inner thought straight away, while her own
        // message comes only after the usual typing delay.
        GameScene scene = Play.Start("Violet:/Want some COFFEE?");
        Play.Seconds(0.1f);
        Assert.Equal(new[] { "Inner: I could use a coffee too." }, Play.Messages(scene));

        Play.Seconds(3);
        Assert.Equal(new[] { "Inner: I could use a coffee too.", "Violet: Want some COFFEE?" }, Play.Messages(scene));
    }

    [Fact]
    public void MKeyOpensTheDebugScreenAndExitQuits()
    {
        GameScene scene = Play.Start("Title:/Hi");
        // Releasing M takes effect on the next frame, which loads the debug screen scene; the exit
        // button then asks Host to quit.
        Host.ReleaseKey(KeyCode.M);
        Host.Frame();
        Assert.Equal(ScreenName.DEBUG_SCREEN, SceneManager.GetActiveScene().name);

        scene.exit.onClick.Invoke();
        Assert.True(Host.QuitCalled);
    }
}
