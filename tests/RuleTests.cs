/*
 * Checks the smaller rules that the story jobs rest on: how traits and variables are looked up,
 * counted and changed, how timing and the screen react to particular lines, and which mistakes in
 * a story or a call get logged. Most tests call Play.Start first, so the managers exist and
 * Console.Error goes into Play.Errors, where the logged messages are searched. The static imports
 * bring in the nested Trait, TraitValueEnum, Variable and VariableType types.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static TraitManager;
using static VariableManager;

/// <summary>
/// The rules, branches and error paths that the jobs rest on
/// </summary>
public class RuleTests
{
    /// <summary>
    /// Names are matched ignoring case. With 7 up and 3 down a trait reads High, with 3 up and 7
    /// down it reads Low, and Kind's starting one and one reads Average; an unknown name gives
    /// Undefined and logs an error.
    /// </summary>
    [Fact]
    public void TraitManagerMatchesNamesIgnoringCaseAndReadsThresholds()
    {
        Play.Start("Title:/Hi");
        TraitManager traitManager = DialogueSystem.TraitManager;

        Assert.True(traitManager.IsTrait("KIND"));
        Assert.False(traitManager.IsTrait("Brave"));
        Assert.Equal(TraitValueEnum.High, traitManager.CheckTrait(new Trait { countUp = 7, countDown = 3 }));
        Assert.Equal(TraitValueEnum.Low, traitManager.CheckTrait(new Trait { countUp = 3, countDown = 7 }));
        Assert.Equal(TraitValueEnum.Average, traitManager.CheckTrait("kind"));
        Assert.Equal(TraitValueEnum.Undefined, traitManager.CheckTrait("Brave"));
        Assert.Contains("Brave is not a valid Trait", Play.Errors.ToString());
    }

    [Fact]
    public void AdjustTraitCountsUpAndDown()
    {
        Play.Start("Title:/Hi");
        Trait kind = DialogueSystem.TraitManager.traits[0];

        // Kind starts at 1 up and 1 down: +2 makes countUp 3, and -3 adds its size to countDown,
        // making 4.
        DialogueSystem.TraitManager.AdjustTrait("Kind", 2);
        DialogueSystem.TraitManager.AdjustTrait("Kind", -3);

        Assert.Equal(3, kind.countUp);
        Assert.Equal(4, kind.countDown);
    }

    [Fact]
    public void DominantTraitPrefersHighThenAverageThenAny()
    {
        Trait low = new Trait { name = "Low", countUp = 1, countDown = 9 };
        Trait average = new Trait { name = "Average" };
        Trait high = new Trait { name = "High", countUp = 9, countDown = 1 };
        // No scene is needed here: a bare TraitManager on a new GameObject is handed its list
        // directly.
        TraitManager traitManager = new GameObject("Traits").AddComponent<TraitManager>();

        // High wins wherever it sits in the list; with no High trait, Average wins over Low, and a
        // lone Low trait is still returned.
        traitManager.traits = new List<Trait> { low, average, high };
        Assert.Equal("High", traitManager.GetDominantTrait());
        traitManager.traits = new List<Trait> { low, average };
        Assert.Equal("Average", traitManager.GetDominantTrait());
        traitManager.traits = new List<Trait> { low };
        Assert.Equal("Low", traitManager.GetDominantTrait());
    }

    [Fact]
    public void VariablesAddAndSubtractByType()
    {
        Play.Start("Title:/Hi");
        Variable number = new Variable { variableType = VariableType.Int, defaultValue = "5" };
        Variable real = new Variable { variableType = VariableType.Float, defaultValue = "1.5" };
        Variable text = new Variable { variableType = VariableType.String, defaultValue = "ab" };
        Variable flag = new Variable { variableType = VariableType.Bool, defaultValue = "true" };
        // ResetValue loads each defaultValue, so the arithmetic starts from 5, 1.5, ab and true.
        foreach (Variable variable in new[] { number, real, text, flag }) { variable.ResetValue(); }

        // Int: 5 + 3 - 1 = 7. Float: 1.5 + 1 - 0.25 = 2.25. String: appending C works and removing
        // it is refused. Bool: both operations are refused and the value stays true.
        number.AddValue("3");
        number.SubtractValue("1");
        real.AddValue("1");
        real.SubtractValue("0.25");
        text.AddValue("C");
        text.SubtractValue("C");
        flag.AddValue("true");
        flag.SubtractValue("true");
        // A non-numeric operand on an int is logged with the current value 7, and the value stays
        // 7.
        number.AddValue("x");

        Assert.Equal(7, number.GetValue<int>());
        Assert.Equal(2.25f, real.GetValue<float>());
        Assert.True(text.CheckValue("ABC"));
        Assert.True(flag.GetValue<bool>());
        string errors = Play.Errors.ToString();
        Assert.Contains("Cannot subtract from a string value", errors);
        Assert.Contains("Cannot add to a bool value", errors);
        Assert.Contains("Cannot subtract from a bool value", errors);
        Assert.Contains("Check 7 and x to make sure both are ints", errors);
    }

    [Fact]
    public void VariableManagerResetsOnAwakeAndFindsNamesIgnoringCase()
    {
        Play.Start("Title:/Hi");
        // The new manager is filled before its first frame; Host.Frame then runs its Awake, which
        // resets each variable to its default, so Score reads 3.
        VariableManager variableManager = new GameObject("Variables").AddComponent<VariableManager>();
        variableManager.variables = new[] { new Variable { name = "Score", defaultValue = "3" } };
        variableManager.dialogueVariables = new[] { new DialogueVariable { name = "Mood" } };
        Host.Frame();

        // Plain variables and dialogue variables are separate lists: each lookup ignores case but
        // never searches the other list, and a miss is logged.
        Assert.True(variableManager.GetVariable("score").CheckValue("3"));
        Assert.True(variableManager.IsVariable("SCORE"));
        Assert.True(variableManager.IsDialogueVariable("mood"));
        Assert.False(variableManager.IsVariable("Mood"));
        Assert.False(variableManager.IsDialogueVariable("Score"));
        Assert.Contains("Mood is not a valid variable", Play.Errors.ToString());
        Assert.Contains("Score is not a valid dialogue variable", Play.Errors.ToString());
    }

    [Fact]
    public void BreakOfOneMinuteIsSingular()
    {
        // One minute takes the singular form, and the notice is already shown after the single
        // frame that Play.Start runs.
        GameScene scene = Play.Start("Break:/1");

        Assert.Equal(new[] { "Inner: Violet is busy. After 1 minute, she eventually returns." }, Play.Messages(scene));
    }

    [Fact]
    public void FifthChoiceIsLoggedAndNotShown()
    {
        // Only four choice buttons exist, so the fifth choice has nowhere to go: the first four
        // still show and the overflow is logged.
        GameScene scene = Play.Start("Choice:/1:/A", "Choice:/2:/A", "Choice:/3:/A", "Choice:/4:/A", "Choice:/5:/A");
        Play.Seconds(1.5f);

        Assert.Equal("4", Play.ChoiceText(scene, 3));
        Assert.Contains("Too many choices: no free button available", Play.Errors.ToString());
    }

    [Fact]
    public void LongVioletMessageWaitsTwiceAsLong()
    {
        // A 201-character message is still pending at 5.5 s and shown by 6.1 s, while a short
        // message in JobTests is shown by 3.1 s.
        GameScene scene = Play.Start("Violet:/" + new string('a', 201));
        Play.Seconds(5.5f);
        Assert.Empty(Play.Messages(scene));

        Play.Seconds(0.6f);
        Assert.Single(Play.Messages(scene));
    }

    [Fact]
    public void WaitingTextFollowsTheMindlinkAndEndNodes()
    {
        // Friday Morning/Start is a shipped node. There the waiting label reads thinking, and
        // after DialogueSystem.Jump to Saturday Morning/Start it reads typing again.
        GameScene scene = Play.Start("Jump:/Friday Morning/Start");
        Play.Seconds(0.1f);
        Assert.Equal("Violet is thinking...", scene.waiting.text);

        DialogueSystem.Jump("Saturday Morning/Start");
        Play.Seconds(0.1f);
        Assert.Equal("Violet is typing...", scene.waiting.text);
    }

    [Fact]
    public void ScrollingUpStopsAutoScroll()
    {
        GameScene scene = Play.Start("Wait:/1", "Inner:/One");
        // Moving the view off the bottom before the message arrives keeps it at 0.5 after the new
        // message is added, instead of scrolling down.
        scene.conversationWindow.verticalNormalizedPosition = 0.5f;
        Play.Seconds(1.2f);

        Assert.Single(Play.Messages(scene));
        Assert.Equal(0.5f, scene.conversationWindow.verticalNormalizedPosition);
    }

    [Fact]
    public void EnterPopupWithUnknownNamesIsLogged()
    {
        Play.Start("Title:/Hi");

        // These calls go straight to the popup. Age is defined in neither list, and Number is
        // neither Variable nor DialogueVariable, so each call logs its own error.
        DialogueSystem.UIController.DisplayEnterPopup("Variable", "Age", "?");
        DialogueSystem.UIController.DisplayEnterPopup("DialogueVariable", "Age", "?");
        DialogueSystem.UIController.DisplayEnterPopup("Number", "Age", "?");

        string errors = Play.Errors.ToString();
        Assert.Contains("Error: Age is not a real variable", errors);
        Assert.Contains("Error: Age is not a real dialogue variable", errors);
        Assert.Contains("Error: Number is not a valid variable type", errors);
    }

    [Fact]
    public void BlankLinesAreSkippedAndUnknownNamesLogged()
    {
        // The unknown action and the blank line are passed over and Title:/After still runs.
        // Exactly two lines reach the error log: the blank line logs nothing, and the jump to a
        // missing node logs its name.
        GameScene scene = Play.Start("Dance:/now", "", "Title:/After", "Jump:/Test/Nowhere");
        Play.Seconds(0.2f);

        Assert.Equal("After", scene.title.text);
        Assert.Equal(new[] { "Dance is not a valid action", "Test/Nowhere is not a valid node" }, Play.Errors.ToString().Split('\n', System.StringSplitOptions.RemoveEmptyEntries));
    }

    [Fact]
    public void NodeEndWaitsForAJump()
    {
        // When Test/Start runs out of lines, the story stays put for a full second; a Jump then
        // continues in Test/Other and adds to the same conversation rather than clearing it.
        Play.Node("Test/Other", "Player:/Two");
        GameScene scene = Play.Start("Player:/One");
        Play.Seconds(1);
        Assert.Equal(new[] { "Player: One" }, Play.Messages(scene));

        DialogueSystem.Jump("Test/Other");
        Play.Seconds(0.1f);
        Assert.Equal(new[] { "Player: One", "Player: Two" }, Play.Messages(scene));
    }
}
