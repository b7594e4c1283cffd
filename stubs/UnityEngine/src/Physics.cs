// stand-in for the Unity engine: physics settings (nothing is simulated)
namespace UnityEngine {

    /// <summary>
    /// physics settings
    /// </summary>
    public static class Physics {
        public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);
    }
}
