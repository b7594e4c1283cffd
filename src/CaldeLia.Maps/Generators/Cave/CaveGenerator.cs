using CaldeLia.Core.Random;
using CaldeLia.Math;
using CaldeLia.Maps.Classification;

namespace CaldeLia.Maps.Generators.Cave {

	/// <summary>
	/// generates caves by cellular automaton; true is open, false is wall
	/// </summary>
	public class CaveGenerator {
		readonly CellClassifier<bool> wallclassifier = new CellClassifier<bool>(b => !b);

		/// <summary>
		/// generates a cave: border cells are wall, inner cells wall with <paramref name="wallchance"/>; then each pass
		/// walls a cell with more than <paramref name="walllimit"/> of its eight neighbours wall and opens one with fewer
		/// than <paramref name="openlimit"/>
		/// </summary>
		public Map<bool> GenerateCave(int width, int height, int passes, int walllimit, int openlimit, float wallchance, RNG rng) {
			Map<bool> map = new Map<bool>(width, height);
			foreach(Vector2i cell in map.Cells())
				map[cell.X, cell.Y] = !IsBorder(map, cell) && rng.NextFloat() >= wallchance;

			while(passes-- > 0) {
				// each pass reads the old map only
				Map<bool> next = new Map<bool>(width, height);
				foreach(Vector2i cell in map.Cells()) {
					int walls = MathCore.NumberOfSetBits((int)wallclassifier.Classify(map, cell.X, cell.Y));
					next[cell.X, cell.Y] = !IsBorder(map, cell) && walls <= walllimit && (walls < openlimit || map[cell.X, cell.Y]);
				}
				map = next;
			}
			return map;
		}

		bool IsBorder(Map<bool> map, Vector2i cell) {
			return cell.X == 0 || cell.Y == 0 || cell.X == map.Width - 1 || cell.Y == map.Height - 1;
		}
	}
}
