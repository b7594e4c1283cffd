using System.Collections.Generic;
using UnityEngine;

namespace CaldeLia.Unity {

    /// <summary>
    /// central behavior registration
    /// </summary>
    public static class Registration {
        private static readonly Dictionary<string, GameObject> lookup = new Dictionary<string, GameObject>();

        /// <summary>
        /// registers game object
        /// </summary>
        /// <param name="name">key for registration</param>
        /// <param name="object">registered object</param>
        public static void Add(string name, GameObject @object) {
            // Indexer assignment overwrites an existing key instead of throwing, so the last
            // object registered under a name wins.
            lookup[name] = @object;
        }

        /// <summary>
        /// returns game object of specified key
        /// </summary>
        /// <param name="name">key of game object</param>
        /// <returns>game object associated to key</returns>
        public static GameObject Get(string name) {
            // A missing key leaves the out value at null, so Get returns null instead of throwing.
            lookup.TryGetValue(name, out GameObject @object);
            return @object;
        }

        /// <summary>
        /// returns game object of specified type
        /// </summary>
        /// <typeparam name="T">type of game object returned</typeparam>
        /// <param name="name">key of registration</param>
        /// <returns>game object with specified key</returns>
        public static T Get<T>(string name) {
            GameObject @object = Get(name);
            // Unity's overloaded equality also treats destroyed objects as null, so a registered
            // object destroyed later yields default here.
            if(@object == null)
                return default;

            // Returns the first component of type T on the object itself, not on its children.
            return @object.GetComponent<T>();
        }
    }

}
