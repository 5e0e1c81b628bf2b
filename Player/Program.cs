// The start: does Unity's part for SOMII. Boots at the SOMII scene, runs the player loop and reads
// commands from the script file named, or from standard input, one a line.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        TextReader input = args.Length > 0 ? File.OpenText(args[0]) : Console.In;
        Player.Boot();
        string line;
        while (!Engine.quit && (line = input.ReadLine()) != null)
            Player.Execute(line);
        return 0;
    }
}
