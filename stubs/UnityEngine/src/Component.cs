// stand-in for the Unity engine: part attached to a game object
namespace UnityEngine {

    /// <summary>
    /// base of everything attached to a game object
    /// </summary>
    public class Component : Object {
        internal GameObject owner;

        public GameObject gameObject => owner;

        public Transform transform => owner.transform;

        public string tag => owner.tag;

        public override string name { get => owner.name; set => owner.name = value; }

        public T GetComponent<T>() => owner.GetComponent<T>();
    }
}
