using System;
using System.Collections.Generic;

namespace CaldeLia.Math {

	/// <summary>
	/// integer vector, compared by value; a class, so null can stand for "no vector"
	/// </summary>
	public class Vector2i {

		/// <summary>
		/// creates a vector
		/// </summary>
		public Vector2i(int x, int y) {
			X = x;
			Y = y;
		}

		/// <summary>
		/// x component
		/// </summary>
		public int X { get; }

		/// <summary>
		/// y component
		/// </summary>
		public int Y { get; }

		/// <summary>
		/// the vector (0, 0)
		/// </summary>
		public static Vector2i Zero { get; } = new Vector2i(0, 0);

		/// <summary>
		/// the four orthogonal directions, each with the location at that distance from this one
		/// </summary>
		public IEnumerable<Tuple<Direction2, Vector2i>> GetSurroundingsWithDirection(int distance) {
			yield return Tuple.Create(Direction2.North, new Vector2i(X, Y + distance));
			yield return Tuple.Create(Direction2.East, new Vector2i(X + distance, Y));
			yield return Tuple.Create(Direction2.South, new Vector2i(X, Y - distance));
			yield return Tuple.Create(Direction2.West, new Vector2i(X - distance, Y));
		}

		/// <summary>
		/// difference of two vectors
		/// </summary>
		public static Vector2i operator -(Vector2i lhs, Vector2i rhs) {
			return new Vector2i(lhs.X - rhs.X, lhs.Y - rhs.Y);
		}

		/// <summary>
		/// compares by value; two nulls are equal
		/// </summary>
		public static bool operator ==(Vector2i lhs, Vector2i rhs) {
			return ReferenceEquals(lhs, null) ? ReferenceEquals(rhs, null) : lhs.Equals(rhs);
		}

		/// <summary>
		/// compares by value; two nulls are equal
		/// </summary>
		public static bool operator !=(Vector2i lhs, Vector2i rhs) {
			return !(lhs == rhs);
		}

		/// <inheritdoc />
		public override bool Equals(object obj) {
			return obj is Vector2i other && other.X == X && other.Y == Y;
		}

		/// <inheritdoc />
		public override int GetHashCode() {
			return HashCode.Combine(X, Y);
		}

		/// <inheritdoc />
		public override string ToString() {
			return $"({X}, {Y})";
		}
	}
}
