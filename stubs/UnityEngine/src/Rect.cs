// stand-in for the Unity engine: 2d rectangle
namespace UnityEngine {

    /// <summary>
    /// rectangle by position and size; only its width is kept
    /// </summary>
    public struct Rect {
        public Rect(float x, float y, float width, float height) {
            this.width = width;
        }

        public float width { get; }
    }
}
