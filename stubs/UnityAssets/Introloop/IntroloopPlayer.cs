// stand-in for the Introloop asset's music player: there is no sound device here, so it keeps the
// current track and logs what it plays or stops through IntroloopLogger.
using UnityEngine;

/// <summary>
/// the one music player, made from the template in Resources (IntroloopSettings.defaultTemplatePath)
/// or, without one, from an object holding default settings
/// </summary>
public class IntroloopPlayer : MonoBehaviour {

    static IntroloopPlayer instance;

    public IntroloopSettings introloopSettings;

    public static IntroloopPlayer Instance {
        get {
            if (instance == null) {
                GameObject template = Resources.Load<GameObject>(IntroloopSettings.defaultTemplatePath);
                GameObject player = template != null ? Object.Instantiate(template) : new GameObject();
                player.name = IntroloopSettings.defaultGameObjectName;
                instance = player.AddComponent<IntroloopPlayer>();
                instance.introloopSettings = player.GetComponent<IntroloopSettings>() ?? player.AddComponent<IntroloopSettings>();
            }
            return instance;
        }
    }

    /// <summary>
    /// track playing now, null when stopped
    /// </summary>
    public IntroloopAudio Current { get; private set; }

    public void Play(IntroloopAudio audio) {
        Current = audio;
        IntroloopLogger.Log("Playing " + audio.name);
    }

    public void Stop() {
        Current = null;
        IntroloopLogger.Log("Stopped");
    }
}
