// The start: builds the boot scene as a phone would, runs the frame loop, and reads typed commands on standard input.
// Options: --server HOST:PORT (else the game server stand-in starts in this process), --data DIR (the device's data
// folder: one per simulated phone), --seed N, --fast (frames as fast as they go instead of real time).
using System;
using System.Collections.Concurrent;
using System.Threading;
using UnityEngine;

namespace Play
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			string server = null;
			int seed = 1;
			for (int i = 0; i < args.Length; i++)
			{
				switch (args[i])
				{
					case "--server":
						server = args[++i];
						break;
					case "--data":
						EngineHost.DataPath = System.IO.Path.GetFullPath(args[++i]);
						break;
					case "--seed":
						seed = int.Parse(args[++i]);
						break;
					case "--fast":
						EngineHost.Pace = 0f;
						break;
				}
			}
			Boot.Start(server, seed);
			ConcurrentQueue<string> lines = new ConcurrentQueue<string>();
			bool inputEnded = false;
			Thread reader = new Thread(() =>
			{
				string line;
				while ((line = Console.ReadLine()) != null)
				{
					lines.Enqueue(line);
				}
				inputEnded = true;
			}) { IsBackground = true };
			reader.Start();
			Commands commands = new Commands(Console.Out);
			while (!EngineHost.QuitRequested)
			{
				if (lines.TryDequeue(out string command))
				{
					commands.Run(command);
					continue;
				}
				if (inputEnded)
				{
					break;
				}
				EngineHost.Step();
			}
			Boot.Stop();
			return 0;
		}
	}
}
