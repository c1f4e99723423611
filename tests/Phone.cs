using System;
using System.IO;
using Play;
using UnityEngine;

/// <summary>
/// A phone for the job tests: the game server stand-in started once for the run, a device started on its data folder
/// through play/'s boot scene against that server, frames run until a condition, and play/'s typed commands.
/// </summary>
public static class Phone
{
	private static GameServer.Server server;

	private static int port;

	/// <summary>
	/// The port the server stand-in listens on, for a second player's connection.
	/// </summary>
	public static int Port
	{
		get
		{
			return Server == null ? 0 : port;
		}
	}

	public static GameServer.Server Server
	{
		get
		{
			if (server == null)
			{
				server = new GameServer.Server();
				port = server.Start(0);
			}
			return server;
		}
	}

	/// <summary>
	/// A new device: a data folder of its own.
	/// </summary>
	public static string NewDevice()
	{
		return Path.Combine(Path.GetTempPath(), "phone-" + Guid.NewGuid().ToString("N"));
	}

	/// <summary>
	/// Starts the game on the device, as a tap on its icon does; the phone that ran before is closed first. A device
	/// that has played the offline tutorial logs straight in.
	/// </summary>
	public static void Start(string device, bool tutorialPlayed = true)
	{
		GameServer.Server running = Server;
		EngineHost.SendToAll("OnApplicationQuit");
		EngineHost.Reset();
		// Ten times real time: fast, yet the network's real round trips still fit in the game's waits.
		EngineHost.Pace = 10f;
		EngineHost.DataPath = device;
		if (tutorialPlayed)
		{
			PlayerPrefs.SetInt("tutorial", 1);
		}
		Boot.Start("127.0.0.1:" + port, 1);
	}

	/// <summary>
	/// Runs frames until the condition holds; a reply from the network or a second player gets at least a minute of
	/// game time (six seconds at this pace), so a loaded machine does not fail the test.
	/// </summary>
	public static bool RunUntil(Func<bool> condition, float seconds = 120f)
	{
		return EngineHost.RunUntil(condition, Math.Max(seconds, 60f));
	}

	/// <summary>
	/// Runs play/'s typed commands and returns what they printed.
	/// </summary>
	public static string Run(params string[] lines)
	{
		StringWriter output = new StringWriter();
		Commands commands = new Commands(output);
		foreach (string line in lines)
		{
			commands.Run(line);
		}
		return output.ToString();
	}
}
