// Starts the stand-in for the game's web service on 127.0.0.1; the port is the first argument
// (5080 when none is given). Point the game at it with LIGHT_SERVER_HOST=http://127.0.0.1:PORT/.
using System;
using System.Threading;

static class Program
{
	static void Main(string[] args)
	{
		int port = args.Length > 0 ? int.Parse(args[0]) : 5080;
		new WebService.GameService().Start(port);
		Console.WriteLine("[service] listening on http://127.0.0.1:" + port + "/");
		Thread.Sleep(Timeout.Infinite);
	}
}
