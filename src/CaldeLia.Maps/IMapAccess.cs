using System;
using CaldeLia.Core.Random;

namespace CaldeLia.Maps {
	/// <summary>
	/// interface for a map
	/// </summary>
	/// <typeparam name="T">data type of cells</typeparam>
	public interface IMapAccess<T> {

		/// <summary>
		/// width of map
		/// </summary>
		int Width { get; }

		/// <summary>
		/// height of map
		/// </summary>
		int Height { get; }

		/// <summary>
		/// checks whether coordinates point to a cell on the map
		/// </summary>
		/// <param name="x">x coordinate</param>
		/// <param name="y">y coordinate</param>
		/// <returns>true if coordinates are valid</returns>
		bool IsValid(int x, int y);

		/// <summary>
		/// gets a cell
		/// </summary>
		/// <param name="x">x coordinate</param>
		/// <param name="y">y coordinate</param>
		/// <returns></returns>
		T GetCell(int x, int y);

		/// <summary>
		/// called when a cell is changed
		/// </summary>
		event Action<int, int> CellChanged;

	}

}
