using System;
using UnityEngine;

/// <summary>
/// Plays Unity's part: opens the "Splash" scene and reads the player's commands, one a line, until
/// the input ends or the game quits.
/// </summary>
public static class Program_CS {
	public static void Main (string[] args) {
		Commands_CS.Start(args.Length > 0 ? args[0] : "PlayerPrefs.txt");
		string line;
		while (!EngineHost.quitRequested && (line = Console.ReadLine()) != null) {
			Commands_CS.Run(line);
		}
	}
}
