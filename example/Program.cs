// The start: runs the game in the example host, one typed command a line (see README.md).
using System;
using UnityEngine;

Host.Start ();
string line;
while (!Engine.quit && (line = Console.ReadLine ()) != null) {
	Host.Run (line);
}
if (Engine.quit) {
	Console.WriteLine ("Application.Quit: the program ends");
}
