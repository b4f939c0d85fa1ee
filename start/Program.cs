// The start: does the part of the Unity player that the game's scripts need and no more. It builds the first
// scene (Scenes), runs the frame loop on a simulated clock and reads commands from standard input, one a line:
//   tap Type.Member [args]   calls what a button wired in the scene would (Type#N or Type#objectName picks one),
//                            on a hidden panel of the current screen too; Button#objectName.onClick is a Button's own
//   wait SECONDS             runs the clock
//   show                     prints the current screen and the texts of its active Text components
//   pause true|false         the phone sends the game to the background or brings it back (OnApplicationPause)
//   quit
using System;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		Scenes.BuildFirstScene();
		Player.Frame(0);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			if (!Commands.Execute(line, Console.Out))
			{
				break;
			}
		}
	}
}
