using System;
using System.IO;
using System.Threading;
using Play;
using UnityEngine;

/// <summary>
/// A phone for the job tests: the game server stand-in and the SDK web service stand-in beside it (which gives the
/// server list) started once for the run, a device started on its data folder through play/'s boot scene against
/// them, frames run until a condition, and play/'s typed commands.
/// </summary>
public static class Phone
{
	private static GameServer.Server server;

	private static int port;

	/// <summary>
	/// The SDK web service stand-in's address, for a second player's start.
	/// </summary>
	public static string Sdk;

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
				Sdk = new GameServer.Sdk.SdkServer(server).Start(0);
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
		ALLATRO.Sdk.Services.Manager.SdkManager.serverAddress = Sdk;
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
	/// What Debug.Log writes while action runs.
	/// </summary>
	public static string Capture(Action action)
	{
		TextWriter original = Console.Out;
		StringWriter captured = new StringWriter();
		Console.SetOut(captured);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(original);
		}
		original.Write(captured.ToString());
		return captured.ToString();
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

	/// <summary>
	/// A new player in the lobby: a new device chooses its hero and name. The account may then be changed on the
	/// server (what other jobs would have done), and the phone starts again with it.
	/// </summary>
	public static GameServer.Account Lobby(string name, Action<GameServer.Account> change = null)
	{
		string device = NewDevice();
		Start(device);
		Xunit.Assert.True(RunUntil(() => EngineHost.ActiveScene == "UIChooseCharacter"));
		EngineHost.Step(2);
		Run("call ChooseHeroLogin.ChooseHero 1", "type ifName " + name, "call ChooseHeroLogin.ClickConfirm");
		Xunit.Assert.True(RunUntil(() => EngineHost.ActiveScene == "UILobbyLanII" && SceneUIController.instance != null));
		GameServer.Account account = Server.Accounts.Find(SystemInfo.deviceUniqueIdentifier);
		if (change != null)
		{
			Server.Locked(() => change(account));
			Start(device);
			Xunit.Assert.True(RunUntil(() => EngineHost.ActiveScene == "UILobbyLanII" && SceneUIController.instance != null));
		}
		EngineHost.Step(2);
		return account;
	}

	/// <summary>
	/// Runs play/'s commands, a fifth of a second after each, as a player's taps come apart; returns what they printed.
	/// </summary>
	public static string Tap(params string[] lines)
	{
		string printed = "";
		foreach (string line in lines)
		{
			printed += Run(line);
			EngineHost.Advance(0.2f);
		}
		return printed;
	}

	/// <summary>
	/// The message of the dialog on screen, or null.
	/// </summary>
	public static string Dialog()
	{
		return DialogBehaviour.Instance.panel.activeSelf ? DialogBehaviour.Instance.txtMessage.text : null;
	}

	/// <summary>
	/// Closes the phone after a test, as the player quits it; the boot table finds no server until the next start.
	/// </summary>
	public static void Close()
	{
		EngineHost.SendToAll("OnApplicationQuit");
		EngineHost.Reset();
		Play.SceneTable.Port = 0;
	}

	/// <summary>
	/// How many of a shop product the phone's profile holds.
	/// </summary>
	public static int Owned(int productId)
	{
		ItemHeroProfile item = GameManager.instance.data.profile.listItem.Find(i => i.id == productId);
		return item == null ? 0 : item.quantity;
	}

	/// <summary>
	/// Runs frames until cond holds; HTTP and sockets work in real time, so it sleeps a little between frames.
	/// </summary>
	public static bool Pump(Func<bool> cond, double seconds = 10)
	{
		DateTime end = DateTime.UtcNow.AddSeconds(seconds);
		while (!cond())
		{
			if (DateTime.UtcNow > end)
			{
				return false;
			}
			EngineHost.Step();
			Thread.Sleep(2);
		}
		return true;
	}
}
