// stand-in for the Unity engine: ui button
using UnityEngine.Events;

namespace UnityEngine.UI {

    /// <summary>
    /// ui button; a click invokes onClick
    /// </summary>
    public class Button : MonoBehaviour {

        public class ButtonClickedEvent : UnityEvent {
        }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }
}
