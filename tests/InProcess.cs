using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The host's scenes and commands run in this process, for what the program only reaches by a
/// call (the pop-ups that no screen opens). Tests using it share the engine, so they share one
/// collection and never run at once.
/// </summary>
public static class InProcess
{
    public const string Collection = "engine in this process";

    public static void Start(string scene = "HomeScene")
    {
        PlayerPrefs.DeleteAll();
        Program.Start(scene);
    }

    /// <summary>What the game printed while the action ran.</summary>
    public static string Capture(Action action)
    {
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        try { action(); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    public static string Do(string commands)
    {
        return Capture(() =>
        {
            foreach (var c in commands.Split(';')) Program.Run(c);
        });
    }
}
