/*
 * Plays the cave game through the host's scripted commands: messages, touches, scroll and key
 * input, hits and contacts. It checks the camera mode, help page, HUD, gravity, energy, health,
 * coins, level and submitted scores, with helpers that find scene objects by path. Names that
 * reach the score service get a random suffix so a test can find its own entry among those of
 * other runs.
 */
using System;
using System.Linq;
using Assets;
using Assets.Scripts;
using CaldeLia.ShiftAltG.Data;
using CaldeLia.ShiftAltG.Data.Service;
using CaveGameHost;
using UnityEngine;
using UnityEngine.UI.Extensions;
using Xunit;

namespace CaveGame.Tests {

    /// <summary>
    /// playing a level through the host's commands; the screen is 800 x 600, game time runs
    /// 1.5 times wall time
    /// </summary>
    public class GamePlayTests : HostTest {
        /// <summary>
        /// Action shows phase messages, Left the coins still needed, and Visuals the rotation
        /// display that is up while turning.
        /// </summary>
        const string Action = "/game/Canvas/ActionText", Left = "/game/Canvas/HUD/Coins/Left", Visuals = "/game/Canvas/HUD/Input";

        static CaveCamera Cam => Find<CaveCamera>("/game/camera");
        static Help Help => Find<Help>("/game/Canvas/help");
        static GameObject Hero => CaveHost.Hero();
        static Transform Head => Hero.transform.Find(CaveScene.HeadPath);
        static int CaveWidth => Find<Cave>("/game/cave").Map.Width;
        static float Bar(string name) => Find<RectTransform>("/game/Canvas/HUD/" + name + "/Foreground").sizeDelta.x;
        /// <summary>
        /// "N" gives the GUID as 32 hex digits without hyphens, of which the first 8 are kept.
        /// </summary>
        static string Unique(string name) => name + Guid.NewGuid().ToString("N").Substring(0, 8);
        /// <summary>
        /// A response without scores turns into an empty array, so the checks below can search it
        /// without a null test.
        /// </summary>
        static Score[] Scores() => new ShiftAltGServiceClient(ServiceAddress).GetHighscores(1).Scores ?? new Score[0];

        void Begin(string name = null) {
            if (name != null)
                Play("send /game SetName " + name);
            Play("send /game StartGame", "wait 0.2");  // hits count from 0.2 s of game time on
        }

        void TurnPhase() => WaitFor(() => Cam.Mode == FocusMode.Strategic);

        /// <summary>
        /// one finger from right of the screen centre to the point, then lifted
        /// </summary>
        void Drag(string to) => Play("touch 600,300", "touch " + to, "touch", "wait 0.1");

        /// <summary>
        /// every body part touches the first object with the tag in the same frame, as triggers do
        /// </summary>
        void TouchAll(string tag) {
            Collider other = CaveHost.Locate("/game/cave").GetComponentsInChildren<Collider>().First(c => c.tag == tag);
            foreach (BodyPart part in Hero.GetComponentsInChildren<BodyPart>())
                part.gameObject.SendMessage("OnTriggerEnter", other);
            Play("wait 0");
        }

        static void Near(float expected, float actual) => Assert.InRange(actual, expected - 0.01f, expected + 0.01f);

        static void Near(Vector3 expected, Vector3 actual) => Assert.True((expected - actual).magnitude < 0.01f, $"{expected} expected, {actual} found");

        [Fact]
        public void RestOfMostPartsForTwoSecondsStartsTurnPhase() {
            Play("send /game StartGame");
            Rigidbody[] parts = Hero.GetComponentsInChildren<Rigidbody>();
            foreach (Rigidbody part in parts.Take(3))
                part.velocity = Vector3.right;  // as physics moves 3 of the 5 parts
            Play("wait 2");
            // With 3 of 5 parts moving the hero counts as in motion, so the camera follows and the
            // system help stays.
            Assert.Equal(FocusMode.Follow, Cam.Mode);
            Assert.Equal(HelpMode.System, Help.Mode);
            Head.position += Vector3.right;
            Play("wait 0.1");
            // The follow camera sits 8 units behind the head along -z.
            Near(Head.position - new Vector3(0, 0, 8), Cam.transform.position);
            parts[0].velocity = Vector3.zero;  // 3 of 5 lie still
            Play("wait 1.2");  // 1.8 s of game time
            Assert.Equal(FocusMode.Follow, Cam.Mode);
            // Rest began when the third part stopped; 1.2 s plus 0.2 s of wall time are 2.1 s of
            // game time, past the 2 s needed.
            Play("wait 0.2");
            Assert.Equal(FocusMode.Strategic, Cam.Mode);
            Assert.Equal(HelpMode.Touch_Rotation, Help.Mode);
            Assert.True(Shown("/game/Canvas/help/touch_rotation") && !Shown("/game/Canvas/help/system"));
            WaitFor(() => TextOf(Action) == "Turn Phase");
        }

