// The start of the game: does the engine's part in a console, one typed line at a time, and
// prints the screen after Start and after each line.
using System;
using UnityEngine;

Scene scene = new Scene();
Console.WriteLine(scene.Screen());
string line;
while (Application.isPlaying && (line = Console.ReadLine()) != null)
{
    scene.Type(line.Trim());
    if (Application.isPlaying)
    {
        Console.WriteLine(scene.Screen());
    }
}
