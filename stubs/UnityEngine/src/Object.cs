// stand-in for the Unity engine: base of everything the engine holds
using System;

namespace UnityEngine {

    /// <summary>
    /// base of engine objects; a destroyed object compares equal to null
    /// </summary>
    public class Object {
        internal bool destroyed;

        public virtual string name { get; set; }

        /// <summary>
        /// clones a game object (or the object of a component) with its children and components
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object {
            if(original == null)
                throw new ArgumentException("The Object you want to instantiate is null.");
            return (T)Engine.Clone(original);
        }

        /// <summary>
        /// destroys a game object or component at the end of the frame
        /// </summary>
        public static void Destroy(Object obj) {
            if(obj != null && !Engine.destroys.Contains(obj))
                Engine.destroys.Add(obj);
        }

        public static bool operator ==(Object a, Object b) {
            bool anull = a is null || a.destroyed;
            bool bnull = b is null || b.destroyed;
            return anull || bnull ? anull && bnull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => this == other as Object;

        public override int GetHashCode() => base.GetHashCode();
    }
}
