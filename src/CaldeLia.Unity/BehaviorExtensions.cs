using UnityEngine;

namespace CaldeLia.Unity {

    /// <summary>
    /// extensions for behavior class
    /// </summary>
    public static class BehaviorExtensions {

        /// <summary>
        /// returns child GameObject of specified path
        /// </summary>
        /// <param name="behavior">behavior the path is add to</param>
        /// <param name="path">path to child object</param>
        /// <returns>GameObject of child (null if not existent)</returns>
        public static GameObject GetChild(this MonoBehaviour behavior, string path) {
            // Find takes a slash-separated path relative to this transform and searches only below
            // it; a missing child yields null instead of throwing.
            return behavior.transform.Find(path)?.gameObject;
        }

        /// <summary>
        /// returns child object of game object
        /// </summary>
        /// <param name="object">game object with child</param>
        /// <param name="path">path to child object</param>
        /// <returns>game object of child</returns>
        public static GameObject GetChild(this GameObject @object, string path) {
            // Same lookup as the MonoBehaviour overload, relative to this object's transform;
            // returns null when no child matches the path.
            return @object.transform.Find(path)?.gameObject;
        }

    }

}
