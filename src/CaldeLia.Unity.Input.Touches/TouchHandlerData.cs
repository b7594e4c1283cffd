/*
 * Pairs a detector with its handler. IsActive holds the manager's record of whether that gesture
 * is running.
 */
using UnityEngine;

namespace CaldeLia.Unity.Input.Touches {
	public class TouchHandlerData {
		public TouchHandlerData(ITouchDetector touchdetector, ITouchHandler handler) {
			TouchDetector = touchdetector;
			Handler = handler;
		}

		public ITouchDetector TouchDetector { get; set; }
		public ITouchHandler Handler { get; }
		public bool IsActive { get; set; }
	}
}
