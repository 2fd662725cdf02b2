// The start: registers the scenes, loads the main menu and reads commands, one a line, until
// quit, the end of input, or the game's own Quit.
using System;
using UnityEngine;

Scenes.Register();
var commands = new Commands(true);
Console.WriteLine(commands.Run("show"));
for (string line; !Host.quit && (line = Console.ReadLine()) != null;) {
	string output = commands.Run(line);
	if (output != "") Console.WriteLine(output);
}
