/*
 * these tests drive the running game through the host: they send text commands with Play, read
 * scene state by path through Find, TextOf and Shown, and poll with WaitFor while engine frames
 * advance; xUnit builds a new instance for each test, so each one starts its own host through the
 * HostTest constructor, while the score service behind ServiceAddress is one static instance
 * shared by all of them
 */
using System;
using System.Linq;
using Assets;
using Assets.Scripts;
using CaldeLia.Effects.Decals;
using CaldeLia.ShiftAltG.Data.Service;
using CaveGameHost;
using UnityEngine;
using Xunit;

namespace CaveGame.Tests {

    public class GameStartTests : HostTest {

        [Fact]
        public void TitleBuildsDemoCaveWhoseOpenCellsTheCameraWandersWithTitleTrack() {
            Cave cave = Find<Cave>("/game/cave");
            Transform camera = CaveHost.Locate("/game/camera").transform;

            Assert.Equal(FocusMode.Demo, Find<CaveCamera>("/game/camera").Mode);
            Assert.Equal("title", IntroloopPlayer.Instance.Current.name);
            // the demo cave at the title already holds at least one coin
            Assert.Contains(cave.Map.Cells(), c => cave.Map[c.X, c.Y].MapEntity is CoinObject);
            Assert.NotNull(CaveHost.Locate("/game/cave/meshes/walls").GetComponent<MeshFilter>().mesh);
            // the camera stays still for the frame in which it picks its next target; its first one
            // is the cave's origin, every later one an open cell it has come within reach of
            int picked = 0;
            // a NaN x can never match a real camera position, so the first polled frame is never
            // taken for a pause
            Vector3 last = new Vector3(float.NaN, 0f, 0f);
            // the wall-time limit is raised to 30 seconds, since three targets must be picked
            WaitFor(() => {
                Vector3 p = camera.position;
                // && keeps picked from changing on moving frames; the first pause moves picked
                // from 0 to 1 unchecked, the second and third are checked, and the third leaves
                // picked at 3, which ends the wait
                if (p.Equals(last) && picked++ > 0)
                    Assert.False(cave.Map[(int)Math.Round(p.x), (int)Math.Round(p.y)].IsWall);
                last = p;
                return picked == 3;
            }, 30000);
        }

        [Fact]
        public void NameIsShownStoredAndSkipsPlayerSelectionAfterRestart() {
            // a set name hides player selection and shows the main menu
            Play("send /game SetName Ann");
            Assert.Equal("Ann", TextOf("/game/Canvas/MainMenu/Playername/Text"));
            Assert.True(Shown("/game/Canvas/MainMenu"));
            Assert.False(Shown("/game/Canvas/PlayerSelection"));

            // the stored name must survive a restart, so the menu comes back without player
            // selection
            Play("send /game Restart");
            Assert.Equal("Ann", TextOf("/game/Canvas/MainMenu/Playername/Text"));
            Assert.True(Shown("/game/Canvas/MainMenu"));
            Assert.False(Shown("/game/Canvas/PlayerSelection"));

            // player selection is still reachable by sending its transition directly
            Play("send /game MainMenuToPlayerSelectionTransition");
            Assert.True(Shown("/game/Canvas/PlayerSelection"));
        }

        [Fact]
        public void WithoutStoredNamePlayerSelectionStaysAfterRestart() {
            // no name is set in this host, so a restart lands on player selection
            Play("send /game Restart");
            Assert.True(Shown("/game/Canvas/PlayerSelection"));
            Assert.False(Shown("/game/Canvas/MainMenu"));
        }

        [Fact]
        public void CreditsOpenAndCloseAndQuitEndsTheRun() {
            // the name comes first so that the main menu is the screen credits replace and then
            // restore
            Play("send /game SetName Ann", "send /game OpenCredits");
            Assert.True(Shown("/game/Canvas/Credits"));
            Assert.False(Shown("/game/Canvas/MainMenu"));
            Play("send /game CloseCredits");
            Assert.False(Shown("/game/Canvas/Credits"));
            Assert.True(Shown("/game/Canvas/MainMenu"));
            Play("send /game QuitGame");
            Assert.True(Engine.HasQuit);
        }

        [Fact]
        public void HighscoresFillFromTheScoreService() {
            // the score is sent straight to the shared service; only its name and the coin count
            // of 100000 are checked below
            new ShiftAltGServiceClient(ServiceAddress).SubmitScore(1, DateTime.Now, "Highest", 9, 100000, 0, 3);
            Play("send /game SetName Ann");
            // the list is filled over frames, so the test polls until the first entry shows the
            // submitted name
            WaitFor(() => TextOf("/game/Canvas/MainMenu/Highscores/Entry0/Name") == "Highest");
            Assert.Equal("100000", TextOf("/game/Canvas/MainMenu/Highscores/Entry0/Coins"));

            // hidden and shown again while the fetch pauses, the list keeps refreshing
            Play("active /game/Canvas/MainMenu/Highscores false", "active /game/Canvas/MainMenu/Highscores true");
            // a higher score sent after the panel is shown again must take Entry0, which proves
            // fetching goes on after the pause
            new ShiftAltGServiceClient(ServiceAddress).SubmitScore(1, DateTime.Now, "Higher", 9, 200000, 0, 3);
            WaitFor(() => TextOf("/game/Canvas/MainMenu/Highscores/Entry0/Name") == "Higher");
        }

