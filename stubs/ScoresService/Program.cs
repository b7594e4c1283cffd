// stand-in for the score service: starts it on the loopback address given as the first argument.
using System;
using System.Threading;

namespace ScoresService {

	/// <summary>
	/// runs the score service until it is ended
	/// </summary>
	public static class Program {

		/// <summary>
		/// starts the service
		/// </summary>
		/// <param name="args">address, e.g. http://127.0.0.1:5080/</param>
		public static void Main(string[] args) {
			string address = args.Length > 0 ? args[0] : "http://127.0.0.1:5080/";
			ScoreServer server = new ScoreServer(address);
			server.Start();
			Console.WriteLine("score service listening on " + address);
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
