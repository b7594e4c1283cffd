// stand-in for the Unity engine: transform of ui objects
namespace UnityEngine {

    /// <summary>
    /// transform of a ui object; its rect is centred and as large as sizeDelta
    /// </summary>
    public class RectTransform : Transform {

        public Vector2 sizeDelta { get; set; }

        public Rect rect => new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y);
    }
}
