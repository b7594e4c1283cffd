using System;
using UnityEngine;
using UnityEngine.UI;

namespace CaldeLia.Unity.UI {

    /// <summary>
    /// behavior for a text box
    /// </summary>
    public class TextBox : MonoBehaviour {

        /// <summary>
        /// called when edit was finished
        /// </summary>
        public event Action<string> TextChanged;

        /// <summary>
        /// called when editing finished
        /// </summary>
        public event Action<string> EndEdit;

        /// <summary>
        /// Both handlers are wired at Start, so changes made before then raise no events.
        /// </summary>
        private void Start() {
            InputField.SubmitEvent endedit = new InputField.SubmitEvent();
            endedit.AddListener(OnEndEdit);

            InputField input = GetComponent<InputField>();
            // Replacing the event discards earlier listeners; the InputField must be on this same
            // GameObject.
            input.onEndEdit = endedit;

            InputField.OnChangeEvent change = new InputField.OnChangeEvent();
            change.AddListener(OnTextChanged);

            // onValueChange fires on every keystroke, while onEndEdit fires only when editing
            // finishes.
            input.onValueChange = change;
        }

        /// <summary>
        /// called when text changed
        /// </summary>
        /// <param name="text">changed text</param>
        public void OnTextChanged(string text) {
            TextChanged?.Invoke(text);
        }

        /// <summary>
        /// called when edit is completed
        /// </summary>
        /// <param name="text">edited text</param>
        public void OnEndEdit(string text) {
            EndEdit?.Invoke(text);
        }
    }
}