        [Fact]
        public void RotationTurnsGravityForOneEnergy() {
            Begin();
            TurnPhase();
            Play("touch 600,300", "touch 400,500");  // a quarter turn clockwise about the centre
            Assert.True(Shown(Visuals));
            Assert.Equal(25, Find<UICircle>(Visuals + "/RotationCircle").fillPercent);
            // While dragging only the temporary rotation turns, so the view's down points to -x.
            Near(-Vector3.right, Cam.TemporaryRotation * Vector3.down);
            Play("touch", "wait 0.1");
            // On release the turn is applied: game and physics gravity and the camera target all
            // point to -x, and the temporary rotation no longer turns down.
            Near(-Vector3.right, Game.Gravity);
            Near(-Vector3.right, Physics.gravity);
            Near(-Vector3.right, Cam.TargetRotation * Vector3.down);
            Near(Vector3.down, Cam.TemporaryRotation * Vector3.down);
            Assert.Equal(9, Game.Energy);
            // The bar is 20 units wide per point of energy, 9 points giving 180.
            Near(180f, Bar("Energy"));
            Assert.Equal(1, Game.Moves);
            // The turn ends the phase: the camera follows again and the look help shows.
            Assert.Equal(FocusMode.Follow, Cam.Mode);
            Assert.Equal(HelpMode.Touch_Look, Help.Mode);
            Assert.False(Shown(Visuals));
            WaitFor(() => TextOf(Action) == "Turn Phase");
            WaitFor(() => TextOf(Action) == "Exploration Phase");
        }

        [Fact]
        public void SmallOrEarlyTurnsChangeNothing() {
            Begin();
            Drag("400,500");  // exploration phase: gestures are not read
            TurnPhase();
            Play("touch 600,300", "touch 600,350");  // 14 degrees
            Assert.True(Shown(Visuals));
            Play("touch", "wait 0.1");
            // A turn this small is dropped on release, costs nothing and leaves the turn phase
            // open.
            Assert.False(Shown(Visuals));
            Near(Vector3.down, Game.Gravity);
            Near(Vector3.down, Physics.gravity);
            Near(Vector3.down, Cam.TemporaryRotation * Vector3.down);
            Assert.Equal(10, Game.Energy);
            Assert.Equal(0, Game.Moves);
            Assert.Equal(FocusMode.Strategic, Cam.Mode);
            Assert.Equal(HelpMode.Touch_Rotation, Help.Mode);
        }

        [Fact]
        public void TwoFingersPanAndTapCentres() {
            Begin();
            TurnPhase();
            Vector3 hero = Head.position;
            hero.z = 0;
            Near(hero, Cam.TargetLocation);
            Play("touch 300,300 500,300", "touch 300,400 500,400", "touch", "wait 1");  // 100 pixels: one unit
            Near(hero + Vector3.down, Cam.TargetLocation);
            Near(hero + Vector3.down, new Vector3(Cam.transform.position.x, Cam.transform.position.y, 0));
            // A one-finger tap recentres on the hero without spending energy.
            Play("touch 450,320", "touch", "wait 0.1");
            Near(hero, Cam.TargetLocation);
            Assert.Equal(10, Game.Energy);
            Assert.Equal(FocusMode.Strategic, Cam.Mode);
        }

