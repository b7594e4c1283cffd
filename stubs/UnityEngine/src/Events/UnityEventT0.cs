// stand-in for the Unity engine: event with one argument
using System;

namespace UnityEngine.Events {

    /// <summary>
    /// event calling its listeners with an argument in the order they were added
    /// </summary>
    public class UnityEvent<T0> {
        Action<T0> listeners;

        public void AddListener(Action<T0> call) {
            listeners += call;
        }

        public void Invoke(T0 arg0) {
            listeners?.Invoke(arg0);
        }
    }
}
