// stand-in for the Unity engine: 2d image (a blank asset)
namespace UnityEngine {

    /// <summary>
    /// 2d image
    /// </summary>
    public class Sprite : Object {
    }
}
