// Stand-in for the game's server: the console start. `dotnet run --project stubs/GameServer -- PORT [SDK_PORT]` (0 or none = any free port; the SDK web service on SDK_PORT, default 8090).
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
			// The SDK web service stand-in beside it, on the port a phone started with --server looks for (SdkManager's default).
			string sdk = new Sdk.SdkServer(server).Start(args.Length > 1 ? int.Parse(args[1]) : 8090);
			Console.WriteLine("SDK web service stand-in listening on " + sdk);
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
