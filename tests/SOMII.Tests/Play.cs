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

    public string Show(string name)
    {
        return Player.Show(name);
    }

    public void Dispose()
    {
        Console.SetOut(console);
    }
}
