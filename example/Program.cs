// The start: loads the scene named first ("Level" or "Title") and plays the lines read from standard
// input until they end or the game quits, printing what the screen would show after each.
using System;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        Scenes.Register();
        Host.LoadScene(args.Length > 0 ? args[0] : "Level");
        string line;
        while (!Application.quitting && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine(Scenes.Play(line));
        }
    }
}
