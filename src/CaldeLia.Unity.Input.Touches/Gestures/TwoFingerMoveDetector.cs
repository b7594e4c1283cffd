/*
 * Stays active while exactly two touches are present. It never cancels, so Exit always runs.
 */
using UnityEngine;

namespace CaldeLia.Unity.Input.Touches.Gestures {
	public class TwoFingerMoveDetector : ITouchDetector {
		public bool EnterDetection(Touch[] touches) {
			return touches.Length == 2;
		}

		public bool ExitDetection(Touch[] touches) {
			return touches.Length != 2;
		}

		public bool CancelDetection(Touch[] touches) {
			return false;
		}
	}
}
