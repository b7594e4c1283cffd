using System;
using CaldeLia.ShiftAltG.Data;
using CaldeLia.ShiftAltG.Data.Service;

namespace ShiftAltGDataExample {

	/// <summary>
	/// submits two scores to the score service and prints the list it fetches back
	/// </summary>
	public static class Program {

		/// <summary>
		/// runs the example
		/// </summary>
		/// <param name="args">address of the score service, e.g. http://127.0.0.1:5080</param>
		public static void Main(string[] args) {
			ShiftAltGServiceClient client = new ShiftAltGServiceClient(args.Length > 0 ? args[0] : "http://127.0.0.1:5080");
			Console.WriteLine("submit Ann: " + client.SubmitScore(1, DateTime.Now, "Ann", 2, 5, 0, 12).Code);
			Console.WriteLine("submit Bob: " + client.SubmitScore(1, DateTime.Now, "Bob", 3, 9, 0, 20).Code);
			HighscoresResponse response = client.GetHighscores(1);
			Console.WriteLine("highscores: " + response.Code);
			foreach(Score score in response.Scores ?? new Score[0])
				Console.WriteLine($"{score.Name,-10} coins {score.Coins,3}  level {score.Level,2}  moves {score.Moves,3}");
		}
	}
}
