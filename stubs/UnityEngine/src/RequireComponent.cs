// stand-in for the Unity engine: components a component needs beside it
using System;

namespace UnityEngine {

    /// <summary>
    /// AddComponent adds the required component first when the object lacks it
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute {
        public RequireComponent(Type requiredComponent) {
            type = requiredComponent;
        }

        public readonly Type type;
    }
}
