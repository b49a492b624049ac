/*
 * Each test starts the game with a scene name as its argument, runs a script of waits, and checks
 * the position, rotation and scale that the cube sprites report on screen.
 */
using Xunit;

public class TweenTests : GameTest
{
    [Fact]
    public void BasicsCubesSwingToOffsetAndBackForever()
    {
        Run(new[] { "Basics" }, "wait 1");
        Assert.Contains("Sprite CubeA: Cube at (-4, 0, 0)", Screen);
        Assert.Contains("Sprite CubeB: Cube at (0, 0, 0)", Screen);
        // A longer run samples the cubes later in their swing, where both have moved by the same
        // offset (2, -2, 0) from their starting positions.
        Run(new[] { "Basics" }, "wait 1", "wait 1", "wait 2");
        Assert.Contains("Sprite CubeA: Cube at (-2, -2, 0)", Screen);
        Assert.Contains("Sprite CubeB: Cube at (2, -2, 0)", Screen);
    }

    [Fact]
    public void SequencesPlaysForwardBackTwiceThenRests()
    {
        Run(new[] { "Sequences" }, "wait 1");
        Assert.Contains("Sprite Target: Cube at (1, 2, 0) rot (0, 135, 0) scale (1, 1, 1)", Screen);
        Run(new[] { "Sequences" }, "wait 2");
        Assert.Contains("Sprite Target: Cube at (2, 2, 0) rot (0, 135, 0) scale (1, 0.2, 1)", Screen);
        Run(new[] { "Sequences" }, "wait 4");
        Assert.Contains("Sprite Target: Cube at (-2, 0, 0) rot (0, 0, 0) scale (1, 1, 1)", Screen);
        // The last two runs end at the same pose, so the sequence has come to rest.
        Run(new[] { "Sequences" }, "wait 8", "wait 1");
        Assert.Contains("Sprite Target: Cube at (-2, 0, 0) rot (0, 0, 0) scale (1, 1, 1)", Screen);
    }
}
