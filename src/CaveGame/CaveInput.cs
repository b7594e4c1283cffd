/*
 * Turns player input into camera and game changes. Touch gestures are only processed in Strategic
 * mode: a one-finger rotation turns the cave and, when it ends, sets gravity; a two-finger scroll
 * pans; a tap recentres. Zoom and time-scale keys work in every mode except Demo and Ego. While
 * the game is over, a left mouse press reloads the scene and all other input is skipped.
 */
using Assets;
using CaldeLia.Math;
using CaldeLia.Unity.Input.Touches;
using CaldeLia.Unity.Input.Touches.Gestures;
using System;
using UnityEngine;

public class CaveInput : MonoBehaviour {

    GameLogic game;
    CaveCamera camera;
    Help help;
    InputVisuals visuals;
    
    readonly TouchManager touchmanager = new TouchManager();

    bool rotationactive = false;

    public void Start() {
        visuals = transform.parent.Find("Canvas/HUD/Input").GetComponent<InputVisuals>();
        help = transform.parent.Find("Canvas/help").GetComponent<Help>();
        camera = GameObject.Find("/game/camera").GetComponent<CaveCamera>();
        game = GameObject.Find("/game").GetComponent<GameLogic>();
        touchmanager.Add(Gesture.OneFingerRotation(OnAndroidRotation, OnAndroidStartRotation, OnAndroidEndRotation));
        touchmanager.Add(Gesture.TwoFingerScroll(OnAndroidScroll));
        touchmanager.Add(Gesture.OneFingerTap(OnAndroidTap));
    }

    void OnAndroidTap() {
        camera.Centre();
    }

    void OnAndroidScroll(Vector2 movement) {
        // The drag, divided by 100, is rotated by the camera's current intended orientation, so
        // panning follows the screen even when the cave is turned. The result is subtracted, so
        // with identity rotations a 100-pixel drag to the right moves the target 1 unit left.
        Vector3 scroll = camera.TargetRotation*camera.TemporaryRotation*(movement/100);
        camera.TargetLocation -= new Vector2(scroll.x, scroll.y);
    }

    void OnAndroidStartRotation() {
        visuals.gameObject.SetActive(true);
        // The visual is placed 80 pixels from the screen centre, in the direction of the first
        // touch; shifting right by one halves the screen size.
        visuals.StartRotation((Input.touches[0].position - new Vector2(Screen.width>>1, Screen.height>>1)).normalized*80);
    }

    void OnAndroidEndRotation(float rotation) {
        // Rotations under 20 degrees are discarded; for example, a 15-degree turn only resets the
        // view. A larger turn makes the rotated screen-down the new world gravity, costs one
        // energy, counts one move and advances the help.
        if(Math.Abs(rotation) >= 20) {
            game.Gravity = camera.TargetRotation*camera.TemporaryRotation*Vector3.down;
            camera.Mode = FocusMode.Follow;
            --game.Energy;
            ++game.Moves;
            help.NextTopic();
        }
        camera.TemporaryRotation = Quaternion.identity;
        visuals.gameObject.SetActive(false);
    }

    void OnAndroidRotation(float rotation) {
        visuals.SetRotation((Input.touches[0].position - new Vector2(Screen.width>>1, Screen.height>>1)).normalized*80, rotation);
        camera.TemporaryRotation = Quaternion.Euler(0,0,rotation);
    }

    public void Update() {
        // The return skips all other input, so a game-over screen only reacts to a left mouse
        // press.
        if(game.IsGameOver) {
            if(Input.GetMouseButtonDown(0)) {
                game.Restart();
            }
            return;
        }

        CommonInput();

        switch(camera.Mode) {
            case FocusMode.Strategic:
                StrategicInput();
                break;
        }
    }

    void CommonInput() {
        if (camera.Mode == FocusMode.Demo || camera.Mode == FocusMode.Ego)
            return;

        // One scroll notch of 3 changes the zoom by 1 unit; scrolling up moves the camera closer.
        if(!MathCore.Equals(Input.mouseScrollDelta.y, 0f))
            camera.Zoom -= Input.mouseScrollDelta.y/3;

        if (Input.GetKey(KeyCode.PageDown))
            camera.Zoom += Time.deltaTime * 3.2f;
        if (Input.GetKey(KeyCode.PageUp))
            camera.Zoom -= Time.deltaTime * 3.2f;
        // Time.deltaTime is already scaled by the time scale, so these keys change the speed
        // faster when the game is running faster.
        if (Input.GetKey(KeyCode.Comma))
            game.TimeScale -= Time.deltaTime;
        if (Input.GetKey(KeyCode.Period))
            game.TimeScale += Time.deltaTime;
        if (Input.GetKeyDown(KeyCode.Minus))
            game.TimeScale = 1f;
    }

    void StrategicInput () {
        touchmanager.Process(Input.touches);
    }
}
