// Stand-in for the app's backend server, which can't be had: starts BrabebexServer on 127.0.0.1.
using System;
using System.IO;
using System.Threading;

namespace Brabebex.Server
{
	static class Program
	{
		static int Main(string[] args)
		{
			if (args.Length < 2)
			{
				Console.Error.WriteLine("usage: BrabebexServer.exe HTTP_PORT TCP_PORT [CHANNELS_JSON]");
				return 2;
			}
			var seed = args.Length > 2 ? args[2] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "channels.json");
			var server = new BrabebexServer(int.Parse(args[0]), int.Parse(args[1]), seed);
			server.Start();
			Console.WriteLine("API and uploads on {0}, notifications on 127.0.0.1:{1}", server.BaseAddress, args[1]);
			Thread.Sleep(Timeout.Infinite);
			return 0;
		}
	}
}