        [Fact]
        public void StartGameBuildsLevelWithHudMusicHelpAndMessages() {
            Play("send /game SetName Ann", "send /game StartGame");
            Cave cave = Find<Cave>("/game/cave");
            var entities = cave.Map.Cells().Select(c => cave.Map[c.X, c.Y].MapEntity).Where(e => e != null).ToArray();

            Assert.Equal(16, cave.Map.Width);
            Assert.Single(entities.OfType<HeroObject>());
            Assert.Single(entities.OfType<ExitObject>());
            // two coins are placed, while the HUD and the action text below ask for one
            Assert.Equal(2, entities.OfType<CoinObject>().Count());
            Assert.Single(entities.OfType<FoodObject>());
            Assert.Single(Find<Cave>("/game/cave").gameObject.GetComponentsInChildren<HeroBehavior>());
            Assert.Equal(FocusMode.Follow, Find<CaveCamera>("/game/camera").Mode);
            Assert.Equal("game", IntroloopPlayer.Instance.Current.name);
            Assert.Equal(HelpMode.System, Find<Help>("/game/Canvas/help").Mode);
            Assert.True(Shown("/game/Canvas/help/system"));
            Assert.True(Shown("/game/Canvas/HUD"));
            Assert.Equal("1 to go", TextOf("/game/Canvas/HUD/Coins/Left"));
            // both bars start 200 units wide
            Assert.Equal(200, CaveHost.Locate("/game/Canvas/HUD/Energy/Foreground").GetComponent<RectTransform>().sizeDelta.x);
            Assert.Equal(200, CaveHost.Locate("/game/Canvas/HUD/Health/Foreground").GetComponent<RectTransform>().sizeDelta.x);

            // the action text shows its queued messages one after another
            var shown = new System.Collections.Generic.List<string>();
            WaitFor(() => {
                string text = TextOf("/game/Canvas/ActionText");
                // a text is recorded only when it is not empty and differs from the last recorded
                // one, so a message shown over many frames counts once
                if (text != "" && (shown.Count == 0 || shown[^1] != text))
                    shown.Add(text);
                return shown.Contains("Collect 1 coins to leave");
            });
            // Level 1 must appear before the coin message
            Assert.True(shown.IndexOf("Level 1") < shown.IndexOf("Collect 1 coins to leave"));
        }

        [Fact]
        public void HelpWalksItsTopicChains() {
            Help help = Find<Help>("/game/Canvas/help");
            // sets the start mode, then sends NextTopic until the mode becomes None, recording
            // each mode along the way, the start and the final None included
            HelpMode[] Walk(HelpMode start) {
                help.Mode = start;
                var modes = new System.Collections.Generic.List<HelpMode> { start };
                while (help.Mode != HelpMode.None) {
                    Play("send /game/Canvas/help NextTopic");
                    modes.Add(help.Mode);
                }
                return modes.ToArray();
            }

            Assert.Equal(new[] { HelpMode.System, HelpMode.Touch_Rotation, HelpMode.Touch_Look, HelpMode.Touch_Center, HelpMode.Coins, HelpMode.Food, HelpMode.None }, Walk(HelpMode.System));
            Assert.Equal(new[] { HelpMode.Controls, HelpMode.Coins, HelpMode.Food, HelpMode.None }, Walk(HelpMode.Controls));
            Assert.Equal(new[] { HelpMode.Exit, HelpMode.None }, Walk(HelpMode.Exit));
            // once every chain has ended at None, no child of the help object is active
            Assert.DoesNotContain(CaveHost.Locate("/game/Canvas/help").transform.Cast<Transform>(), t => t.gameObject.activeSelf);
        }

        [Fact]
        public void BloodDecalsUseSixteenStainsOverTheCaveMeshes() {
            DecalCreator blood = Find<DecalLogic>("/game/decals").Blood;
            // sixteen materials named splatter_0 to splatter_15, in that order
            Assert.Equal(Enumerable.Range(0, 16).Select(i => "splatter_" + i), blood.Materials.Select(m => m.name));
            // for a default decal the filter keeps only the renderers named walls and dirt
            Assert.Equal(new[] { "walls", "dirt" }, blood.Filter(new Decal()).Select(r => r.gameObject.name));
        }

        [Fact]
        public void ArtefactDiscTurnsToItsRotation() {
            Play("send /artefact set_Rotation 90");
            Quaternion disc = CaveHost.Locate("/artefact/Disc").transform.localRotation;
            // a 90 degree turn about z gives z = sin 45° and w = cos 45°, both the square root of
            // 0.5, compared to 4 decimals
            Assert.Equal(Math.Sqrt(0.5), disc.z, 4);
            Assert.Equal(Math.Sqrt(0.5), disc.w, 4);
        }
    }
}
