// The start: starts the game server stand-in (its data in ServerData/) and points http_proxy at it, does the
// host's part for the title scene, runs it for a few seconds of game time, prints
// the engine's log and the player's gold, diamonds and sign-in streak, and ends. The save is kept under
// the persistent data folder given as the first argument (default: ./save), so a second run finds it.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		GameServer.Server server = GameServer.Server.Start(Path.Combine(AppContext.BaseDirectory, "ServerData"));
		Environment.SetEnvironmentVariable("http_proxy", server.ProxyUrl);
		Application.persistentDataPath = Path.GetFullPath(args.Length > 0 ? args[0] : "save");
		Directory.CreateDirectory(Application.persistentDataPath);
		Console.WriteLine(File.Exists(Path.Combine(Application.persistentDataPath, "GameData.txt")) ? "Save found." : "New player.");
		EngineHost.Reset();
		Application.loadedLevelName = "Land";
		TitleScene.Build();
		EngineHost.Run(3f);
		GameData.Flush();
		foreach (string line in EngineHost.Log)
			Console.WriteLine(line);
		Console.WriteLine("gold " + GameData.GetInt("gold") + ", diamonds " + GameData.GetInt("diamond") + ", sign-in streak " + GameData.GetInt("SignNum"));
		return 0;
	}
}
