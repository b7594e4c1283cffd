// plays the part of the Unity editor's scene and prefabs for the game: builds the scene "cave" with
// every object the scripts look up, and registers the prefabs and blank assets they load.
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using UnityStandardAssets.ImageEffects;

namespace CaveGameHost {

    /// <summary>
    /// the scene "cave" and the resources of the game
    /// </summary>
    public static class CaveScene {

        /// <summary>
        /// Names the bone chain Hero builds from the root down to the head; the host uses the same
        /// path to find the head for contacts and hits.
        /// </summary>
        public const string HeadPath = "spine_01/spine_02/spine_03/neck_01/head";

        /// <summary>
        /// registers prefabs, blank assets and the scene builder with the stand-in
        /// </summary>
        public static void Register() {
            Engine.AddResource("hero", Hero());
            Engine.AddResource("coin", Pickup("coin", typeof(CoinBehavior)));
            GameObject food = Pickup("food", typeof(FoodBehavior));
            food.GetComponent<FoodBehavior>().Health = 5;
            food.GetComponent<FoodBehavior>().Energy = 3;
            Engine.AddResource("food", food);
            GameObject exit = Pickup("exit", typeof(ExitBehavior));
            // The exit has two children, active and inactive; active is switched off after the
            // exit is handed to AddResource, on that same object.
            GameObject active = Add(exit, "active");
            Add(exit, "inactive");
            Engine.AddResource("exit", exit);
            active.SetActive(false);
            Engine.AddResource("effects/bloodfountain", new GameObject("bloodfountain"));
            // Sixteen materials, splatter_0 to splatter_15.
            for (int i = 0; i < 16; ++i)
                Engine.AddResource("effects/blood/splatter_" + i, new Material { name = "splatter_" + i });
            Engine.AddResource("effects/blood/splatter_sheet", new Sprite { name = "splatter_sheet" });
            GameObject music = new GameObject("IntroloopPlayer", typeof(IntroloopSettings));
            music.GetComponent<IntroloopSettings>().logInformation = true;
            Engine.AddResource(IntroloopSettings.defaultTemplatePath, music);
            // Register must run before the scene "cave" is loaded, as CaveHost.Start does, because
            // this is where the builder for that name is registered.
            Engine.AddScene("cave", Build);
        }

        /// <summary>
        /// builds the scene as Unity loads it
        /// </summary>
        public static void Build() {
            // game is the root the host searches under, as in /game/cave; the artefact at the end
            // is a second root beside it.
            GameObject game = new GameObject("game", typeof(GameLogic));
            Add(game, "camera", typeof(CaveCamera), typeof(BloomOptimized), typeof(Tonemapping));
            Cave cave = Add(game, "cave", typeof(Cave)).GetComponent<Cave>();
            cave.wallmaterial = new Material { name = "wall" };
            cave.dirtmaterial = new Material { name = "dirt" };
            BGM bgm = Add(game, "bgm", typeof(BGM)).GetComponent<BGM>();
            bgm.Title = new IntroloopAudio { name = "title" };
            bgm.Game = new IntroloopAudio { name = "game" };
            Add(game, "input", typeof(CaveInput));
            Add(game, "decals", typeof(DecalLogic));

            GameObject canvas = Add(game, "Canvas", typeof(RectTransform));
            Add(canvas, "ActionText", typeof(Text), typeof(ModeText));
            GameObject help = Add(canvas, "help", typeof(Help));
            // Each of the nine help topics is a plain object that starts hidden.
            foreach (string topic in new[] { "system", "controls", "exit", "collect", "eat", "zoom", "touch_rotation", "touch_look", "touch_center" })
                Add(help, topic).SetActive(false);
            GameObject gameover = Add(canvas, "GameOver", typeof(GameOver));
            Add(gameover, "Text", typeof(Text));
            gameover.SetActive(false);

            GameObject hud = Add(canvas, "HUD", typeof(RectTransform));
            GameObject coins = Add(hud, "Coins", typeof(RectTransform));
            Add(coins, "CoinCount", typeof(Text));
            Add(coins, "Left", typeof(Text));
            foreach (string bar in new[] { "Energy", "Health" })
                Add(Add(hud, bar, typeof(HealthBar)), "Foreground", typeof(RectTransform)).GetComponent<RectTransform>().sizeDelta = new Vector2(200, 20);
            GameObject input = Add(hud, "Input", typeof(RectTransform), typeof(InputVisuals));
            Add(input, "RotationLine", typeof(UILineRenderer));
            Add(input, "RotationCircle", typeof(RectTransform), typeof(UICircle));
            // The input visuals and then the whole HUD start hidden, after their children are
            // added.
            input.SetActive(false);
            hud.SetActive(false);

            GameObject mainmenu = Add(canvas, "MainMenu", typeof(RectTransform));
            Add(Add(mainmenu, "Playername", typeof(RectTransform)), "Text", typeof(Text));
            GameObject highscores = Add(mainmenu, "Highscores", typeof(RectTransform), typeof(HighscoreBehavior));
            // Ten entries, Entry0 to Entry9, each with a Name and a Coins text.
            for (int i = 0; i < 10; ++i) {
                GameObject entry = Add(highscores, "Entry" + i, typeof(RectTransform), typeof(HighscoreEntry));
                Add(entry, "Name", typeof(Text));
                Add(entry, "Coins", typeof(Text));
            }
            mainmenu.SetActive(false);
            // Title and Credits start hidden, while PlayerSelection stays active.
            Add(canvas, "Title", typeof(RectTransform)).SetActive(false);
            Add(canvas, "Credits", typeof(RectTransform)).SetActive(false);
            Add(canvas, "PlayerSelection", typeof(RectTransform));

            GameObject artefact = new GameObject("artefact", typeof(ArtefactBehavior));
            Add(artefact, "Disc");
        }

        /// <summary>
        /// Chains five bones from spine_01 to head, each the child of the one before and 0.2 above
        /// it locally, so the head lies 5 × 0.2 = 1.0 above the hero's origin in the hero's own
        /// space.
        /// </summary>
        static GameObject Hero() {
            GameObject hero = new GameObject("hero", typeof(HeroBehavior));
            GameObject bone = hero;
            foreach (string name in HeadPath.Split('/')) {
                // Every bone gets a BodyPart, a Rigidbody and a Collider; the host's Hit sets the
                // velocity of all these rigidbodies and reads the head's mass.
                bone = Add(bone, name, typeof(BodyPart), typeof(Rigidbody), typeof(Collider));
                bone.transform.localPosition = new Vector3(0f, 0.2f, 0f);
            }
            return hero;
        }

        /// <summary>
        /// The name and tag are both the given tag; the host's Contact finds colliders by tag,
        /// which is why each pickup also gets a Collider.
        /// </summary>
        static GameObject Pickup(string tag, Type behaviour) {
            GameObject pickup = new GameObject(tag, behaviour, typeof(Collider));
            pickup.tag = tag;
            return pickup;
        }

        /// <summary>
        /// Creates the child with its components and parents it under parent, returning the child
        /// so calls can nest as they do for the HUD bars.
        /// </summary>
        static GameObject Add(GameObject parent, string name, params Type[] components) {
            GameObject child = new GameObject(name, components);
            child.transform.parent = parent.transform;
            return child;
        }
    }
}
