namespace CaldeLia.ShiftAltG.Data.Service {

	/// <summary>
	/// request to submit a score to the server
	/// </summary>
	public class SubmitScoreRequest {
		/// <summary>
		/// score data
		/// </summary>
		public Score Score { get; set; }

		/// <summary>
		/// signature
		/// </summary>
		public byte[] Signature { get; set; }
	}
}
