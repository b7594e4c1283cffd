/*
 * Runs each registered pair against one frame's touches, in the order they were added. An inactive
 * pair that enters is processed in that same frame.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CaldeLia.Unity.Input.Touches {
	public class TouchManager {
		private readonly List<TouchHandlerData> touchhandlers=new List<TouchHandlerData>();

		public void Add(TouchHandlerData detector) {
			touchhandlers.Add(detector);
		}

		public void Process(Touch[] touches) {
			foreach(TouchHandlerData handler in touchhandlers) {
				if(handler.IsActive) {
					// Cancel is checked before exit and skips Handler.Exit, so no exit callback
					// fires.
					if(handler.TouchDetector.CancelDetection(touches))
						handler.IsActive = false;
					else if(handler.TouchDetector.ExitDetection(touches)) {
						handler.Handler.Exit();
						handler.IsActive = false;
					}
				} else {
					if(!handler.TouchDetector.EnterDetection(touches))
						continue;
					handler.IsActive = true;
					handler.Handler.Enter(touches);
				}

				if(handler.IsActive)
					handler.Handler.Process(touches);
			}
		}
	}
}
