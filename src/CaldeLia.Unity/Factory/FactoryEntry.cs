using System;
using UnityEngine;

namespace CaldeLia.Unity.Factory {

    /// <summary>
    /// registration in factory
    /// </summary>
    public class FactoryEntry {

        /// <summary>
        /// creates factory entry
        /// </summary>
        /// <param name="key">key of entry</param>
        /// <param name="prefab">prefab path for loading</param>
        /// <param name="initalize">initialization method for instances</param>
        public FactoryEntry(string key, string prefab, Action<GameObject> initalize) {
            // Instance starts null and is filled only when the factory first creates the object.
            Key = key;
            Prefab = prefab;
            // The callback may be null; the factory invokes it only when one is given.
            Initalize = initalize;
        }

        /// <summary>
        /// key of entry
        /// </summary>
        public string Key { get; set; }

        /// <summary>
        /// path of prefab
        /// </summary>
        public string Prefab { get; set; }

        /// <summary>
        /// instance of game object
        /// </summary>
        public GameObject Instance { get; set; }

        /// <summary>
        /// method for initialisation of instances
        /// </summary>
        public Action<GameObject> Initalize { get; set; }
    }

}
