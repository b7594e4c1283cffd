/*
 * Starts on a single newly begun touch and ends once the touch count is not one. It never cancels.
 */
using UnityEngine;

namespace CaldeLia.Unity.Input.Touches.Gestures {
	public class OneFingerMoveTouchDetector : ITouchDetector {
		public bool EnterDetection(Touch[] touches) {
			return touches.Length == 1 && touches[0].phase == TouchPhase.Began;
		}

		public bool ExitDetection(Touch[] touches) {
			return touches.Length != 1;
		}

		public bool CancelDetection(Touch[] touches) {
			return false;
		}
	}
}
