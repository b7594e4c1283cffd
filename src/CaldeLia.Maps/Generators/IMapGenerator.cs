using CaldeLia.Core.Random;

namespace CaldeLia.Maps.Generators {

	/// <summary>
	/// interface for maps
	/// </summary>
	public interface IMapGenerator<T> {

		/// <summary>
		/// generates a map
		/// </summary>
		/// <param name="rng">random number generator</param>
		/// <returns>the generated map</returns>
		Map<T> Generate(RNG rng);

	}

}
