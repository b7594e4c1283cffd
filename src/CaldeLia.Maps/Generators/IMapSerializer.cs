/*
 * Contract for reading a map from a stream and writing one back.
 */
using System.IO;

namespace CaldeLia.Maps.Generators {

	public interface IMapSerializer<T> {

		Map<T> Load(Stream stream);

		void Save(Map<T> map, Stream stream);
	
	}
}
