// Test helper: a fresh engine and save for each test, and the game server stand-in reached through
// the http_proxy setting, as the start does.
using System;
using System.IO;
using UnityEngine;

public abstract class Game : IDisposable
{
	static GameServer.Server server;
	protected static readonly string ServerData = Path.Combine(Path.GetTempPath(), "zombie-server-" + Environment.ProcessId);

	protected static GameServer.Server Server
	{
		get
		{
			if (server == null)
			{
				Directory.CreateDirectory(ServerData);
				server = GameServer.Server.Start(ServerData);
				Environment.SetEnvironmentVariable("http_proxy", server.ProxyUrl);
			}
			return server;
		}
	}

	/// <summary>Runs the action while the game server is down, then starts it again at the same address.</summary>
	protected static void WhileTheServerIsDown(Action action)
	{
		int port = Server.Port;
		server.Stop();
		try
		{
			action();
		}
		finally
		{
			server = GameServer.Server.Start(ServerData, port);
		}
	}

	protected Game()
	{
		GameServer.Server s = Server;
		EngineHost.Reset();
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "zombie-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(Application.persistentDataPath);
	}

	public virtual void Dispose()
	{
		EngineHost.Reset();
		Directory.Delete(Application.persistentDataPath, true);
	}

	/// <summary>What NGUI sends on a tap.</summary>
	protected static void Click(GameObject go)
	{
		go.SendMessage("OnClick");
	}

	protected static void Click(string path)
	{
		Click(GameObject.Find(path));
	}
}
