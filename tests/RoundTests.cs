/*
 * Plays rounds on the board through player commands and checks what the screen prints. Sixteen
 * shapes lie on a four-by-four grid. Pressing on one shape and releasing on another connects them,
 * scores three rule checks as correct or incorrect, and removes both. Expected scores come from
 * GameTest.Passed, fed either the default rules or the rule strings a test saved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class RoundTests : GameTest
{
    /// <summary>
    /// World x and y of the grid's columns and rows: they are 1.5 apart and centred on 0, so -2.25
    /// and 2.25 are the outer shapes.
    /// </summary>
    private static readonly string[] SIDE = { "-2.25", "-0.75", "0.75", "2.25" };

    /// <summary>
    /// Each Do runs its own frames, and the player clears the mouse flags after each frame, so the
    /// press and the release land in separate frames.
    /// </summary>
    private void Connect(string pFrom, string pTo)
    {
        Do("down " + pFrom, "up " + pTo);
    }

    [Fact]
    public void InstructionsShowLastPlayersWords()
    {
        Player.Load("Menus");
        Do("wait 1", "key Return");
        Assert.Contains("Text Instructions: Match shape. Match color. Match pattern.", Screen);
        Assert.Contains("Text GuestName: by: No one", Screen);
    }

    [Fact]
    public void PlayLaysOutSixteenShapesCentredOnTheGenerator()
    {
        StartRound();
        Dictionary<string, string[]> shapes = Shapes();
        Assert.Equal(SIDE.SelectMany(x => SIDE.Select(y => x + " " + y)).OrderBy(p => p), shapes.Keys.OrderBy(p => p));
        // For every drawn shape, the border's shape (index 0) and the centre's shape (index 3)
        // agree.
        Assert.All(shapes.Values, s => Assert.Equal(s[0], s[3]));
        Assert.Contains("Text Correct: 0", Screen);
        Assert.Contains("Text GuestName: by: No one", Screen);
        Assert.Contains("Text Instructions: Match shape.", Screen);
    }

    [Fact]
    public void ConnectionDrawsLineThenScoresAndRemovesBoth()
    {
        StartRound();
        Dictionary<string, string[]> shapes = Shapes();
        Do("down -2.25 2.25", "move 0 0");
        // From (-2.25, 2.25) to the pointer at (0, 0), the line is 2.25 × √2 ≈ 3.18 long, which
        // shows as its z scale.
        Assert.Contains("Sprite Line(Clone): Line at (-2.25, 2.25, 0) rot (45, 90, 0) scale (1, 1, 3.18)", Screen);

        Do("up -0.75 2.25");
        int passed = Passed(shapes["-2.25 2.25"], shapes["-0.75 2.25"]);
        Assert.Contains("Text Correct: " + passed, Screen);
        Assert.Contains("Text Incorrect: " + (3 - passed), Screen);
        Assert.Equal(14, Shapes().Count);
        Assert.DoesNotContain("Line(Clone)", Screen);
    }

    [Fact]
    public void MissedReleaseDropsLineAndFreesFirstShape()
    {
        StartRound();
        // A press outside every shape starts no line. Releases on empty space or on the first
        // shape itself drop the line and leave all 16 shapes, and the first shape can still be
        // connected afterwards.
        Do("down 5 5", "move 0 0");
        Assert.DoesNotContain("Line(Clone)", Screen);
        Do("up 0 0");
        Connect("-2.25 2.25", "4 4");
        Assert.DoesNotContain("Line(Clone)", Screen);
        Connect("-2.25 2.25", "-2.25 2.25");
        Assert.DoesNotContain("Line(Clone)", Screen);
        Assert.Equal(16, Shapes().Count);

        Connect("-2.25 2.25", "-0.75 2.25");
        Assert.Equal(14, Shapes().Count);
    }

    [Fact]
    public void EighthConnectionShowsScorePercent()
    {
        StartRound();
        Dictionary<string, string[]> shapes = Shapes();
        int passed = 0;
        // Pairs columns 0–1 and 2–3 in each of the four rows, giving eight connections and 24
        // checks. For example, 18 passed gives round(18 / 24 × 100) = 75%.
        foreach (string y in SIDE)
        {
            foreach (int x in new[] { 0, 2 })
            {
                passed += Passed(shapes[SIDE[x] + " " + y], shapes[SIDE[x + 1] + " " + y]);
                Connect(SIDE[x] + " " + y, SIDE[x + 1] + " " + y);
            }
        }
        Assert.Contains("Text GuestName: Blame goes to: No one", Screen);
        Assert.Contains("Text ScorePercent: " + Mathf.RoundToInt(passed * 1.0f / 24 * 100) + "%", Screen);
    }

    [Fact]
    public void KeyTEndsRoundAndClearsBoard()
    {
        StartRound();
        Do("key T");
        Assert.Contains("Text ScorePercent: 0%", Screen);
        Assert.Empty(Shapes());
    }

    [Fact]
    public void TwistSavesOneRuleChangeAndNextPlayersWordsAcrossRuns()
    {
        Run(Array.Empty<string>(), "wait 1", "click Advance", "click Advance", "key T", "click Advance", "wait 0.1");
        string[] rules = { PlayerPrefs.GetString("ShapeRules", ""), PlayerPrefs.GetString("FillRules", ""), PlayerPrefs.GetString("ColorRules", "") };
        // The shape, fill and colour rules are joined and compared with their defaults "001122",
        // "0011" and "001122"; at most one digit may differ.
        Assert.True(string.Concat(rules).Zip("0011220011001122").Count(p => p.First != p.Second) <= 1);
        // Digit 5 of a six-digit rule is what item 2 must be matched with, and digit 3 of the fill
        // rule is item 1's. Each image shows that value.
        Assert.Contains("Image TriangleRule: " + (DynamicShape.Shape)(rules[0][5] - '0'), Screen);
        Assert.Contains("Image DotsRule: " + (DynamicShape.Fill)(rules[1][3] - '0'), Screen);
        Assert.Contains("Image BlueRule: " + (DynamicShape.OutlineColor)(rules[2][5] - '0'), Screen);

        Do("type GuestNameInput Alice", "type InstructionsInput Match nothing.", "click Submit");
        Assert.Contains("Text GuestName: and: Alice", Screen);
        PlayerPrefs.Save();

        Run(Array.Empty<string>(), "wait 1", "click Advance");
        Assert.Contains("Text GuestName: by: Alice", Screen);
        Assert.Contains("Text Instructions: Match nothing.", Screen);
        Do("click Advance", "wait 0.1");
        Dictionary<string, string[]> shapes = Shapes();
        Connect("-2.25 2.25", "-0.75 2.25");
        // Passed takes shape, colour, fill, while rules holds shape, fill, colour, hence the
        // order.
        Assert.Contains("Text Correct: " + Passed(shapes["-2.25 2.25"], shapes["-0.75 2.25"], rules[0], rules[2], rules[1]), Screen);
    }
}

public class RuleTests : GameTest
{
    [Fact]
    public void ScoringFollowsSavedTwistedRules()
    {
        Player.Load("Menus");
        PlayerPrefs.SetString("ShapeRules", "011220");
        PlayerPrefs.SetString("FillRules", "0110");
        PlayerPrefs.SetString("ColorRules", "021001");
        Do("wait 1", "click Advance", "click Advance", "wait 0.1");
        Dictionary<string, string[]> shapes = Shapes();
        // Picks a pair whose score differs between the default and the saved rules, so the count
        // shown proves the saved ones are used.
        var pair = shapes.Keys.SelectMany(a => shapes.Keys.Where(b => b != a).Select(b => (a, b)))
            .First(p => Passed(shapes[p.a], shapes[p.b]) != Passed(shapes[p.a], shapes[p.b], "011220", "021001", "0110"));

        Do("down " + pair.a, "up " + pair.b);
        Assert.Contains("Text Correct: " + Passed(shapes[pair.a], shapes[pair.b], "011220", "021001", "0110"), Screen);
    }

    [Theory]
    [InlineData(7, 2, 78)]
    [InlineData(2, 1, 67)]
    [InlineData(0, 0, 0)]
    public void ScorePercentRoundsOverAllChecks(int pCorrect, int pIncorrect, int pPercent)
    {
        Player.Load("Menus");
        // Sets the private counters directly. The percent is correct over all checks: 7 of 9 =
        // 77.8 → 78, 2 of 3 = 66.7 → 67, and with no checks it is 0.
        typeof(ScoreManager).GetField("_correctMatches", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(ScoreManager.Instance, pCorrect);
        typeof(ScoreManager).GetField("_incorrectMatches", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(ScoreManager.Instance, pIncorrect);
        Assert.Equal(pPercent, ScoreManager.Instance.GetScorePercent());
    }

    [Fact]
    public void ChangeToCurrentOrUnknownStateStaysPut()
    {
        Player.Load("Menus");
        Do("wait 1");
        Assert.False(MainMenuController.Instance.ChangeState(MenuInitialState.STATE_NAME));
        Assert.False(MainMenuController.Instance.ChangeState("Nowhere"));
        Assert.Contains("Cannot make transition. State: Nowhere does not exist.", Output);

        Do("click Quit");
        Assert.Contains("Text GuestName: and: No one", Screen);
        // Splitting on Exit Game!! gives two parts only when it was logged exactly once.
        Assert.Equal(2, Output.Split("Exit Game!!").Length);
    }
}
