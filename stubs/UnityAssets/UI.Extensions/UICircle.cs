// stand-in for the UI extensions' circle: it keeps its fill; nothing is drawn here.
namespace UnityEngine.UI.Extensions {

    /// <summary>
    /// circle filled by a percentage
    /// </summary>
    public class UICircle : MonoBehaviour {
        public int fillPercent;

        public void SetAllDirty() {
        }
    }
}
