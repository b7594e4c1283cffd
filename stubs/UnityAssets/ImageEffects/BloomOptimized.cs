// stand-in for the standard assets' bloom image effect: a behaviour that can be disabled; nothing renders.
namespace UnityStandardAssets.ImageEffects {

    /// <summary>
    /// bloom effect of a camera
    /// </summary>
    public class BloomOptimized : UnityEngine.MonoBehaviour {
    }
}
