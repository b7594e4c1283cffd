using System;
using CaldeLia.Unity.Input.Touches.Gestures;
using UnityEngine;
using static CaldeLia.Unity.Input.Touches.Example.GestureInput;

namespace CaldeLia.Unity.Input.Touches.Example {

    /// <summary>
    /// plays touches on the unity stand-in through a touch manager and prints the gestures it saw
    /// </summary>
    public static class Program {

        public static void Main() {
            // The manager belongs to the GestureInput component, whose Update passes it the
            // touches on every frame that Frame runs.
            TouchManager manager = new GameObject("input", typeof(GestureInput)).GetComponent<GestureInput>().Manager;
            manager.Add(Gesture.OneFingerRotation(angle => Console.WriteLine("  rotation " + angle.ToString("F1") + " degrees"),
                                                  () => Console.WriteLine("  rotation started"),
                                                  angle => Console.WriteLine("  rotation ended at " + angle.ToString("F1") + " degrees")));
            manager.Add(Gesture.TwoFingerScroll(move => Console.WriteLine("  scroll by " + move), () => Console.WriteLine("  scroll started"), () => Console.WriteLine("  scroll ended")));
            manager.Add(Gesture.OneFingerTap(() => Console.WriteLine("  tap")));

            Console.WriteLine("screen " + Screen.width + " x " + Screen.height + ", one finger drags a quarter turn around the centre");
            for(int step = 0; step <= 6; ++step) {
                // a goes from 0 to π/2 in 15 degree steps on a circle of radius 150 about (400,
                // 300); y subtracts the sine, so the finger moves from (550, 300) to (400, 150).
                double a = step * System.Math.PI / 12;
                Frame(new Vector2(400 + 150 * (float)System.Math.Cos(a), 300 - 150 * (float)System.Math.Sin(a)));
            }
            Frame();

            Console.WriteLine("two fingers move up by 4 pixels a frame");
            for(int step = 0; step <= 4; ++step)
                Frame(new Vector2(300, 200 + 4 * step), new Vector2(500, 200 + 4 * step));
            Frame();

            Console.WriteLine("one finger taps, moving 2 pixels");
            Frame(new Vector2(100, 100));
            Frame(new Vector2(102, 100));
            Frame();

            Console.WriteLine("one finger goes down and moves 20 pixels (no tap)");
            Frame(new Vector2(100, 100));
            Frame(new Vector2(120, 100));
            Frame();
        }
    }
}
