using System;
using UnityEngine;
using UnityEngine.UI;

namespace CaldeLia.Unity.UI {

    /// <summary>
    /// behavior for a combobox control
    /// </summary>
    public class ComboBox : MonoBehaviour {

        /// <summary>
        /// selection change event
        /// </summary>
        public event Action<int> SelectionChanged;

        /// <summary>
        /// The Dropdown must sit on this same GameObject, or GetComponent returns null and the
        /// assignment throws.
        /// </summary>
        private void Start() {
            Dropdown.DropdownEvent action = new Dropdown.DropdownEvent();
            action.AddListener(OnSelectionChanged);

            Dropdown dropdown = GetComponent<Dropdown>();
            // Replacing onValueChanged drops every listener added before Start, including
            // inspector-configured ones.
            dropdown.onValueChanged = action;
        }

        /// <summary>
        /// called when selection changes
        /// </summary>
        /// <param name="selection"></param>
        public void OnSelectionChanged(int selection) {
            SelectionChanged?.Invoke(selection);
        }
    }

}
