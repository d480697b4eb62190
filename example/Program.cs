// The start: loads the scene named on the command line (Menu by default), then reads one command
// a line from standard input, runs a frame and prints the screen; when the input ends (the player
// closes the game) it writes PlayerPrefs to their file. See the README for the commands.
using System;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        Host.Start(args.Length > 0 ? args[0] : "Menu");
        Console.Write(Host.Screen());
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            Console.Write(Host.Do(line));
        }
        PlayerPrefs.Save();
    }
}
