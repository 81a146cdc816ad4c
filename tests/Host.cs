using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// Runs the host program as a player would: commands typed into its standard input, in a folder
/// of its own so its saved data is its own.
/// </summary>
public static class Host
{
    public static string NewFolder() { return Directory.CreateTempSubdirectory("game").FullName; }

    public static string Run(string commands, string folder = null, string scene = null)
    {
        var start = new ProcessStartInfo("dotnet")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            WorkingDirectory = folder ?? NewFolder()
        };
        start.ArgumentList.Add(typeof(Program).Assembly.Location);
        if (scene != null) start.ArgumentList.Add(scene);
        using var process = Process.Start(start);
        var output = process.StandardOutput.ReadToEndAsync();
        process.StandardInput.Write(string.Join("\n", commands.Split(';').Select(c => c.Trim())) + "\n");
        process.StandardInput.Close();
        process.WaitForExit();
        return output.Result;
    }

    /// <summary>What the last "look" printed.</summary>
    public static string LastLook(string output)
    {
        int at = output.LastIndexOf("> look");
        int end = output.IndexOf("\n> ", at + 1);
        return end < 0 ? output.Substring(at) : output.Substring(at, end - at);
    }

    /// <summary>The world position that look printed for the first sprite of that object.</summary>
    public static Vector2 PositionOf(string look, string name)
    {
        var m = Regex.Match(look, Regex.Escape(name) + @" .*at \((-?[\d.]+), (-?[\d.]+)\)");
        return new Vector2(float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture), float.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture));
    }
}
