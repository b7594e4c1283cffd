// stand-in for the Unity engine: event without argument
using System;

namespace UnityEngine.Events {

    /// <summary>
    /// event calling its listeners in the order they were added
    /// </summary>
    public class UnityEvent {
        Action listeners;

        public void AddListener(Action call) {
            listeners += call;
        }

        public void Invoke() {
            listeners?.Invoke();
        }
    }
}
