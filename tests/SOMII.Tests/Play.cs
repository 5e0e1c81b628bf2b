// Drives the game as the Player does: boots a fresh world, feeds commands and keeps what was printed.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Play : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly StringWriter output = new StringWriter();

    public Play()
    {
        // Redirected before Boot so the boot's own scene lines are captured; Dispose puts the
        // console back.
        Console.SetOut(output);
        Player.Boot();
    }

    public string Output
    {
        get { return output.ToString(); }
    }

    public void Run(params string[] lines)
    {
        foreach (string line in lines)
            Player.Execute(line);
    }

    // Opens a game scene for a player of that school year, as if the cartoons had led there.
    public void Open(string scene, int schoolYear, int currentMinigame, bool isAdmin = false, bool isTest = true)
    {
        // Network is forced off so no server is needed. A test that wants it turns it on after
        // Open.
        GameData.Instance.data.SchYear = schoolYear;
        GameData.Instance.isAdmin = isAdmin;
        GameData.Instance.isTest = isTest;
        GameData.Instance.isNetwork = false;
        GameData.Instance.currentMinigame = currentMinigame;
        Player.Open(scene);
    }

    // The last record list the game printed.
    public string Records
    {
        get
        {
            string[] lines = Output.Replace("\r", "").Split('\n');
            // Null when nothing was printed as a record list.
            return System.Array.FindLast(lines, l => l.StartsWith("{\"recordResult\""));
        }
    }

    public string Show(string name)
    {
        return Player.Show(name);
    }

    public void Dispose()
    {
        Console.SetOut(console);
    }
}
