// Starts a phone: seeds Random, registers the scene table, points the game at its server and builds the first scene.
using UnityEngine;

namespace Play
{
	public static class Boot
	{
		// The game server stand-in, when this start runs its own.
		public static GameServer.Server Server;

		// The SDK web service stand-in, beside the game server stand-in.
		public static GameServer.Sdk.SdkServer Sdk;

		public static void Start(string server, int seed)
		{
			Random.InitState(seed);
			if (server == null)
			{
				Server = new GameServer.Server();
				SceneTable.Port = Server.Start(0);
				Debug.Log("[play] game server stand-in on 127.0.0.1:" + SceneTable.Port);
				Sdk = new GameServer.Sdk.SdkServer(Server);
				ALLATRO.Sdk.Services.Manager.SdkManager.serverAddress = Sdk.Start(0);
				Debug.Log("[play] SDK web service stand-in on " + ALLATRO.Sdk.Services.Manager.SdkManager.serverAddress);
			}
			else
			{
				string[] hostPort = server.Split(':');
				SceneTable.Host = hostPort[0];
				SceneTable.Port = int.Parse(hostPort[1]);
			}
			SceneTable.Register();
			EngineHost.Scenes[SceneTable.BootScene] = SceneTable.Boot;
			EngineHost.StartScene(SceneTable.BootScene);
			if (SceneTable.Missing.Count > 0)
			{
				Debug.Log("[play] not in the build yet: " + string.Join(", ", SceneTable.Missing));
			}
		}

		public static void Stop()
		{
			Server?.Stop();
			Server = null;
			Sdk?.Stop();
			Sdk = null;
		}
	}
}
