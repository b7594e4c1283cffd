/*
 * Turns one finger's motion around the screen centre into a signed angle from where the touch
 * began. The angle is reported every frame, and the last one goes to the exit callback.
 */
using System;
using UnityEngine;

namespace CaldeLia.Unity.Input.Touches.Gestures {
	public class OneFingerRotation : Gesture {
		private readonly Action<float> rotation;
		private readonly Action<float> exit;
		private Vector2 reference = Vector2.zero;
		private float angle;

		public OneFingerRotation(Action<float> rotation, Action enter=null, Action<float> exit=null) : base(enter, null) {
			this.rotation = rotation;
			this.exit = exit;
		}

		public override void Enter(Touch[] touches) {
			base.Enter(touches);
			
			// Shifting right by one halves the screen size, so positions are relative to the
			// centre: on 1600x1000, (900,500) becomes (100,0).
			reference = touches[0].position - new Vector2(Screen.width >> 1, Screen.height >> 1);
		}

		public override void Process(Touch[] touches) {
			base.Process(touches);
			
			Vector2 position = touches[0].position - new Vector2(Screen.width>>1, Screen.height>>1);
			angle = Vector2.Angle(position, reference);

			// Vector2.Angle is unsigned, from 0 to 180, so the sign of the cross product's z gives
			// the direction.
			if (Vector3.Cross(position, reference).z < 0)
				angle *= -1;

			rotation?.Invoke(angle);
		}

		public override void Exit() {
			base.Exit();
			exit?.Invoke(angle);
		}
	}
}
