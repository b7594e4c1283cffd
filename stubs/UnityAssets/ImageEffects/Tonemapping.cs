// stand-in for the standard assets' tonemapping image effect: a behaviour that can be disabled; nothing renders.
namespace UnityStandardAssets.ImageEffects {

    /// <summary>
    /// tonemapping effect of a camera
    /// </summary>
    public class Tonemapping : UnityEngine.MonoBehaviour {
    }
}
