/*
 * Prefixes messages with the Introloop tag and writes them only when the player's settings enable
 * logging. LogError colours the tag red but still uses Debug.Log.
 */
using UnityEngine;

public static class IntroloopLogger {

    public static void Log(string logMessage) {
        if (IntroloopPlayer.Instance.introloopSettings.logInformation) {
            Debug.Log("[Introloop] " + logMessage);
        }
    }
	
    public static void LogError(string logMessage) {
        if (IntroloopPlayer.Instance.introloopSettings.logInformation) {
            Debug.Log("<color=red>[Introloop]</color> " + logMessage);
        }
    }
}
