using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the queued messages one after another, each for about two seconds, then clears the text.
/// </summary>
public class ModeText : MonoBehaviour {

    readonly Queue<string> messages = new Queue<string>();
    Text text;
    float remaining;

    public void Start() {
        text = GetComponent<Text>();
    }

    public void SetMessage(string message) {
        messages.Enqueue(message);
    }

    public void Update() {
        remaining -= Time.deltaTime;
        if (remaining > 0)
            return;
        if (messages.Count > 0) {
            text.text = messages.Dequeue();
            remaining = 2f;
        }
        else if (!string.IsNullOrEmpty(text.text))
            text.text = string.Empty;
    }
}
