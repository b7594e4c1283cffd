// stand-in for the Unity engine: the frame driver that the host and tests call (it is no part of Unity)
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

    /// <summary>
    /// plays the engine's part: holds the scene, runs frames, registers resources and scenes.
    /// Frame runs, over the enabled behaviours of active scene objects in creation order, OnEnable for
    /// those not yet enabled, Start for those not yet started, Update for all, then the deferred destroys.
    /// </summary>
    public static class Engine {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Object> destroys = new List<Object>();
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>
        /// true once Application.Quit was called
        /// </summary>
        public static bool HasQuit { get; internal set; }

        /// <summary>
        /// runs one frame of the given length (scaled by Time.timeScale)
        /// </summary>
        public static void Frame(float seconds = 1f / 30) {
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach(MonoBehaviour behaviour in behaviours.ToArray())
                if(!behaviour.enablecalled && Live(behaviour)) {
                    behaviour.enablecalled = true;
                    Call(behaviour, "OnEnable", null);
                }
            foreach(MonoBehaviour behaviour in behaviours.ToArray())
                if(behaviour.enablecalled && !behaviour.started && Live(behaviour)) {
                    behaviour.started = true;
                    Call(behaviour, "Start", null);
                }
            foreach(MonoBehaviour behaviour in behaviours.ToArray())
                if(behaviour.started && Live(behaviour))
                    Call(behaviour, "Update", null);
            while(destroys.Count > 0) {
                Object destroyed = destroys[0];
                destroys.RemoveAt(0);
                if(destroyed is GameObject o)
                    Remove(o);
            }
            Input.EndFrame();
        }

        /// <summary>
        /// makes an object loadable by Resources.Load; a game object becomes a prefab outside the scene
        /// </summary>
        public static void AddResource(string path, Object asset) {
            resources[path] = asset;
            if(asset is GameObject prefab)
                prefab.asset = true;
        }

        /// <summary>
        /// registers the builder SceneManager.LoadScene runs for the scene name
        /// </summary>
        public static void AddScene(string name, Action build) {
            scenes[name] = build;
        }

        /// <summary>
        /// forgets scene, resources, scenes, player prefs, input and time
        /// </summary>
        public static void Reset() {
            Clear();
            objects.Clear();
            behaviours.Clear();
            destroys.Clear();
            resources.Clear();
            scenes.Clear();
            PlayerPrefs.prefs.Clear();
            Input.Reset();
            Time.time = Time.deltaTime = 0f;
            Time.timeScale = 1f;
            Physics.gravity = new Vector3(0, -9.81f, 0);
            Screen.width = 800;
            Screen.height = 600;
            HasQuit = false;
        }

        /// <summary>
        /// removes every root object of the scene at once
        /// </summary>
        internal static void Clear() {
            foreach(GameObject o in objects.ToArray())
                if(o.parent is null && !o.asset)
                    Remove(o);
        }

        static void Remove(GameObject o) {
            if(o.destroyed)
                return;
            Sync(o, true);
            o.parent?.children.Remove(o);
            Mark(o);
        }

        static void Mark(GameObject o) {
            o.destroyed = true;
            objects.Remove(o);
            foreach(Component component in o.components) {
                component.destroyed = true;
                if(component is MonoBehaviour behaviour)
                    behaviours.Remove(behaviour);
            }
            foreach(GameObject child in o.children)
                Mark(child);
        }

        static bool Live(MonoBehaviour behaviour) => !behaviour.destroyed && behaviour.on && behaviour.owner.activeInHierarchy && InScene(behaviour.owner);

        internal static bool InScene(GameObject o) {
            while(!(o.parent is null))
                o = o.parent;
            return !o.asset && !o.destroyed;
        }

        internal static string Path(GameObject o) => (o.parent is null ? "" : Path(o.parent)) + "/" + o.name;

        /// <summary>
        /// runs OnEnable or OnDisable for the behaviours below top whose live state changed
        /// </summary>
        internal static void Sync(GameObject top, bool remove) {
            foreach(MonoBehaviour behaviour in behaviours.ToArray()) {
                GameObject o = behaviour.owner;
                while(!(o is null) && !ReferenceEquals(o, top))
                    o = o.parent;
                bool live = !remove && Live(behaviour);
                if(o is null || behaviour.enablecalled == live)
                    continue;
                behaviour.enablecalled = live;
                Call(behaviour, live ? "OnEnable" : "OnDisable", null);
            }
        }

        /// <summary>
        /// calls a method found by name (private and inherited ones too); exceptions are logged
        /// </summary>
        internal static bool Call(MonoBehaviour target, string name, object argument) {
            Type type = target.GetType();
            if(!methods.TryGetValue((type, name), out MethodInfo method)) {
                for(Type t = type; t != null && method == null; t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                              .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
                methods[(type, name)] = method;
            }
            if(method == null)
                return false;
            try {
                method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { argument });
            }
            catch(TargetInvocationException e) {
                Debug.LogError(e.InnerException);
            }
            return true;
        }

        /// <summary>
        /// copies the object tree with new components holding the originals' serialized state
        /// </summary>
        internal static Object Clone(Object original) {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject source = original as GameObject ?? ((Component)original).owner;
            Copy(source, map).name = source.name + "(Clone)";
            foreach(KeyValuePair<Object, Object> pair in map)
                if(pair.Key is Component component)
                    CopyFields(component, (Component)pair.Value, map);
            return map[original];
        }

        static GameObject Copy(GameObject source, Dictionary<Object, Object> map) {
            GameObject copy = new GameObject(source.name) {
                tag = source.tag, localposition = source.localposition, localrotation = source.localrotation, activeself = source.activeself
            };
            map[source] = copy;
            foreach(Component component in source.components)
                map[component] = copy.AddComponent(component.GetType());
            foreach(GameObject child in source.children) {
                GameObject copychild = Copy(child, map);
                copychild.parent = copy;
                copy.children.Add(copychild);
            }
            return copy;
        }

        /// <summary>
        /// copies the public fields of scripts and the data of the stand-in's own components;
        /// references into the copied tree point to the copies
        /// </summary>
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map) {
            if(from is Behaviour behaviour)
                ((Behaviour)to).on = behaviour.on;
            for(Type type = from.GetType(); type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType) {
                bool builtin = type.Assembly == typeof(Engine).Assembly;
                foreach(FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                    Type t = field.FieldType;
                    if(field.IsInitOnly || (builtin ? !(t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) : !field.IsPublic))
                        continue;
                    object value = field.GetValue(from);
                    if(value is Object o && map.TryGetValue(o, out Object copy))
                        value = copy;
                    field.SetValue(to, value);
                }
            }
        }
    }
}
