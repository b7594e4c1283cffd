/*
 * Builds root, a and b as a chain of parents and checks that GetChild resolves the path "a/b" from
 * both the Holder behaviour and the root object, and gives null for a missing name.
 */
using UnityEngine;
using Xunit;

namespace CaldeLia.Unity.Tests {

    public class BehaviorExtensionsTests {

        public BehaviorExtensionsTests() {
            Engine.Reset();
        }

        [Fact]
        public void GetChildFindsPathBelowBehaviourAndObjectAndNullWhenMissing() {
            GameObject root = new GameObject("root", typeof(Holder));
            GameObject a = new GameObject("a");
            GameObject b = new GameObject("b");
            a.transform.parent = root.transform;
            b.transform.parent = a.transform;

            Assert.Same(b, root.GetComponent<Holder>().GetChild("a/b"));
            Assert.Same(b, root.GetChild("a/b"));
            Assert.Null(root.GetChild("a/c"));
        }
    }
}
