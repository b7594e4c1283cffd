/*
 * Base class for gestures, plus factories that pair each gesture with the detector that decides
 * when it runs, ready for TouchManager.Add. Enter and Exit fire the optional constructor
 * callbacks. Process does nothing here, so subclasses override it.
 */
using System;
using UnityEngine;

namespace CaldeLia.Unity.Input.Touches.Gestures {
	public abstract class Gesture : ITouchHandler {
		private readonly Action enter;
		private readonly Action exit;

		protected Gesture(Action enter, Action exit) {
			this.enter = enter;
			this.exit = exit;
		}

		public virtual void Enter(Touch[] touches) {
			enter?.Invoke();
		}

		public virtual void Process(Touch[] touches) {
			
		}

		public virtual void Exit() {
			exit?.Invoke();
		}


		/// <summary>
		/// The exit callback receives the last signed angle and is handled by OneFingerRotation,
		/// not by the base exit.
		/// </summary>
		public static TouchHandlerData OneFingerRotation(Action<float> rotation, Action enter=null, Action<float> exit=null) {
			return new TouchHandlerData(new OneFingerMoveTouchDetector(), new OneFingerRotation(rotation, enter, exit));
		}

		public static TouchHandlerData OneFingerTap(Action tap) {
			return new TouchHandlerData(new OneFingerTapDetector(), new OneFingerTap(tap));
		}

		public static TouchHandlerData TwoFingerScroll(Action<Vector2> scroll, Action enter=null, Action exit=null) {
			return new TouchHandlerData(new TwoFingerMoveDetector(), new TwoFingerScroll(scroll, enter, exit));
		}
	}
}
