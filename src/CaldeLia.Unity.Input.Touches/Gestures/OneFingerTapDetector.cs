/*
 * Enters on one newly begun touch and exits when that touch ends. It cancels on any other count,
 * which skips Exit and so the tap.
 */
using UnityEngine;

namespace CaldeLia.Unity.Input.Touches.Gestures {
	/// <summary>
	/// detector for taps
	/// </summary>
	public class OneFingerTapDetector : ITouchDetector {
		public bool EnterDetection(Touch[] touches) {
			return touches.Length == 1 && touches[0].phase == TouchPhase.Began;
		}

		public bool ExitDetection(Touch[] touches) {
			return touches.Length == 1 && touches[0].phase==TouchPhase.Ended;
		}

		public bool CancelDetection(Touch[] touches) {
			return touches.Length != 1;
		}
	}
}
