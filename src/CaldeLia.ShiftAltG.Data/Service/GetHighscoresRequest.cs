namespace CaldeLia.ShiftAltG.Data.Service {

	/// <summary>
	/// requests highscores
	/// </summary>
	public class GetHighscoresRequest {
		/// <summary>
		/// version of highscores
		/// </summary>
		public int Version { get; set; }
	}
}
