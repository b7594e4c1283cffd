using System;
using System.Collections.Generic;
using CaldeLia.Math;

namespace CaldeLia.Maps.Operations {

	/// <summary>
	/// flood fills maps
	/// </summary>
	public class FloodAnalyser<T> {

		/// <summary>
		/// visits the cells orthogonally connected to (x, y) once each: border cells get <paramref name="border"/> and
		/// stop the fill, every other cell gets <paramref name="fill"/> and its neighbours are visited
		/// </summary>
		/// <param name="map">map to fill</param>
		/// <param name="x">x of the start</param>
		/// <param name="y">y of the start</param>
		/// <param name="isborder">whether a cell is a border</param>
		/// <param name="fill">called for filled cells</param>
		/// <param name="border">called for border cells</param>
		public void Fill(Map<T> map, int x, int y, Func<int, int, bool> isborder, Action<int, int> fill, Action<int, int> border) {
			Vector2i start = new Vector2i(x, y);
			HashSet<Vector2i> visited = new HashSet<Vector2i> { start };
			Stack<Vector2i> stack = new Stack<Vector2i>(visited);
			while(stack.Count > 0) {
				Vector2i cell = stack.Pop();
				if(isborder(cell.X, cell.Y)) {
					border(cell.X, cell.Y);
					continue;
				}
				fill(cell.X, cell.Y);
				foreach(Tuple<Direction2, Vector2i> neighbour in cell.GetSurroundingsWithDirection(1))
					if(map.IsValid(neighbour.Item2.X, neighbour.Item2.Y) && visited.Add(neighbour.Item2))
						stack.Push(neighbour.Item2);
			}
		}
	}
}
