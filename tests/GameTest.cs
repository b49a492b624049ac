using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Guest_05.Scripts;
using UnityEngine;
using Xunit;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the game as the start joins it, with its own PlayerPrefs file, and reads what the player
/// prints.
/// </summary>
public abstract class GameTest : IDisposable
{
    private readonly StringWriter _output = new StringWriter();
    private readonly TextWriter _console = Console.Out;

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("GUEST05_PLAYERPREFS", Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt"));
        Console.SetOut(_output);
        Game.AddScenes();
    }

    public void Dispose()
    {
        Console.SetOut(_console);
    }

    protected string Output => _output.ToString();

    /// <summary>
    /// The last screen the player printed.
    /// </summary>
    protected string Screen => Output.Substring(Output.LastIndexOf("== "));

    /// <summary>
    /// The program as `dotnet run --project src -- ARGS` runs it, with these input lines.
    /// </summary>
    protected int Run(string[] pArgs, params string[] pInput)
    {
        Console.SetIn(new StringReader(string.Join("\n", pInput)));
        return Game.Main(pArgs);
    }

    protected void Do(params string[] pCommands)
    {
        foreach (string command in pCommands)
            Player.Do(command);
    }

    /// <summary>
    /// The Menus scene on the board, a second after the start.
    /// </summary>
    protected void StartRound()
    {
        Player.Load("Menus");
        Do("wait 1", "click Advance", "click Advance", "wait 0.1");
    }

    /// <summary>
    /// The shapes drawn on the last screen by position "x y": the border's shape and colour, the
    /// centre's fill and shape.
    /// </summary>
    protected Dictionary<string, string[]> Shapes()
    {
        Dictionary<string, string[]> shapes = new Dictionary<string, string[]>();
        foreach (Match m in Regex.Matches(Screen, @"Sprite (Border|Center): (\w+) (\w+) at \(([-\d.]+), ([-\d.]+), 0\)"))
        {
            string key = m.Groups[4].Value + " " + m.Groups[5].Value;
            string[] shape = shapes.TryGetValue(key, out string[] s) ? s : shapes[key] = new string[4];
            bool border = m.Groups[1].Value == "Border";
            shape[border ? 0 : 3] = m.Groups[2].Value;
            shape[border ? 1 : 2] = m.Groups[3].Value;
        }
        return shapes;
    }

    /// <summary>
    /// How many of the three rule checks a connection from A to B passes: digit 2n+1 of each rule
    /// string names what item n must be matched with.
    /// </summary>
    protected static int Passed(string[] pA, string[] pB, string pShapeRules = "001122", string pColorRules = "001122", string pFillRules = "0011")
    {
        Type[] kinds = { typeof(DynamicShape.Shape), typeof(DynamicShape.OutlineColor), typeof(DynamicShape.Fill) };
        string[] rules = { pShapeRules, pColorRules, pFillRules };
        return Enumerable.Range(0, 3).Count(i => rules[i][Array.IndexOf(Enum.GetNames(kinds[i]), pA[i]) * 2 + 1] - '0' == Array.IndexOf(Enum.GetNames(kinds[i]), pB[i]));
    }
}
