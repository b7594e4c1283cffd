/*
 * Feeds touch frames into the TouchManager of a GestureInput component and records each gesture
 * callback as a string, so each test compares the order of events. Frame, imported from
 * GestureInput, takes the fingers down in that frame, and the tests use an empty call for the
 * frame in which all are lifted.
 */
using System.Collections.Generic;
using CaldeLia.Unity.Input.Touches.Gestures;
using UnityEngine;
using Xunit;
using CaldeLia.Unity.Input.Touches.Example;
using static CaldeLia.Unity.Input.Touches.Example.GestureInput;

namespace CaldeLia.Unity.Input.Touches.Tests {

    /// <summary>
    /// gestures through the touch manager on 800 x 600 screen, centre (400, 300)
    /// </summary>
    public class TouchManagerTests {
        readonly TouchManager manager;
        readonly List<string> events = new List<string>();

        public TouchManagerTests() {
            Engine.Reset();
            manager = new GameObject("input", typeof(GestureInput)).GetComponent<GestureInput>().Manager;
        }

        void AddRotation() {
            manager.Add(Gesture.OneFingerRotation(angle => events.Add("turn " + System.Math.Round(angle)), () => events.Add("enter"), angle => events.Add("exit " + System.Math.Round(angle))));
        }

        [Fact]
        public void OneFingerRotationReportsSignedAngleAroundCentreAndLastAngleOnExit() {
            AddRotation();
            // Relative to the centre the finger goes from (100, 0) to (0, 100), a quarter turn
            // reported as -90; the lift repeats it and exit carries the last angle.
            Frame(new Vector2(500, 300));
            Frame(new Vector2(400, 400));
            Frame();

            Assert.Equal(new[] { "enter", "turn 0", "turn -90", "turn -90", "exit -90" }, events);
        }

        [Fact]
        public void OneFingerRotationTheOtherWayIsPositive() {
            AddRotation();
            // From (100, 0) to (0, -100) the sign flips to +90.
            Frame(new Vector2(500, 300));
            Frame(new Vector2(400, 200));

            Assert.Equal("turn 90", events[^1]);
        }

        [Fact]
        public void OneFingerRotationStartsOnlyOnAFreshSingleTouch() {
            AddRotation();
            // The first frame has two fingers, so when one stays down the single touch is not
            // fresh and no rotation begins.
            Frame(new Vector2(500, 300), new Vector2(300, 300));
            Frame(new Vector2(500, 300));
            Frame(new Vector2(400, 400));

            Assert.Empty(events);
        }

        [Fact]
        public void TwoFingerScrollReportsMidpointMovesOverFivePixels() {
            manager.Add(Gesture.TwoFingerScroll(move => events.Add("scroll " + move)));
            // The midpoint moves from (150, 100) to (150, 110), 10 pixels, past the 5-pixel limit.
            Frame(new Vector2(100, 100), new Vector2(200, 100));
            Frame(new Vector2(100, 110), new Vector2(200, 110));

            Assert.Equal(new[] { "scroll (0.00, 10.00)" }, events);
        }

        [Fact]
        public void TwoFingerScrollGathersSmallMovesUntilTheyPassFivePixels() {
            manager.Add(Gesture.TwoFingerScroll(move => events.Add("scroll " + move)));
            Frame(new Vector2(100, 100), new Vector2(200, 100));
            Frame(new Vector2(103, 100), new Vector2(203, 100));
            Assert.Empty(events);
            // Gathered moves of 3 then 6 pass 5 and are reported as (6, 0); the later 3 starts
            // afresh and stays under.
            Frame(new Vector2(106, 100), new Vector2(206, 100));
            Frame(new Vector2(109, 100), new Vector2(209, 100));

            Assert.Equal(new[] { "scroll (6.00, 0.00)" }, events);
        }

        [Fact]
        public void OneFingerTapFiresOnDownAndUpInPlace() {
            manager.Add(Gesture.OneFingerTap(() => events.Add("tap")));
            Frame(new Vector2(200, 200));
            // A move of (3, 2), about 3.6 pixels, still counts as in place.
            Frame(new Vector2(203, 202));
            Frame();

            Assert.Equal(new[] { "tap" }, events);
        }

        [Fact]
        public void OneFingerTapFailsWhenMovedFurtherOrSecondFingerCameDown() {
            manager.Add(Gesture.OneFingerTap(() => events.Add("tap")));
            Frame(new Vector2(200, 200));
            // A 5-pixel move already spoils the tap.
            Frame(new Vector2(205, 200));
            Frame();
            Frame(new Vector2(200, 200));
            // A second finger spoils the tap even though it lifts before the first.
            Frame(new Vector2(200, 200), new Vector2(300, 300));
            Frame(new Vector2(200, 200));
            Frame();

            Assert.Empty(events);
        }
    }
}
