using System;
using CaldeLia.Core.Logs;
using CaldeLia.Unity;
using CaldeLia.Unity.Factory;
using CaldeLia.Unity.Geometry;
using UnityEngine;
using UnityEngine.UI;

namespace CaldeLia.Unity.Example {

    /// <summary>
    /// runs the unity helpers on the unity stand-in and prints what they did
    /// </summary>
    public static class Program {

        public static void Main() {
            // UnityLogger writes the library's log messages to the console
            Logger.Message += UnityLogger.Log;
            Logger.Info(typeof(Program), "example started", "unity helpers on the stand-in");

            // a small menu: a button (CaldeLia wrapper over a "background" ui button), a text box and a combo box
            GameObject menu = new GameObject("menu");
            GameObject label = new GameObject("label", typeof(Text));
            // The CaldeLia button wrapper sits on start, while the Unity button it works with is
            // on the child background, parented below; the player's click is raised on that child.
            GameObject start = new GameObject("start", typeof(UI.Button));
            GameObject background = new GameObject("background", typeof(UnityEngine.UI.Button));
            GameObject name = new GameObject("name", typeof(InputField), typeof(UI.TextBox));
            GameObject speed = new GameObject("speed", typeof(Dropdown), typeof(UI.ComboBox));
            foreach(GameObject o in new[] { label, start, name, speed })
                o.transform.parent = menu.transform;
            background.transform.parent = start.transform;

            // GetChild finds label by name only because the loop above made it a child of menu.
            Text text = menu.GetChild("label").GetComponent<Text>();
            start.GetComponent<UI.Button>().Click += () => text.text = "start clicked";
            name.GetComponent<UI.TextBox>().TextChanged += value => text.text = "typing " + value;
            name.GetComponent<UI.TextBox>().EndEdit += value => text.text = "hello " + value;
            speed.GetComponent<UI.ComboBox>().SelectionChanged += index => text.text = "speed " + index;
            Engine.Frame();

            Console.WriteLine("-- a player clicks, types and picks");
            menu.GetChild("start/background").GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
            // If the wrappers pass the values on, these three calls leave the label at "typing
            // An", then "hello Ann", then "speed 2".
            name.GetComponent<InputField>().onValueChange.Invoke("An");
            name.GetComponent<InputField>().onEndEdit.Invoke("Ann");
            speed.GetComponent<Dropdown>().onValueChanged.Invoke(2);

            Console.WriteLine("-- object factory and registration");
            Engine.AddResource("prefabs/coin", new GameObject("coin"));
            ObjectFactory factory = new ObjectFactory();
            // The path matches the resource registered just above; the callback places each made
            // object at (3, 1, 0).
            factory.Add("coin", "prefabs/coin", o => o.transform.position = new Vector3(3, 1, 0));
            GameObject coin = factory.Get("coin");
            Console.WriteLine("factory made " + coin.name + " at " + coin.transform.position + ", again the same: " + (factory.Get("coin") == coin));
            Registration.Add("name box", name);
            Console.WriteLine("registered \"name box\" is " + Registration.Get("name box").name + ", with a text box: " + (Registration.Get<UI.TextBox>("name box") != null));
            factory.Destroy("coin");
            // A frame runs between Destroy and the null check because Unity carries out
            // destruction at the end of a frame, after which the destroyed object compares equal
            // to null.
            Engine.Frame();
            Console.WriteLine("after Destroy the coin is gone: " + (coin == null) + ", the next Get makes a new one: " + (factory.Get("coin") != coin));
            // treasure was never added, and the result is ignored, so this only shows how Get
            // reacts to an unknown name.
            factory.Get("treasure");

            Console.WriteLine("-- mesh creator");
            MeshCreator creator = new MeshCreator();
            creator.AddData(new Vector3(0, 0, 0), new Vector2(0, 0), Vector3.forward);
            creator.AddData(new Vector3(1, 0, 0), new Vector2(1, 0), Vector3.forward);
            creator.AddData(new Vector3(1, 1, 0), new Vector2(1, 1), Vector3.forward);
            creator.AddData(new Vector3(0, 1, 0), new Vector2(0, 1), Vector3.forward);
            // Two triangles over the unit square at z = 0, sharing the diagonal from vertex 0 to
            // vertex 2; six indices give triangles.Length / 3 = 2 in the printout.
            creator.AddFaces(0, 1, 2, 0, 2, 3);
            Mesh mesh = creator.Create("quad");
            Console.WriteLine("mesh " + mesh.name + ": " + mesh.vertexCount + " vertices, " + mesh.triangles.Length / 3 + " triangles");
            foreach(Vector4 tangent in mesh.tangents)
                Console.WriteLine("  tangent (" + tangent.x + ", " + tangent.y + ", " + tangent.z + ") handedness " + tangent.w);
        }
    }
}
