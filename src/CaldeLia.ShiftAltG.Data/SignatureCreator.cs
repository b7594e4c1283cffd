using System;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using CaldeLia.ShiftAltG.Data.Service;

namespace CaldeLia.ShiftAltG.Data {
	/// <summary>
	/// creates highscore signature
	/// </summary>
	public class SignatureCreator {
		readonly byte[] key;

		/// <summary>
		/// creates the signature creator with the specified key
		/// </summary>
		public SignatureCreator(byte[] key) {
			this.key = key;
		}

		/// <summary>
		/// creates a signature for the score
		/// </summary>
		/// <param name="score">score to create signature for</param>
		/// <returns>signature for a score</returns>
		public byte[] CreateSignature(Score score) {
			StringBuilder stringbuild = new StringBuilder();
			// field order is part of the signature; reordering invalidates every signature created
			// before.
			stringbuild.Append(score.Name);
			stringbuild.Append(score.Coins);
			stringbuild.Append(score.Version);
			// invariant culture keeps the date text the same whatever the machine's culture
			// settings.
			stringbuild.Append(score.Date.ToString(CultureInfo.InvariantCulture));
			stringbuild.Append(score.Level);
			stringbuild.Append(score.Moves);
			// key as lowercase hex, two digits per byte, e.g. byte 10 becomes "0a".
			stringbuild.Append(string.Join("", key.Select(k => k.ToString("x2")).ToArray()));

			using(SHA512 sha = SHA512.Create())
				return sha.ComputeHash(Encoding.UTF8.GetBytes(stringbuild.ToString()));
		}

		/// <summary>
		/// verifies signature of request
		/// </summary>
		/// <param name="request">submitscorerequest containing signature</param>
		/// <returns>true, if it is valid</returns>
		public bool VerifySignature(SubmitScoreRequest request) {
			byte[] createdsignature = CreateSignature(request.Score);
			// throws if Signature is null; a different length gives false.
			return createdsignature.SequenceEqual(request.Signature);
		}
	}
}
