using System;
using UnityEngine;

namespace CalvaLio.Host
{
    /// <summary>
    /// Loads a scene (Init, where the built game starts, unless one is named), then turns each line
    /// of standard input into the player's input, running frames in between, until the input ends
    /// or the game quits.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            string scene = args.Length > 0 ? args[0] : "Init";
            PlayerPrefs.UseFile("PlayerPrefs.txt");
            Scenes.Register();
            Engine.LoadScene(scene);
            Engine.Frame();
            string line;
            while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
            {
                try
                {
                    Commands.Run(line);
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine(e.Message);
                }
            }
            return 0;
        }
    }
}
