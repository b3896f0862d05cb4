using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the game through the host as a person at the console does.</summary>
static class Player
{
    /// <summary>Starts the host in a new working folder with the preferences ("key=value ...") saved, types the
    /// lines (split at ';') and returns what it printed, cut at each "look": [0] is what came before the first.</summary>
    public static string[] Play(string lines, string prefs = "")
    {
        string folder = Directory.CreateTempSubdirectory("host-run").FullName;
        File.WriteAllLines(Path.Combine(folder, "PlayerPrefs.txt"), prefs.Split(' ', StringSplitOptions.RemoveEmptyEntries));
        var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Host.dll"))
        {
            WorkingDirectory = folder,
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
        };
        using var host = Process.Start(start);
        host.StandardInput.Write(string.Join("\n", lines.Split(';').Select(l => l.Trim())) + "\n");
        host.StandardInput.Close();
        string output = host.StandardOutput.ReadToEnd();
        Assert.True(host.WaitForExit(60_000));
        return output.Split("> look\n");
    }

    /// <summary>Plays from the menu into that level with the first truck, and lets 2.5 seconds pass first.</summary>
    public static string[] PlayLevel(int level, string lines, string prefs = "") =>
        Play($"click mainmenu Buttons JeepMode; click mainmenu Truckselection; click mainmenu levelselection {level}; wait 2.5; {lines}", prefs);

    /// <summary>The words of a look's line that starts with "label: ".</summary>
    public static string[] Words(string look, string label) =>
        Regex.Match(look, $"(?m)^{label}: (.*)$").Groups[1].Value.Split(' ', StringSplitOptions.RemoveEmptyEntries);

    /// <summary>The position after "name at " in a look.</summary>
    public static float[] Position(string look, string name) =>
        Regex.Match(look, $@"\b{name} at \(([^)]*)\)").Groups[1].Value.Split(", ").Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();
}