        [Fact]
        public void WheelPageKeysZoomAndCommaPeriodMinusSetSpeed() {
            Begin();
            Play("scroll 3");
            Near(7f, Cam.Zoom);
            Play("key PageDown 0.5");  // 15 frames of 0.05 s game time, 3.2 a second
            // 15 frames of 0.05 s are 0.75 s of game time, which at 3.2 a second adds 2.4 zoom, so
            // 7 becomes 9.4.
            Near(9.4f, Cam.Zoom);
            Play("key PageUp 0.5");
            Near(7f, Cam.Zoom);
            Play("key Period 0.5");
            float faster = Game.TimeScale;
            Assert.True(faster > 1.9f, faster.ToString());
            Near(faster, Time.timeScale);
            Play("key Comma 0.5");
            Assert.True(Game.TimeScale < faster - 0.4f, Game.TimeScale.ToString());
            // Minus resets the speed to 1 for both the game and Unity's Time.timeScale.
            Play("key Minus");
            Near(1f, Game.TimeScale);
            Near(1f, Time.timeScale);
        }

        [Fact]
        public void ZoomAndSpeedStayInRangeAndDemoIgnoresThem() {
            // Before StartGame the demo runs, and the same input leaves zoom at 8 and speed at
            // 1.5.
            Play("scroll 3", "key PageUp 1", "key Period 1", "key Minus");
            Near(8f, Cam.Zoom);
            Near(1.5f, Game.TimeScale);
            Begin();
            // Zoom is held between 5 and 10 and speed between 0.2 and 3, however long the input
            // lasts.
            Play("scroll 30");
            Near(5f, Cam.Zoom);
            Play("scroll -30");
            Near(10f, Cam.Zoom);
            Play("key PageDown 1");
            Near(10f, Cam.Zoom);
            Play("key Period 3");
            Near(3f, Game.TimeScale);
            Play("key Comma 6");
            Near(0.2f, Game.TimeScale);
        }

        [Fact]
        public void CoinsOpenTheExitFoodRestoresAndExitBuildsNextLevel() {
            Begin();
            Assert.Equal(1, Game.NeededCoins);
            Assert.Equal("1 to go", TextOf(Left));
            TurnPhase();
            Drag("400,500");
            Play("hit 15");
            // Before the food the drag has cost one energy and the hit nine health; afterwards
            // energy is 10 and health 16, and the food object is gone.
            Play("contact food");
            Assert.Equal(10, Game.Energy);
            Assert.Equal(16, Game.Health);
            Assert.Empty(CaveHost.Locate("/game/cave").GetComponentsInChildren<FoodBehavior>());
            Play("contact coin");
            Assert.Equal(1, Game.Gold);
            Assert.Equal("1", TextOf("/game/Canvas/HUD/Coins/CoinCount"));
            Assert.Equal(0, Game.NeededCoins);
            Assert.False(Shown(Left));
            ExitBehavior exit = CaveHost.Locate("/game/cave").GetComponentsInChildren<ExitBehavior>().Single();
            // With enough coins the exit is active and shows its active child instead of the
            // inactive one.
            Assert.True(exit.IsActive && exit.transform.Find("active").gameObject.activeSelf && !exit.transform.Find("inactive").gameObject.activeSelf);
            WaitFor(() => TextOf(Action) == "Find the Exit");
            Assert.Equal(16, CaveWidth);
            // Going through the open exit builds level 2: the cave grows from 16 to 18 wide and
            // needs 3 coins.
            Play("contact exit");
            Assert.Equal(18, CaveWidth);
            Assert.Equal(3, Game.NeededCoins);
            Assert.Equal("3 to go", TextOf(Left));
            Play("contact coin");
            Assert.Equal(2, Game.Gold);
            // Left counts coins still needed on this level, not total gold: one coin here gives 2
            // to go while gold is 2.
            Assert.Equal("2 to go", TextOf(Left));
            WaitFor(() => TextOf(Action) == "Level 2");
        }

        [Fact]
        public void PickupsCountOnceAndClosedExitShowsHelp() {
            Begin();
            Play("contact exit");
            // A closed exit only shows its help page; the level stays.
            Assert.Equal(HelpMode.Exit, Help.Mode);
            Assert.True(Shown("/game/Canvas/help/exit"));
            Assert.Equal(16, CaveWidth);
            // All parts touching one coin in the same frame add one gold, not five.
            TouchAll("coin");
            Assert.Equal(1, Game.Gold);
            Assert.Equal(0, Game.NeededCoins);
            Play("contact coin");  // a coin more than needed
            Assert.Equal(2, Game.Gold);
            Assert.Equal(0, Game.NeededCoins);
        }

