// Stands in for the Unity player and the game's scenes: starts at "rogo" and plays typed commands from stdin.
using System;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		string prefs = "game.prefs";
		for (int i = 0; i + 1 < args.Length; i++) {
			if (args[i] == "--prefs") prefs = args[++i];
			else if (args[i] == "--seed") UnityEngine.Random.InitState(int.Parse(args[++i]));
			else if (args[i] == "--platform" && args[++i] == "android") Engine.Platform = RuntimePlatform.Android;
		}
		Engine.PrefsPath = prefs;
		Engine.SceneBuilder = Scenes.Build;
		Engine.LoadFirst("rogo");
		string line;
		while ((line = Console.ReadLine()) != null && Commands.Run(line)) { }
		return 0;
	}
}
