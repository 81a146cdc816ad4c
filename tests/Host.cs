using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// The host program driven as a player would: commands typed into its standard input, in a
/// folder of its own so that its saved data is its own.
/// </summary>
public sealed class Host : IDisposable
{
    const string Marker = "> wait 0";
    readonly Process _process;

    public Host(string folder = null, string scene = null)
    {
        var start = new ProcessStartInfo("dotnet")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            WorkingDirectory = folder ?? NewFolder()
        };
        start.ArgumentList.Add(typeof(Program).Assembly.Location);
        if (scene != null) start.ArgumentList.Add(scene);
        _process = Process.Start(start);
        Started = Do("");
    }

    /// <summary>What the host printed before the first command.</summary>
    public string Started { get; }

    public static string NewFolder() { return Directory.CreateTempSubdirectory("game").FullName; }

    /// <summary>Types the commands (separated by ';') and returns what the host printed for them.</summary>
    public string Do(string commands)
    {
        foreach (var c in commands.Split(';').Select(c => c.Trim()).Where(c => c.Length > 0))
            _process.StandardInput.WriteLine(c);
        _process.StandardInput.WriteLine("wait 0");
        var output = new StringBuilder();
        string line;
        while ((line = _process.StandardOutput.ReadLine()) != null && line != Marker)
            output.AppendLine(line);
        return output.ToString();
    }

    public void Dispose()
    {
        _process.StandardInput.Close();
        if (!_process.WaitForExit(10000)) _process.Kill();
        _process.Dispose();
    }

    /// <summary>What the last "look" printed.</summary>
    public static string LastLook(string output)
    {
        int at = output.LastIndexOf("> look");
        int end = output.IndexOf("\n> ", at + 1);
        return end < 0 ? output.Substring(at) : output.Substring(at, end - at);
    }

    /// <summary>The world positions that look printed for the sprites of objects of that name.</summary>
    public static List<Vector2> PositionsOf(string look, string name)
    {
        return Regex.Matches(look, Regex.Escape(name) + @" .*at \((-?[\d.]+), (-?[\d.]+)\)")
            .Select(m => new Vector2(float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture), float.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture)))
            .ToList();
    }

    /// <summary>
    /// Drags back from the waiting ball (the one farthest right) so that it comes down through the
    /// target after the given flight time, lets go, and waits for it to land.
    /// </summary>
    public string Shoot(float targetX, float targetY, float flightTime = 1.6f, float after = 1)
    {
        var ball = PositionsOf(LastLook(Do("look")), "Ball(Clone)").OrderBy(p => p.x).Last();
        int steps = (int)Math.Round(flightTime / Engine.FrameTime);
        float t = steps * Engine.FrameTime;
        float vx = (targetX - ball.x) / t;
        float vy = (targetY - ball.y + 9.81f * Engine.FrameTime * Engine.FrameTime * steps * (steps + 1) / 2) / t;
        return Do(FormattableString.Invariant($"down 600 400; move {600 - vx / 0.05f} {400 - vy / 0.05f}; up; wait {flightTime + after}"));
    }

    /// <summary>A perfect goal: down through the middle of the hoop at (-7, 1) from high up.</summary>
    public string Perfect(float after = 1) { return Shoot(-7, 1, 1.8f, after); }

    /// <summary>A shot thrown backwards, away from the hoop: a miss.</summary>
    public string Miss() { return Do("down 600 400; move 500 300; up; wait 1.2"); }

    /// <summary>Starts a game of that mode from the home screen, past its tutorial.</summary>
    public string Play(string mode) { return Do("tap " + mode + "; tap Start; wait 1"); }

    public static int Count(string output, string text) { return Regex.Matches(output, Regex.Escape(text)).Count; }
}
