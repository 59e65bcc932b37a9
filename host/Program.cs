// The host's part of what Unity's player does: it hands the build list to the engine stand-in, loads
// scene 0 and runs frames, taking typed commands (from standard input, or a file named as the argument)
// in place of the touch screen.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        Commands commands = Commands.Start();
        TextReader input = args.Length > 0 ? File.OpenText(args[0]) : Console.In;
        for (string line; !commands.Done && (line = input.ReadLine()) != null;) commands.Run(line);
    }
}
