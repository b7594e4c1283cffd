// stand-in for the Unity engine: ui input field
using UnityEngine.Events;

namespace UnityEngine.UI {

    /// <summary>
    /// ui input field; typing invokes onValueChange, finishing invokes onEndEdit, each with the text
    /// </summary>
    public class InputField : MonoBehaviour {

        public class SubmitEvent : UnityEvent<string> {
        }

        public class OnChangeEvent : UnityEvent<string> {
        }

        public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();

        public OnChangeEvent onValueChange { get; set; } = new OnChangeEvent();
    }
}
