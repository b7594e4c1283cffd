namespace CaldeLia.ShiftAltG.Data.Service {

	/// <summary>
	/// service paths
	/// </summary>
	public class ServicePaths {
		/// <summary>
		/// request for received highscores
		/// </summary>
		public const string GetHighscores = "/scores";

		/// <summary>
		/// request to submit a highscore
		/// </summary>
		public const string SubmitScore = "/scores/submit";
	}
}
