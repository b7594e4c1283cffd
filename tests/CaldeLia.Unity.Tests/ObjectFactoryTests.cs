/*
 * Registers a box prefab under a resource path and checks the behaviour of ObjectFactory. It
 * builds an instance only on the first Get and returns that instance until Destroy. It runs the
 * init callback once per new instance. For an unknown key it logs an error and gives null.
 */
using System.Collections.Generic;
using CaldeLia.Core.Logs;
using CaldeLia.Unity.Factory;
using UnityEngine;
using Xunit;

namespace CaldeLia.Unity.Tests {

    public class ObjectFactoryTests {
        readonly ObjectFactory factory = new ObjectFactory();

        public ObjectFactoryTests() {
            Engine.Reset();
            Engine.AddResource("prefabs/box", new GameObject("box", typeof(Holder)));
        }

        [Fact]
        public void GetCreatesOneInstanceLazilyAndDestroyMakesRoomForANewOne() {
            List<GameObject> initialized = new List<GameObject>();
            factory.Add("box", "prefabs/box", initialized.Add);
            Assert.Empty(initialized);

            GameObject first = factory.Get("box");
            Assert.Same(first, factory.Get("box"));
            Assert.Equal(new[] { first }, initialized);
            Assert.NotNull(first.GetComponent<Holder>());

            factory.Destroy("box");
            // A frame must pass before the destruction shows; == null is used because Unity's
            // overloaded equality treats a destroyed object as null though the reference remains.
            Engine.Frame();
            Assert.True(first == null);
            GameObject second = factory.Get("box");
            Assert.NotSame(first, second);
            Assert.Equal(new[] { first, second }, initialized);
        }

        [Fact]
        public void UnknownKeyLogsErrorAndGivesNull() {
            List<string> errors = new List<string>();
            void Log(MessageType type, string sender, string message, string details) {
                if(type == MessageType.Error)
                    errors.Add(message);
            }
            Logger.Message += Log;
            // The finally takes the handler off the static event even when the assertion fails.
            try {
                Assert.Null(factory.Get("ghost"));
            }
            finally {
                Logger.Message -= Log;
            }
            Assert.Equal(new[] { "No entry for 'ghost' found" }, errors);
        }
    }
}
