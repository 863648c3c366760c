// Stand-in for the game's PHP server: starts it on 127.0.0.1 (port from GAME_SERVER_PORT or GAME_SERVER_URL, default 8980)
// and prints its URL; runs until stopped (Ctrl+C / SIGTERM).
using System;
using System.Threading;

namespace GameServerStandIn
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			GameServer server = GameServer.Start(GameServer.PortFromSettings());
			Console.WriteLine("GameServer listening on " + server.Url);
			ManualResetEvent stop = new ManualResetEvent(false);
			Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
			AppDomain.CurrentDomain.ProcessExit += (s, e) => stop.Set();
			stop.WaitOne();
			server.Stop();
			return 0;
		}
	}
}
