namespace CaldeLia.Math.Geometry {

	/// <summary>
	/// position of a shape and the faces it gets
	/// </summary>
	public class ShapeModifier {

		/// <summary>
		/// creates a modifier
		/// </summary>
		/// <param name="x">x of the shape's center</param>
		/// <param name="y">y of the shape's center</param>
		/// <param name="z">z of the shape's center</param>
		/// <param name="faces">faces to build</param>
		public ShapeModifier(float x, float y, float z, Direction3 faces) {
			X = x;
			Y = y;
			Z = z;
			Faces = faces;
		}

		/// <summary>
		/// x of the shape's center
		/// </summary>
		public float X { get; }

		/// <summary>
		/// y of the shape's center
		/// </summary>
		public float Y { get; }

		/// <summary>
		/// z of the shape's center
		/// </summary>
		public float Z { get; }

		/// <summary>
		/// faces to build
		/// </summary>
		public Direction3 Faces { get; }
	}
}
