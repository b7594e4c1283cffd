namespace CaldeLia.ShiftAltG.Data.Service {

	/// <summary>
	/// highscores list
	/// </summary>
	public class HighscoresResponse : ServerResponse {
		/// <summary>
		/// highscore list
		/// </summary>
		public Score[] Scores { get; set; }
	}
}
