using UnityEngine;

namespace CaldeLia.Unity.Tests {

    /// <summary>
    /// plain behaviour to hang on test objects
    /// </summary>
    public class Holder : MonoBehaviour {
    }
}
