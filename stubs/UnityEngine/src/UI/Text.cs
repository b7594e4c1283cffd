// stand-in for the Unity engine: ui text; as the renderer stands in, a change is written to standard output
using System;

namespace UnityEngine.UI {

    /// <summary>
    /// text of a ui object; a new content in the scene is printed as "path: content"
    /// </summary>
    public class Text : MonoBehaviour {
        string content = "";

        public string text {
            get => content;
            set {
                if(content == value)
                    return;
                content = value;
                if(Engine.InScene(gameObject))
                    Console.WriteLine(Engine.Path(gameObject) + ": " + value);
            }
        }
    }
}