        [Fact]
        public void HardHitsHurtAndDeathSubmitsScore() {
            string name = Unique("Hit");
            Begin(name);
            Play("hit 15");  // 15² / 15 - 5.5 armour: 9 health
            Assert.Equal(11, Game.Health);
            Near(110f, Bar("Health"));
            Near(Head.position, GameObject.Find("bloodfountain(Clone)").transform.position);
            // Waiting 0.2 s keeps the next hit from being ignored as a repeat; 20² / 15 - 5.5 is
            // about 21, more than the 11 health left.
            Play("wait 0.2", "hit 20");
            Assert.Equal(0, Game.Health);
            Assert.True(Game.IsGameOver);
            Assert.True(Shown("/game/Canvas/GameOver"));
            Assert.StartsWith("You died", TextOf("/game/Canvas/GameOver/Text"));
            // The score is sent on death; the test waits until the service lists it under level 1.
            WaitFor(() => Scores().Any(s => s.Name == name && s.Level == 1));
            string top = Scores()[0].Name;
            Play("click");
            // Clicking leads to the main menu, whose first highscore entry should show the top
            // name read just before.
            WaitFor(() => TextOf("/game/Canvas/MainMenu/Highscores/Entry0/Name") == top);
        }

        [Fact]
        public void SoftAndRepeatedHitsCostNothing() {
            Begin();
            Play("hit 9.5");  // 90.25 / 15 - 5.5 armour = 0.52: under 1, no harm
            Assert.Equal(20, Game.Health);
            Assert.Null(GameObject.Find("bloodfountain(Clone)"));
            Play("wait 0.2", "hit 10");  // 1.17 over the armour: 1
            Assert.Equal(19, Game.Health);
            Play("hit 15");  // 0.05 s after the last hit
            Assert.Equal(19, Game.Health);
            // After 0.2 s the same hit costs 9 again, 19 becoming 10.
            Play("wait 0.2", "hit 15");
            Assert.Equal(10, Game.Health);
        }

        [Fact]
        public void RestWithoutEnergyTiresWithoutScore() {
            string name = Unique("Tired");
            Begin(name);
            for (int i = 0; i < 10; ++i) {
                TurnPhase();
                Drag("400,500");
            }
            Assert.Equal(0, Game.Energy);
            Assert.False(Game.IsGameOver);
            // Game over comes only after a rest without energy, not at the moment energy runs out,
            // and health stays full.
            WaitFor(() => Game.IsGameOver);
            Assert.Equal(FocusMode.Follow, Cam.Mode);
            Assert.Equal(20, Game.Health);
            Assert.True(Shown("/game/Canvas/GameOver"));
            Assert.StartsWith("You're tired", TextOf("/game/Canvas/GameOver/Text"));
            // The pause gives any submission time to reach the service before the check that none
            // was made.
            System.Threading.Thread.Sleep(500);
            Assert.DoesNotContain(Scores(), s => s.Name == name);
        }

        [Fact]
        public void ClickAfterGameOverRestartsKeepingName() {
            Begin("Bo");
            GameLogic first = Game;
            Play("click");
            Assert.Same(first, Game);
            // 20² / 15 - 5.5 is about 21, above the full 20 health, so one hit ends the game.
            Play("hit 20");
            Assert.True(first.IsGameOver);
            // After game over the click builds a new game at the main menu, keeps the name and
            // returns the camera to demo mode.
            Play("click", "wait 0.1");
            Assert.NotSame(first, Game);
            Assert.False(Game.IsGameOver);
            Assert.False(Shown("/game/Canvas/GameOver") || Shown("/game/Canvas/HUD") || Shown("/game/Canvas/PlayerSelection"));
            Assert.True(Shown("/game/Canvas/MainMenu"));
            Assert.Equal("Bo", TextOf("/game/Canvas/MainMenu/Playername/Text"));
            Assert.Equal(FocusMode.Demo, Cam.Mode);
        }
    }
}
