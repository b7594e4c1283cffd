// stand-in for the Unity engine: 2d vector
using System.Globalization;

namespace UnityEngine {

    /// <summary>
    /// 2d vector with unity's members
    /// </summary>
    public struct Vector2 {
        public float x;
        public float y;

        public Vector2(float x, float y) {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero => new Vector2(0, 0);

        public static Vector2 left => new Vector2(-1, 0);

        public float sqrMagnitude => x * x + y * y;

        /// <summary>
        /// unit vector of the same direction, zero for a (nearly) zero vector
        /// </summary>
        public Vector2 normalized {
            get {
                float length = (float)System.Math.Sqrt(sqrMagnitude);
                return length > 1e-5f ? this / length : zero;
            }
        }

        /// <summary>
        /// unsigned angle between two vectors in degrees (0..180)
        /// </summary>
        public static float Angle(Vector2 from, Vector2 to) {
            double denominator = System.Math.Sqrt((double)from.sqrMagnitude * to.sqrMagnitude);
            if(denominator < 1e-15)
                return 0f;
            double dot = System.Math.Clamp((from.x * to.x + from.y * to.y) / denominator, -1.0, 1.0);
            return (float)(System.Math.Acos(dot) * 180.0 / System.Math.PI);
        }

        /// <summary>
        /// Unlike Unity, whose Vector2 defines == and != as approximate equality, this stub defines
        /// neither, so two Vector2 values cannot be compared with those operators.
        /// </summary>
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2})", x, y);
    }
}
