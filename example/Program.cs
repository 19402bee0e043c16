using System;
using UnityEngine;

/// <summary>
/// Starts the game: registers the scenes, loads scene 0 and plays the typed commands until the input ends.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Scenes.Register(args.Length > 0 ? args[0] : "save");
        Host.Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Scenes.Command(line, Console.Out);
        }
    }
}
