/*
 * Each test starts the game with no arguments, feeds it a script of commands, and checks the exit
 * code, the rendered screen text and the logged output.
 */
using System;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void StartShowsTitleWithAdvanceSelected()
    {
        Assert.Equal(0, Run(Array.Empty<string>(), "wait 1"));
        Assert.Contains("Text GuestName: and: No one", Screen);
        Assert.Contains("Button Advance (selected)", Screen);
        Assert.Contains("Button Quit", Screen);
    }

    [Theory]
    [InlineData("key Escape")]
    [InlineData("click Quit")]
    public void QuitLogsAndEndsAfterThatFrame(string pCommand)
    {
        Assert.Equal(0, Run(Array.Empty<string>(), "wait 1", pCommand, "wait 1"));
        Assert.Contains("Exit Game!!", Output);
        Assert.Equal(61, Time.frameCount);
    }
}
