// stand-in for the Unity engine: rotation quaternion (arithmetic carried by System.Numerics)
using N = System.Numerics;

namespace UnityEngine {

    /// <summary>
    /// rotation with unity's conventions
    /// </summary>
    public struct Quaternion {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float x, float y, float z, float w) {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        N.Quaternion Numerics => new N.Quaternion(x, y, z, w);

        static Quaternion From(N.Quaternion q) => new Quaternion(q.X, q.Y, q.Z, q.W);

        static N.Vector3 Numerics3(Vector3 v) => new N.Vector3(v.x, v.y, v.z);

        /// <summary>
        /// rotation of angle degrees around axis
        /// </summary>
        public static Quaternion AngleAxis(float angle, Vector3 axis) => From(N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(Numerics3(axis)), angle * (float)System.Math.PI / 180f));

        /// <summary>
        /// rotation of z degrees around z, then x around x, then y around y
        /// </summary>
        public static Quaternion Euler(float x, float y, float z) => AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);

        public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);

        /// <summary>
        /// rotation turning z toward forward and y as near as possible toward upwards
        /// </summary>
        public static Quaternion LookRotation(Vector3 forward, Vector3 upwards) {
            Vector3 z = forward.normalized;
            if(z.sqrMagnitude < 0.5f)
                return identity;
            Vector3 x = Vector3.Cross(upwards, z).normalized;
            // an up parallel to forward (or zero) leaves the roll free: any perpendicular axis will do
            if(x.sqrMagnitude < 0.5f)
                x = Vector3.Cross(System.Math.Abs(z.y) < 0.9f ? Vector3.up : Vector3.right, z).normalized;
            Vector3 y = Vector3.Cross(z, x);
            return From(N.Quaternion.Normalize(N.Quaternion.CreateFromRotationMatrix(new N.Matrix4x4(x.x, x.y, x.z, 0, y.x, y.y, y.z, 0, z.x, z.y, z.z, 0, 0, 0, 0, 1))));
        }

        /// <summary>
        /// spherical interpolation from a to b, t clamped to 0..1
        /// </summary>
        public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => From(N.Quaternion.Normalize(N.Quaternion.Slerp(a.Numerics, b.Numerics, System.Math.Clamp(t, 0f, 1f))));

        public static Quaternion Inverse(Quaternion rotation) => From(N.Quaternion.Inverse(rotation.Numerics));

        /// <summary>
        /// rotation rhs followed by rotation lhs
        /// </summary>
        public static Quaternion operator *(Quaternion lhs, Quaternion rhs) => From(lhs.Numerics * rhs.Numerics);

        public static Vector3 operator *(Quaternion rotation, Vector3 point) {
            N.Vector3 v = N.Vector3.Transform(Numerics3(point), rotation.Numerics);
            return new Vector3(v.X, v.Y, v.Z);
        }
    }
}
