using CaldeLia.Math;

namespace CaldeLia.Maps.Classification {

	/// <summary>
	/// interface for map classifications
	/// </summary>
	/// <typeparam name="T">type of map field</typeparam>
	public interface IClassifier<T> {

		/// <summary>
		/// give a classification for a specific map cell
		/// </summary>
		/// <param name="map">map on which to place cell</param>
		/// <param name="x">x coordinate of cell</param>
		/// <param name="y">y coordinate of cell</param>
		/// <param name="fullclassification">indicates whether to analyize every field</param>
		/// <returns>the details for a specific cell</returns>
		Direction2 Classify(Map<T> map, int x, int y, bool fullclassification=true);

	}

}
