// stand-in for the Unity engine: position, rotation and hierarchy of a game object
using System.Collections;
using System.Linq;

namespace UnityEngine {

    /// <summary>
    /// position, rotation and place in the hierarchy of a game object (no scale)
    /// </summary>
    public class Transform : Component, IEnumerable {

        public Vector3 localPosition { get => owner.localposition; set => owner.localposition = value; }

        public Quaternion localRotation { get => owner.localrotation; set => owner.localrotation = value; }

        public Vector3 position {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 up => rotation * Vector3.up;

        /// <summary>
        /// parent transform; setting it keeps the world position and rotation and appends as last child
        /// </summary>
        public Transform parent {
            get => owner.parent?.transform;
            set {
                Vector3 worldposition = position;
                Quaternion worldrotation = rotation;
                owner.parent?.children.Remove(owner);
                owner.parent = value?.owner;
                owner.parent?.children.Add(owner);
                position = worldposition;
                rotation = worldrotation;
            }
        }

        public int childCount => owner.children.Count;

        public Transform GetChild(int index) => owner.children[index].transform;

        /// <summary>
        /// child by slash separated path below this transform, inactive ones included; null if missing
        /// </summary>
        public Transform Find(string path) {
            GameObject o = owner;
            foreach(string part in path.Split('/')) {
                o = o.children.FirstOrDefault(c => c.name == part);
                if(o is null)
                    return null;
            }
            return o.transform;
        }

        public Transform FindChild(string path) => Find(path);

        /// <summary>
        /// enumerates a snapshot of the direct children
        /// </summary>
        public IEnumerator GetEnumerator() => owner.children.Select(c => c.transform).ToArray().GetEnumerator();
    }
}
