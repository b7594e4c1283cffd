// stand-in for the Unity engine: object of the scene
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

    /// <summary>
    /// object of the scene holding a transform, components and child objects
    /// </summary>
    public class GameObject : Object {
        internal readonly List<Component> components = new List<Component>();
        internal readonly List<GameObject> children = new List<GameObject>();
        internal GameObject parent;
        internal Vector3 localposition;
        internal Quaternion localrotation = Quaternion.identity;
        internal bool activeself = true;
        internal bool asset;

        /// <summary>
        /// creates a root object of the scene with a transform and the given components
        /// </summary>
        public GameObject(string name = "New Game Object", params Type[] components) {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Engine.objects.Add(this);
            foreach(Type type in components)
                AddComponent(type);
        }

        public Transform transform { get; private set; }

        public string tag { get; set; } = "Untagged";

        public bool activeSelf => activeself;

        public bool activeInHierarchy => activeself && (parent is null || parent.activeInHierarchy);

        /// <summary>
        /// shows or hides the object; behaviours below it get OnEnable or OnDisable at once
        /// </summary>
        public void SetActive(bool value) {
            if(activeself == value)
                return;
            activeself = value;
            Engine.Sync(this, false);
            if(Engine.InScene(this))
                Console.WriteLine(Engine.Path(this) + (value ? " shown" : " hidden"));
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>
        /// adds a component; a transform type replaces the transform
        /// </summary>
        public Component AddComponent(Type type) {
            if(typeof(Transform).IsAssignableFrom(type)) {
                if(!type.IsInstanceOfType(transform)) {
                    transform = (Transform)Activator.CreateInstance(type);
                    transform.owner = this;
                    components[0] = transform;
                }
                return transform;
            }
            return Attach((Component)Activator.CreateInstance(type, true));
        }

        Component Attach(Component component) {
            component.owner = this;
            components.Add(component);
            if(component is MonoBehaviour behaviour)
                Engine.behaviours.Add(behaviour);
            return component;
        }

        /// <summary>
        /// first component of this object that is a T (class, base class or interface)
        /// </summary>
        public T GetComponent<T>() {
            foreach(Component component in components)
                if(component is T found)
                    return found;
            return default;
        }

        /// <summary>
        /// components of type T on this object and all below it, depth first
        /// </summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) {
            List<T> found = new List<T>();
            void Collect(GameObject o) {
                if(!includeInactive && !o.activeInHierarchy)
                    return;
                found.AddRange(o.components.OfType<T>());
                foreach(GameObject child in o.children)
                    Collect(child);
            }
            Collect(this);
            return found.ToArray();
        }

        /// <summary>
        /// calls the named method (with value if it takes one) on every behaviour of this object
        /// </summary>
        public void SendMessage(string methodName, object value = null) {
            bool received = false;
            foreach(MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray())
                received |= Engine.Call(behaviour, methodName, value);
            if(!received)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>
        /// active object of the scene by name, by "a/b" path ending anywhere or by "/a/b" path from a root
        /// </summary>
        public static GameObject Find(string name) {
            string[] path = name.Split('/');
            foreach(GameObject candidate in Engine.objects) {
                if(!candidate.activeInHierarchy || !Engine.InScene(candidate))
                    continue;
                GameObject o = candidate;
                int i = path.Length - 1;
                for(; i >= 0 && !(o is null) && o.name == path[i]; --i)
                    o = o.parent;
                if(i < 0 || (i == 0 && path[0].Length == 0 && o is null))
                    return candidate;
            }
            return null;
        }
    }
}
