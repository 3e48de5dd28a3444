// The start: builds the scene, runs it on the engine stand-in and plays the engine's part, one
// typed command a line until the input ends or "quit".
using System;
using UnityEngine;

GameScene.Build();
Engine.Run();
Engine.Step();
Console.WriteLine(Player.Help);
string line;
while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
{
	string reply = Player.Do(line);
	if (reply.Length > 0)
		Console.WriteLine(reply);
}
