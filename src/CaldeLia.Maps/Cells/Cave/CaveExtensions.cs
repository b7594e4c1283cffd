/*
 * Extension methods for boolean cave maps where true is floor and false is wall, as ToDisplay
 * prints them. HideInsignificantSections and Smoothen change the map in place. Shrink builds fresh
 * maps and returns the last one.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using CaldeLia.Maps.Operations;
using CaldeLia.Maps.Classification;

namespace CaldeLia.Maps.Cells.Cave {

	/// <summary>
	/// extensions for cave generation
	/// </summary>
	public static class CaveExtensions {

		public static void HideInsignificantSections(this Map<bool> map) {

			FloodAnalyser<bool> analyser = new FloodAnalyser<bool>();

			// Only interior cells seed sections, so the outer ring is never a starting point.
			HashSet<Math.Vector2i> fields = new HashSet<Math.Vector2i>();
			List<CellArea> sections = new List<CellArea>();
			for (int y = 1; y < map.Height - 1; y++)
				for (int x = 1; x < map.Width - 1; x++)
					if (map[x, y])
						fields.Add(new Math.Vector2i(x, y));

			// Each fill removes the cells it reaches from fields, which lets this loop run out.
			while (fields.Count > 0) {
				CellArea area = new CellArea(null);
				Math.Vector2i origin = fields.First();
				analyser.Fill(map, origin.X, origin.Y, (x, y) => !map[x, y],
				              (x, y) => {
					area.AddCell(x, y);
					fields.Remove(new Math.Vector2i(x, y));
				},
				              (x, y) => {});
				sections.Add(area);
			}

			// Sorting by size and taking all but one keeps the largest section, so with five
			// sections the four smallest are walled off. With no sections, Take gets -1 and yields
			// nothing.
			foreach (CellArea area in sections.OrderBy(a => a.Size).Take(sections.Count - 1))
				foreach (Math.Vector2i cell in area.Cells)
					map[cell.X, cell.Y] = false;

		}

		/// <summary>
		/// smoothens cave sections
		/// </summary>
		public static void Smoothen(this Map<bool> map) {
			CellClassifier<bool> wallclass = new CellClassifier<bool>(b => !b, 1);
			foreach (Math.Vector2i cell in map.Cells()) {
				Math.Direction2 classification = wallclass.Classify(map, cell.X, cell.Y);
				// A cell becomes wall when two adjacent sides are flagged but the diagonal between
				// them is not, e.g. Up|Left without UpLeft.
				if ((classification & (Math.Direction2.Up | Math.Direction2.Left | Math.Direction2.UpLeft)) == (Math.Direction2.Up | Math.Direction2.Left)
				    || (classification & (Math.Direction2.Up | Math.Direction2.Right | Math.Direction2.UpRight)) == (Math.Direction2.Up | Math.Direction2.Right)
				    || (classification & (Math.Direction2.Down | Math.Direction2.Left | Math.Direction2.DownLeft)) == (Math.Direction2.Down | Math.Direction2.Left)
				    || (classification & (Math.Direction2.Right | Math.Direction2.Down | Math.Direction2.DownRight)) == (Math.Direction2.Right | Math.Direction2.Down))
					map[cell.X, cell.Y] = false;
			}
		}

		public static Map<bool> Shrink(this Map<bool> map) {
			CellClassifier<bool> wallclass = new CellClassifier<bool>(b => !b, 1);
			CellClassifier<bool> floorclass = new CellClassifier<bool>(b => b, 1);
			Map<bool> newmap;
			while (true) {
				bool changes = false;
				bool anychanges = false;
				while (true) {
					changes = false;
					// Each pass reads only the previous map and writes a new one, so flips within
					// a pass do not feed each other.
					newmap = new Map<bool>(map.Width, map.Height);
					foreach (Math.Vector2i cell in map.Cells()) {
						Math.Direction2 floorclassification = floorclass.Classify(map, cell.X, cell.Y, false);
						Math.Direction2 wallclassification = wallclass.Classify(map, cell.X, cell.Y, false);
						// Three or more opposing neighbours flip a cell, floor to wall or wall to
						// floor, until a pass changes nothing.
						if (map[cell.X, cell.Y] && Math.MathCore.NumberOfSetBits((int)wallclassification) >= 3) {
							newmap[cell.X, cell.Y] = false;
							changes = true;
							anychanges = true;
						} else if (!map[cell.X, cell.Y] && Math.MathCore.NumberOfSetBits((int)floorclassification) >= 3) {
							newmap[cell.X, cell.Y] = true;
							changes = true;
							anychanges = true;
						} else
							newmap[cell.X, cell.Y] = map[cell.X, cell.Y];
					}
					map = newmap;

					if(!changes)
						break;

				}
				while (true) {
					changes = false;
					newmap = new Map<bool>(map.Width, map.Height);
					foreach (Math.Vector2i cell in map.Cells()) {
						Math.Direction2 classification = floorclass.Classify(map, cell.X, cell.Y, false);
						// A wall cell with floor on exactly two opposite sides, left and right or
						// up and down, becomes floor.
						if (!map[cell.X, cell.Y] && (classification == (Math.Direction2.Right | Math.Direction2.Left) || classification == (Math.Direction2.Up | Math.Direction2.Down))) {
							newmap[cell.X, cell.Y] = true;
							changes = true;
							anychanges = true;
						} else
							newmap[cell.X, cell.Y] = map[cell.X, cell.Y];
					}
					map = newmap;

					if (!changes)
						break;

				}
				// Both phases repeat until neither changes anything, since opening walls can give
				// the first phase new work.
				if (!anychanges)
					break;
			}

			return newmap;
		}

		/// <summary>
		/// Rows are printed top to bottom, one line each.
		/// </summary>
		public static string ToDisplay(this Map<bool> cave) {
			StringBuilder builder = new StringBuilder();
			for (int y = 0; y < cave.Height; y++) {
				for (int x = 0; x < cave.Width; x++)
					builder.Append(cave[x, y] ? ' ' : '#');
				builder.AppendLine();
			}
			return builder.ToString();
		}

	}

}
