/*
 * On exit, calls tap only if the finger was still near its start point when last processed.
 */
using System;
using UnityEngine;

namespace CaldeLia.Unity.Input.Touches.Gestures {
	public class OneFingerTap : Gesture {
		private readonly Action tap;
		private Vector2 reference = Vector2.zero;
		private bool valid;

		public OneFingerTap(Action tap) : base(null, null) {
			this.tap = tap;
		}

		public override void Enter(Touch[] touches) {
			base.Enter(touches);

			reference = touches[0].position;
		}

		public override void Process(Touch[] touches) {
			base.Process(touches);

			// A squared distance under 25 means under 5 pixels. Only the latest frame's position
			// counts.
			valid = (touches[0].position - reference).sqrMagnitude < 25;
		}

		public override void Exit() {
			base.Exit();

			if (valid)
				tap?.Invoke();
		}
	}
}
