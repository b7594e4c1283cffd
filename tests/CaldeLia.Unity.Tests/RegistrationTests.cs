/*
 * Checks that Registration returns the object registered under a key and a component on it, and
 * gives null for a key never added or for an object that was destroyed.
 */
using UnityEngine;
using Xunit;

namespace CaldeLia.Unity.Tests {

    public class RegistrationTests {

        public RegistrationTests() {
            Engine.Reset();
        }

        [Fact]
        public void AddThenGetObjectAndComponent() {
            GameObject hero = new GameObject("hero", typeof(Holder));
            Registration.Add("hero", hero);

            Assert.Same(hero, Registration.Get("hero"));
            Assert.Same(hero.GetComponent<Holder>(), Registration.Get<Holder>("hero"));
        }

        [Fact]
        public void MissingKeyOrDestroyedObjectGivesDefault() {
            GameObject gone = new GameObject("gone", typeof(Holder));
            Registration.Add("gone", gone);
            Object.Destroy(gone);
            // The frame carries out the destruction before the lookup.
            Engine.Frame();

            Assert.Null(Registration.Get<Holder>("gone"));
            Assert.Null(Registration.Get<Holder>("never added"));
        }
    }
}
