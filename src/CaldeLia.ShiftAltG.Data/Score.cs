using System;

namespace CaldeLia.ShiftAltG.Data {

	/// <summary>
	/// highscore entry
	/// </summary>
	public class Score {
		/// <summary>
		/// name of the player
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// level version
		/// </summary>
		public int Version { get; set; }

		/// <summary>
		/// coins collected
		/// </summary>
		public int Coins { get; set; }
		/// <summary>
		/// level reached
		/// </summary>
		public int Level { get; set; }

		/// <summary>
		/// moves needed for the level
		/// </summary>
		public int Moves { get; set; }

		/// <summary>
		/// date of the score
		/// </summary>
		public DateTime Date { get; set; }
	}
}
