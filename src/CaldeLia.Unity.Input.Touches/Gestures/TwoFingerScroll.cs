/*
 * Reports two-finger scrolling as the movement of the midpoint between both touches.
 */
using System;
using UnityEngine;

namespace CaldeLia.Unity.Input.Touches.Gestures {
	public class TwoFingerScroll : Gesture {
		private readonly Action<Vector2> scroll;
		private Vector2 reference = Vector2.zero;

		public TwoFingerScroll(Action<Vector2> scroll, Action enter = null, Action exit = null) : base(enter, exit) {
			this.scroll = scroll;
		}

		public override void Enter(Touch[] touches) {
			base.Enter(touches);
			reference = touches[0].position * 0.5f + touches[1].position * 0.5f;
		}

		public override void Process(Touch[] touches) {
			base.Process(touches);
			Vector2 position = touches[0].position * 0.5f + touches[1].position * 0.5f;
			Vector2 move = position - reference;

			// Moves of 5 pixels or less are held back and add up. Moving 3 and then 4 pixels
			// sideways sends one 7-pixel scroll, then resets the reference.
			if (move.sqrMagnitude > 25) {
				scroll?.Invoke(move);
				reference = position;
			}
		}
	}
}
