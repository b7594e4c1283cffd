/*
 * Central game state and menu flow. Start finds the HUD and menu objects, plays the title music
 * and shows a demo cave with the camera in Demo mode. StartGame builds the first level and
 * switches to Follow mode. Each Exit builds the next, larger cave, and LevelStart sets how many
 * coins are needed before the exit activates. The stat setters clamp values and refresh the HUD
 * bars. Health reaching zero triggers game over, which submits the score in the background when a
 * player name is set. Gravity is pushed to both the physics engine and the camera.
 */
using Assets;
using Assets.Scripts;
using CaldeLia.Core.ComponentModel;
using CaldeLia.Maps;
using CaldeLia.ShiftAltG.Data.Service;
using CaldeLia.Unity;
using CaldeLia.Core.Logs;
using System;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using CaldeLia.Math;

public class GameLogic : MonoBehaviour {

    BGM bgm;

    int energy = 10;
    int maxenergy = 10;
    int hp = 20;
    int maxhp = 20;
    bool isGameOver = false;
    GameOver gameover;
    Text txtcoins;
    Text txtleft;
    Text playername;
    HealthBar energybar;
    HealthBar healthbar;
    int gold;
    GameObject mainmenu;
    GameObject credits;
    GameObject playerselection;
    GameObject title;
    int level = 1;
    ModeText actiontext;
    Help help;
    CaveCamera camera;
    Cave cave;
    Vector3 gravity;
    int neededCoins = 0;
    ExitBehavior exit = null;
    /// <summary>
    /// The score service address comes from the CAVE_SCORE_SERVICE environment variable, with a
    /// fixed fallback when it is unset.
    /// </summary>
    readonly ShiftAltGServiceClient serviceclient = new ShiftAltGServiceClient(Environment.GetEnvironmentVariable("CAVE_SCORE_SERVICE") ?? "http://scores.example/");
    int version = 1;
    string name = string.Empty;

    public void Start() {
        Initialize();

        actiontext = transform.Find("Canvas/ActionText").GetComponent<ModeText>();
        help = transform.Find("Canvas/help").GetComponent<Help>();
        gameover = transform.Find("Canvas/GameOver").GetComponent<GameOver>();
        txtcoins = transform.Find("Canvas/HUD/Coins/CoinCount").GetComponent<Text>();
        txtleft = transform.Find("Canvas/HUD/Coins/Left").GetComponent<Text>();
        energybar = transform.Find("Canvas/HUD/Energy").GetComponent<HealthBar>();
        healthbar = transform.Find("Canvas/HUD/Health").GetComponent<HealthBar>();
        cave = transform.Find("cave").GetComponent<Cave>();
        camera = GameObject.Find("camera").GetComponent<CaveCamera>();
        mainmenu = transform.Find("Canvas/MainMenu").gameObject;
        title = transform.Find("Canvas/Title").gameObject;
        credits = transform.Find("Canvas/Credits").gameObject;
        playerselection = transform.Find("Canvas/PlayerSelection").gameObject;
        bgm = transform.Find("bgm").GetComponent<BGM>();
        bgm.PlayTitle();

        cave.CreateDemo();
        camera.Mode = FocusMode.Demo;
        camera.SetFocus(cave.gameObject);

        Gravity = Vector3.down;
        TimeScale = 1.5f;

        // OnEnable runs before Start and has already loaded the saved name, so a returning player
        // with the title hidden skips player selection.
        if(!string.IsNullOrEmpty(name) && !title.activeSelf)
            PlayerSelectionToMainMenuTransition();
    }

    public void OnEnable() {
        playername = transform.Find("Canvas/MainMenu/Playername/Text").GetComponent<Text>();
        // Loads the saved name into both the field and the menu label; the value is empty when no
        // name has been stored.
        playername.text = name = PlayerPrefs.GetString("playername", string.Empty);
    }

    void Initialize() {
        // Removing first keeps the handler registered once, also after a scene reload.
        Logger.Message -= UnityLogger.Log;
        Logger.Message += UnityLogger.Log;
        QualitySettings.antiAliasing = 0;
        QualitySettings.SetQualityLevel(0, true);
        Screen.sleepTimeout = -1;
        RenderSettings.ambientLight = new Color(0.5f, 0.5f, 0.5f);
    }
    
    public ShiftAltGServiceClient ServiceClient { get {
            return serviceclient;
        } }

    public int Version { get { return version; } }

    public void RegisterExit (ExitBehavior exit) {
        this.exit = exit;
    }

    public int Moves { get; set; }

    public int HealthRegenerated { get; set; }

    /// <summary>
    /// The global time scale is clamped to the range 0.2 to 3, so the comma and period keys cannot
    /// stop or overspeed the game.
    /// </summary>
    public float TimeScale { get { return Time.timeScale; } set {
            Time.timeScale = value.Clamp(0.2f, 3f);
        } }

