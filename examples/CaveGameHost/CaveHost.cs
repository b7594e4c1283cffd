// plays the Unity engine's part for the game: loads the scene, runs frames of 1/30 s and turns the
// player's commands into what the engine would hand the scripts (input, triggers, collisions).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace CaveGameHost {

    /// <summary>
    /// runs the game on the Unity stand-in, one command a line
    /// </summary>
    public class CaveHost {
        const float frame = 1f / 30;

        /// <summary>
        /// whether frames keep to real time, as the engine's do; tests run them at once
        /// </summary>
        public bool RealTime { get; set; }

        void Step() {
            Engine.Frame(frame);
            if (RealTime)
                Thread.Sleep((int)(frame * 1000));
        }

        /// <summary>
        /// registers the game's resources and loads the scene "cave"
        /// </summary>
        public void Start() {
            Engine.Reset();
            CaveScene.Register();
            SceneManager.LoadScene("cave");
            Step();
        }

        /// <summary>
        /// runs frames for the given time
        /// </summary>
        public void Wait(float seconds) {
            for (int i = 0; i < Math.Max(1, (int)Math.Round(seconds / frame)) && !Engine.HasQuit; ++i)
                Step();
        }

        /// <summary>
        /// object at a path from a root, shown or hidden
        /// </summary>
        public static GameObject Locate(string path) {
            string[] parts = path.Trim('/').Split('/', 2);
            GameObject root = GameObject.Find("/" + parts[0]);
            return parts.Length == 1 || root == null ? root : root.transform.Find(parts[1])?.gameObject;
        }

        /// <summary>
        /// runs one command; false for an unknown one
        /// </summary>
        public bool Run(string line) {
            string[] words = line.Trim().Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                return true;
            switch (words[0]) {
                case "wait":
                    Wait(Number(words[1]));
                    return true;
                case "send":
                    Send(Locate(words[1]), words[2], words.Length > 3 ? words[3] : null);
                    break;
                case "active":
                    Locate(words[1]).SetActive(bool.Parse(words[2]));
                    break;
                case "touch":
                    Touch(words.Skip(1).Select(Point).ToArray());
                    return true;
                case "key":
                    KeyCode key = Enum.Parse<KeyCode>(words[1]);
                    Input.SetKey(key, true);
                    Wait(words.Length > 2 ? Number(words[2]) : frame);
                    Input.SetKey(key, false);
                    return true;
                case "scroll":
                    Input.mouseScrollDelta = new Vector2(0f, Number(words[1]));
                    Step();
                    Input.mouseScrollDelta = Vector2.zero;
                    return true;
                case "click":
                    Input.SetMouseButton(0, true);
                    Step();
                    Input.SetMouseButton(0, false);
                    return true;
                case "contact":
                    Contact(words[1]);
                    break;
                case "hit":
                    Hit(Number(words[1]));
                    return true;
                case "look":
                    // as a renderer stands in: where an object is and how far it is turned about z
                    Transform transform = Locate(words[1]).transform;
                    Quaternion rotation = transform.rotation;
                    Console.WriteLine(FormattableString.Invariant($"{words[1]} at {transform.position} turned {Math.Atan2(rotation.z, rotation.w) * 360 / Math.PI:F1} degrees"));
                    return true;
                default:
                    Console.WriteLine("unknown command: " + line);
                    return false;
            }
            Step();
            return true;
        }

        static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

        static Vector2 Point(string text) {
            string[] xy = text.Split(',');
            return new Vector2(Number(xy[0]), Number(xy[1]));
        }

        /// <summary>
        /// calls a method of the object's behaviours as a scene button or field does, the text turned
        /// into the type the method takes
        /// </summary>
        void Send(GameObject target, string method, string text) {
            object argument = text;
            foreach (MonoBehaviour behaviour in target.GetComponentsInChildren<MonoBehaviour>(true).Where(b => b.gameObject == target)) {
                MethodInfo info = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                ParameterInfo[] parameters = info?.GetParameters();
                if (text != null && parameters?.Length == 1)
                    argument = Convert.ChangeType(text, parameters[0].ParameterType, CultureInfo.InvariantCulture);
            }
            target.SendMessage(method, argument);
        }

        /// <summary>
        /// one frame with these fingers down; with none, the fingers down are lifted for one frame
        /// </summary>
        void Touch(Vector2[] points) {
            Input.SetTouches(points);
            Step();
        }

        /// <summary>
        /// the hero of the level
        /// </summary>
        public static GameObject Hero() {
            return Locate("/game/cave").GetComponentsInChildren<HeroBehavior>().First().gameObject;
        }

        /// <summary>
        /// the hero's head touches the nearest object with the tag, as a body part's trigger does
        /// </summary>
        void Contact(string tag) {
            Transform head = Hero().transform.Find(CaveScene.HeadPath);
            Collider other = Locate("/game/cave").GetComponentsInChildren<Collider>().Where(c => c.tag == tag)
                .OrderBy(c => (c.transform.position - head.position).sqrMagnitude).FirstOrDefault();
            if (other != null)
                head.gameObject.SendMessage("OnTriggerEnter", other);
        }

        /// <summary>
        /// every body part moves at the speed and the head strikes the cave's walls; after the frame
        /// the parts lie still
        /// </summary>
        void Hit(float speed) {
            GameObject hero = Hero();
            Transform head = hero.transform.Find(CaveScene.HeadPath);
            Rigidbody[] bodies = hero.GetComponentsInChildren<Rigidbody>();
            foreach (Rigidbody body in bodies)
                body.velocity = new Vector3(0f, -speed, 0f);
            Collider walls = Locate("/game/cave/meshes/walls").GetComponent<Collider>();
            head.gameObject.SendMessage("OnCollisionEnter", new Collision(walls, new Vector3(0f, speed * head.GetComponent<Rigidbody>().mass, 0f)));
            Step();
            foreach (Rigidbody body in bodies)
                body.velocity = Vector3.zero;
        }
    }
}
