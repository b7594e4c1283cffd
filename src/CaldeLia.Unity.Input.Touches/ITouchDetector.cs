/*
 * Decides from one frame's touches when a gesture starts, ends normally, or is dropped.
 */
using UnityEngine;

namespace CaldeLia.Unity.Input.Touches {
	public interface ITouchDetector {
		bool EnterDetection(Touch[] touches);
		bool ExitDetection(Touch[] touches);
		bool CancelDetection(Touch[] touches);
	}
}
