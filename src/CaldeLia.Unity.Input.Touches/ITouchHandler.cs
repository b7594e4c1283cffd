/*
 * Lifecycle: Enter once, Process each frame while active, then Exit on a normal end.
 */
using UnityEngine;

namespace CaldeLia.Unity.Input.Touches {
	public interface ITouchHandler {
		void Enter(Touch[] touches);
		void Process(Touch[] touches);
		void Exit();
	}
}
