// stand-in for the Unity engine: ui dropdown
using UnityEngine.Events;

namespace UnityEngine.UI {

    /// <summary>
    /// ui dropdown; a selection invokes onValueChanged with its index
    /// </summary>
    public class Dropdown : MonoBehaviour {

        public class DropdownEvent : UnityEvent<int> {
        }

        public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();
    }
}
