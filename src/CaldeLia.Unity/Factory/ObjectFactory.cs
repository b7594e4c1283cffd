using System.Collections.Generic;
using CaldeLia.Core.Logs;
using UnityEngine;
using Logger = CaldeLia.Core.Logs.Logger;

namespace CaldeLia.Unity.Factory {

    /// <summary>
    /// factory to create objects
    /// </summary>
    public class ObjectFactory {

        private readonly Dictionary<string, FactoryEntry> entries = new Dictionary<string, FactoryEntry>();

        /// <summary>
        /// adds object type to factory
        /// </summary>
        /// <param name="key">key to retrieve object</param>
        /// <param name="prefab">path of prefab</param>
        /// <param name="init">initialization of the game object</param>
        public void Add(string key, string prefab, System.Action<GameObject> init) {
            // Re-adding a key replaces its entry, dropping the reference to any live instance
            // without destroying it.
            entries[key] = new FactoryEntry(key, prefab, init);
        }

        /// <summary>
        /// destroys the object with the specified key
        /// </summary>
        /// <param name="key">key of object to destroy</param>
        public void Destroy(string key) {
            // Only an instance already created is destroyed; none is created for this.
            GameObject @object = GetEntry(key)?.Instance;
            if(@object == null) {
                Logger.Warning(this, "No instance of '"+key+"' found to be destroyed");
                return;
            }

            // Instance is left on the entry; after destruction Unity compares it equal to null, so
            // the next Get creates a new one.
            Object.Destroy(@object);
        }

        FactoryEntry GetEntry(string key) {
            entries.TryGetValue(key, out FactoryEntry entry);
            return entry;
        }

        void Create(string key) {
            FactoryEntry entry = GetEntry(key);
            if(entry == null) {
                Logger.Error(this, "No entry for '" + key + "' found", null);
                return;
            }

            // At most one live instance per key is kept.
            if(entry.Instance != null) {
                Logger.Warning(this, "GameObject for '" + key + "' already created");
                return;
            }

            // Resources.Load returns null for a bad prefab path, and instantiating null throws.
            entry.Instance = Object.Instantiate(Resources.Load<GameObject>(entry.Prefab));
            entry.Initalize?.Invoke(entry.Instance);
        }

        /// <summary>
        /// returns the instance of an entry (creates it if not existent)
        /// </summary>
        /// <param name="key">key of the entry</param>
        /// <returns>instance of the object</returns>
        public GameObject Get(string key) {
            FactoryEntry entry = GetEntry(key);
            if(entry == null) {
                Logger.Error(this, "No entry for '" + key + "' found", null);
                return null;
            }

            // Lazy creation: the first Get for a key loads and initializes its prefab.
            if(entry.Instance == null)
                Create(key);

            return entry.Instance;
        }

    }

}
