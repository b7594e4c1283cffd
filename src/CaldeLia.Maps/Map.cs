using System;
using System.Collections.Generic;
using CaldeLia.Math;

namespace CaldeLia.Maps {

	/// <summary>
	/// rectangular map of cells; (0, 0) is the first cell, x runs to Width - 1 and y to Height - 1
	/// </summary>
	public class Map<T> : IMapAccess<T> {
		readonly T[,] cells;

		/// <summary>
		/// creates a map with every cell at its default
		/// </summary>
		public Map(int width, int height) {
			cells = new T[width, height];
		}

		/// <inheritdoc />
		public int Width => cells.GetLength(0);

		/// <inheritdoc />
		public int Height => cells.GetLength(1);

		/// <inheritdoc />
		public event Action<int, int> CellChanged;

		/// <summary>
		/// gets or sets a cell; setting raises <see cref="CellChanged"/>
		/// </summary>
		public T this[int x, int y] {
			get => cells[x, y];
			set {
				cells[x, y] = value;
				CellChanged?.Invoke(x, y);
			}
		}

		/// <inheritdoc />
		public bool IsValid(int x, int y) {
			return x >= 0 && y >= 0 && x < Width && y < Height;
		}

		/// <inheritdoc />
		public T GetCell(int x, int y) {
			return cells[x, y];
		}

		/// <summary>
		/// gets a cell as <typeparamref name="TCell"/>, null when it is not one
		/// </summary>
		public TCell GetCell<TCell>(int x, int y) where TCell : class {
			return cells[x, y] as TCell;
		}

		/// <summary>
		/// every location of the map, row by row
		/// </summary>
		public IEnumerable<Vector2i> Cells() {
			for(int y = 0; y < Height; ++y)
				for(int x = 0; x < Width; ++x)
					yield return new Vector2i(x, y);
		}
	}
}
