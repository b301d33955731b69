// Starts the game on the engine stand-in: scene 0, then one command a line from standard input.
using System;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        Host host = new Host(args.Length > 0 ? args[0] : "save", Console.Out);
        Engine.Load(0);
        string line;
        while ((line = Console.ReadLine()) != null && host.Run(line)) { }
    }
}
