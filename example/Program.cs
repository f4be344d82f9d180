using System;
using UnityEngine;

// Plays Unity's part: builds the scenes, loads "Main" as the game's first scene, then turns the
// commands on standard input into button presses, trigger contacts and frames.
Scenes.Register();
Application.LoadLevel("Main");
World.Frame();

string line;
while (!World.QuitRequested && (line = Console.ReadLine()) != null)
{
    try
    {
        Commands.Run(line);
    }
    catch (Exception e)
    {
        Console.WriteLine(e.GetType().Name + ": " + e.Message);
    }
}
