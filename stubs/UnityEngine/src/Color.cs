// stand-in for the Unity engine: rgba colour
namespace UnityEngine {

    /// <summary>
    /// colour with components from 0 to 1
    /// </summary>
    public struct Color {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a = 1f) {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }
}
