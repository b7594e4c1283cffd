// stand-in for the UI extensions' line renderer: it keeps its points; nothing is drawn here.
namespace UnityEngine.UI.Extensions {

    /// <summary>
    /// line through points
    /// </summary>
    public class UILineRenderer : MonoBehaviour {
        public Vector2[] Points = new Vector2[2];

        public void SetAllDirty() {
        }
    }
}
