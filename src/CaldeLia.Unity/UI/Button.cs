using System;
using UnityEngine;
using UnityEngine.UI;

namespace CaldeLia.Unity.UI {

    /// <summary>
    /// button
    /// </summary>
    public class Button : MonoBehaviour {

        /// <summary>
        /// button click event
        /// </summary>
        public event Action Click;

        /// <summary>
        /// Init component
        /// </summary>
        public void Start() {
            // Assigning a fresh event replaces every listener on the child button, including ones
            // set in the inspector.
            UnityEngine.UI.Button.ButtonClickedEvent action = new UnityEngine.UI.Button.ButtonClickedEvent();
            action.AddListener(OnClick);
            // Requires a child named "background" with a UI Button; otherwise this throws when the
            // component starts.
            transform.Find("background").GetComponent<UnityEngine.UI.Button>().onClick = action;
        }

        /// <summary>
        /// called when button is clicked
        /// </summary>
        public void OnClick() {
            Click?.Invoke();
        }
    }

}
