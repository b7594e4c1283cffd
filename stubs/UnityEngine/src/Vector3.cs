// stand-in for the Unity engine: 3d vector
using System.Globalization;

namespace UnityEngine {

    /// <summary>
    /// 3d vector with unity's members
    /// </summary>
    public struct Vector3 {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z) {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 down => new Vector3(0, -1, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 back => new Vector3(0, 0, -1);
        public static Vector3 right => new Vector3(1, 0, 0);

        public float sqrMagnitude => x * x + y * y + z * z;

        public float magnitude => (float)System.Math.Sqrt(sqrMagnitude);

        /// <summary>
        /// unit vector of the same direction, zero for a (nearly) zero vector
        /// </summary>
        public Vector3 normalized {
            get {
                float length = magnitude;
                return length > 1e-5f ? this / length : zero;
            }
        }

        public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;

        public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);

        /// <summary>
        /// normalizes normal and makes tangent a unit vector perpendicular to it
        /// </summary>
        public static void OrthoNormalize(ref Vector3 normal, ref Vector3 tangent) {
            normal = normal.normalized;
            Vector3 t = (tangent - normal * Dot(tangent, normal)).normalized;
            // a tangent parallel to the normal (or zero) is replaced by any perpendicular
            if(t.sqrMagnitude < 0.5f) {
                t = Cross(normal, right).normalized;
                if(t.sqrMagnitude < 0.5f)
                    t = Cross(normal, up).normalized;
            }
            tangent = t;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
    }
}
