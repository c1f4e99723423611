// Starts a phone: seeds Random, registers the scene table, points the game at its server and builds the first scene.
using UnityEngine;

namespace Play
{
	public static class Boot
	{
		public static void Start(string server, int seed)
		{
			Random.InitState(seed);
			if (server != null)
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
		}
	}
}
