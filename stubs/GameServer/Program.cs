// Stand-in for the game's server: the console start. `dotnet run --project stubs/GameServer -- PORT` (0 or none = any free port).
using System;
using System.Threading;

namespace GameServer
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			int port = args.Length > 0 ? int.Parse(args[0]) : 0;
			Server server = new Server();
			int bound = server.Start(port);
			Console.WriteLine("GameServer listening on 127.0.0.1:" + bound);
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