    /// <summary>
    /// Setting gravity updates both the physics engine and the camera's target rotation, so the
    /// view turns with the world.
    /// </summary>
    public Vector3 Gravity { get { return gravity; } set {
            gravity = value;
            Physics.gravity = gravity;
            camera.SetGravity(gravity);
        } }

    public void QuitGame() {
        Application.Quit();
    }

    public void Exit() {
        exit = null;
        // Builds the cave for the current level and then increments it; after StartGame, for
        // example, the first exit builds Create(1), an 18x18 layout, and shows "Level 2".
        cave.Create(level++);
        Gravity = Vector3.down;
        camera.Mode = FocusMode.Follow;
        LevelStart();
    }

    public void LevelStart() {
        actiontext.SetMessage("Level " + level);
        // Needs level times 1.5 coins, truncated, but no more than the coins on the map; level 1
        // needs 1, level 2 needs 3 and level 3 needs 4.
        NeededCoins = Math.Min((int)(level*1.5f), cave.Map.Cells().Count(c => cave.Map[c.X, c.Y].MapEntity is CoinObject));
        actiontext.SetMessage("Collect " + NeededCoins + " coins to leave");
    }

    public bool IsGameOver { get { return isGameOver; } set {
            if (value == isGameOver)
                return;
            isGameOver = value;
            if(isGameOver) {
                gameover.ShowGameOver("You died horribly while exploring a cave naked in search for coins.");
                if(!string.IsNullOrEmpty(name)) {
                    // The score is sent on a background thread so the network call does not block
                    // the frame, and IsBackground stops it from keeping the process alive on quit.
                    new Thread(()=>serviceclient.SubmitScore(version, DateTime.Now, name, level, gold, HealthRegenerated, Moves)) { IsBackground = true }.Start();
                }
            }
        } }

    public void Tired() {
        // Sets the field directly, so the IsGameOver setter, and with it the score submission,
        // does not run here.
        isGameOver = true;
        gameover.ShowGameOver("You're tired and can't rotate the cave anymore. After all it takes a lot of stamina to turn the world around you.");
    }

    public int NeededCoins { get { return neededCoins; } set {
            // Negative values and values equal to the current one are ignored; because the count
            // starts at 0, assigning 0 again does not activate the exit.
            if (neededCoins == value || value < 0)
                return;
            neededCoins = value;
            if(neededCoins == 0) {
                if (exit != null)
                    exit.IsActive = true;
                txtleft.gameObject.SetActive(false);
                actiontext.SetMessage("Find the Exit");
            }
            else {
                if (!txtleft.gameObject.activeSelf)
                    txtleft.gameObject.SetActive(true);
                txtleft.text = neededCoins + " to go";
            }
        } }

    public int Gold { get { return gold; } set {
            if (gold == value)
                return;
            gold = value;
            txtcoins.text = value.ToString();
        } }

    public int Energy { get { return energy; } set {
            if (energy == value)
                return;
            // The equality check compares the unclamped value; for example, with maxenergy 10,
            // setting 11 clamps to 10 and the bar shows 1.0.
            energy = value.Clamp(0, maxenergy);
            energybar.SetValue((float)energy / maxenergy);
        } }

    public int Health { get { return hp; } set {
            if (hp == value)
                return;
            hp = value.Clamp(0, maxhp);
            healthbar.SetValue((float)hp / maxhp);
            // Goes through the IsGameOver property, so dying shows the game-over text and submits
            // the score.
            if (hp == 0)
                IsGameOver = true;
        } }

    public void StartGame () {
        mainmenu.SetActive(false);
        transform.Find("Canvas/HUD").gameObject.SetActive(true);
        cave.gameObject.SetActive(true);
        // level starts at 1, so the first cave is built with Create(0), giving 16x16, while
        // LevelStart reports "Level 1".
        cave.Create(level - 1);
        camera.Mode = FocusMode.Follow;
        Gravity = Vector3.down;
        bgm.PlayGame();
        LevelStart();
        help.Mode = HelpMode.System;
    }

    public void Restart() {
        SceneManager.LoadScene("cave");
    }

    public void OpenCredits () {
        mainmenu.SetActive(false);
        credits.SetActive(true);
    }

    public void CloseCredits () {
        credits.SetActive(false);
        mainmenu.SetActive(true);
    }

    public void SetName (string name) {
        this.name = name;
        PlayerPrefs.SetString("playername", name);
        playername.text = name;
        PlayerSelectionToMainMenuTransition();
    }

    public void PlayerSelectionToMainMenuTransition() {
        // Rereads the saved name, so the label and field match PlayerPrefs even when this is
        // called straight from Start.
        playername.text = name = PlayerPrefs.GetString("playername", string.Empty);
        playerselection.SetActive(false);
        mainmenu.SetActive(true);
    }

    public void MainMenuToPlayerSelectionTransition() {
        mainmenu.SetActive(false);
        playerselection.SetActive(true);
    }

}
