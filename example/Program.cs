using System;
using UnityEngine;

// The start: loads scene 0 and plays the game from commands typed one a line (see README.md).
var player = new Player();
string line;
while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
{
    Console.Write(player.Execute(line));
    Console.Out.Flush();
}
