/*
 * Drives the camera in four modes. Follow pins the camera behind the focus at the zoom distance.
 * Strategic eases the camera toward a target location and adds a temporary rotation from touch
 * input. Ego copies the focus transform. Demo wanders between random open cells of the cave. In
 * every mode except Ego, rotation slerps toward a target whose up vector is opposite gravity, so
 * gravity always points down on screen. Zoom and TargetLocation keep the target's z at minus the
 * zoom distance, and Mode changes post phase messages to the action text.
 */
using Assets;
using CaldeLia.Core.ComponentModel;
using CaldeLia.Core.Random;
using CaldeLia.Maps;
using CaldeLia.Maps.Cells.Cave;
using CaldeLia.Math;
using System.Linq;
using UnityEngine;

public class CaveCamera : MonoBehaviour
{

    GameObject focus;
    Vector3 targetlocation;
    Quaternion target = Quaternion.Euler(0f, 0f, 0f);
    FocusMode mode = FocusMode.Follow;

    ModeText txtmode;
    float zoom;

    void Start() {
        GetComponent<UnityStandardAssets.ImageEffects.BloomOptimized>().enabled = false;
        GetComponent<UnityStandardAssets.ImageEffects.Tonemapping>().enabled = false;

        Zoom = 8f;

        txtmode = GameObject.Find("/game").transform.Find("Canvas/ActionText").GetComponent<ModeText>();

        // A default Quaternion is all zeros rather than the identity, so this must be set before
        // Strategic mode multiplies it into the rotation target.
        TemporaryRotation = Quaternion.identity;
    }

    public void Update() {
        switch(Mode) {
            case FocusMode.Follow: {
                if (focus == null)
                    return;
                transform.position = focus.transform.position - new Vector3(0f, 0f, Zoom);
                transform.rotation = Quaternion.Slerp(transform.rotation, target, Time.deltaTime);
            }
            break;
            case FocusMode.Strategic: {
                if (focus == null)
                    return;
                // Each frame closes a fraction of the gap equal to deltaTime times 6, which gives
                // an exponential ease; at 60 fps about 10% of the remaining distance is covered
                // per frame.
                transform.position += (targetlocation - transform.position) * Time.deltaTime * 6f;
                transform.rotation = Quaternion.Slerp(transform.rotation,
                    target * TemporaryRotation, Time.deltaTime);
            }
            break;
            case FocusMode.Ego:
                if (focus == null)
                    return;
                    transform.position = focus.transform.position;
                transform.rotation = focus.transform.rotation;
                break;
            case FocusMode.Demo: {
                    Vector3 towards = targetlocation - transform.position;
                    // A new waypoint is chosen once the camera is within about 0.32 units of the
                    // current one, because 0.1 is compared against the squared distance.
                    if (towards.sqrMagnitude < 0.1) {
                        Cave cave = focus.GetComponent<Cave>();
                        if(cave == null || cave.Map == null)
                            targetlocation = new Vector3(RNG.XORShift64.NextFloat() * 32, RNG.XORShift64.NextFloat() * 32, -Zoom);
                        else {
                            // Picks a random non-wall cell, so the demo flight always heads for
                            // open space when a cave map is available.
                            Vector2i location = cave.Map.Cells().Where(c => !cave.Map[c.X, c.Y].IsWall).RandomItem(RNG.XORShift64);
                            targetlocation = new Vector3(location.X, location.Y, -Zoom);
                        }
                        // The up vector is set opposite the travel direction, so the camera
                        // appears to move toward the bottom of the screen.
                        target = Quaternion.LookRotation(Vector3.forward, -(targetlocation - transform.position).normalized);
                    }
                    else {
                        const float speed = 1.5f;
                        float delta = Time.deltaTime * speed;
                        // The camera moves at 1.5 units per second. If the remaining distance is
                        // shorter than one step, it snaps to the target instead of overshooting;
                        // for example, with deltaTime 0.02 the step is 0.03, so a remaining
                        // distance of 0.02 snaps.
                        if(towards.sqrMagnitude < delta*delta)
                            transform.position = targetlocation;
                        else
                            transform.position += towards.normalized*delta;
                        transform.rotation = Quaternion.Slerp(transform.rotation, target, Time.deltaTime);
                    }
                } break;
        }
    }

    public FocusMode Mode
    {
        get { return mode; }
        set
        {
            // Reassigning the current mode returns early, so phase messages are not repeated and
            // Demo does not pick a new waypoint.
            if (mode == value)
                return;
            mode = value;
            switch(mode) {
                case FocusMode.Strategic:
                    if (focus != null) {
                        TargetLocation = focus.transform.position;
                        txtmode.SetMessage("Turn Phase");
                    }
                    break;
                case FocusMode.Follow:
                    if (focus != null) {
                        TargetLocation = focus.transform.position;
                        txtmode.SetMessage("Exploration Phase");
                    }
                    break;
                case FocusMode.Demo:
                    TargetLocation = new Vector3(RNG.XORShift64.NextFloat()*32, RNG.XORShift64.NextFloat()*32, -Zoom);
                    target = Quaternion.LookRotation(Vector3.forward, -(targetlocation - transform.position).normalized);
                    break;
            }
        }
    }

    public void SetGravity(Vector3 gravity) {
        if (focus == null)
            return;
        // The target's up vector is the opposite of gravity, so the camera turns until gravity
        // points down on screen; without a focus the call is ignored.
        target = Quaternion.LookRotation(Vector3.forward, -gravity);
    }

    public Quaternion TemporaryRotation { get; set; }

    public Quaternion TargetRotation { get { return target; } }

    public Vector2 TargetLocation
    {
        get { return targetlocation; }
        set { targetlocation = new Vector3(value.x, value.y, -Zoom); }
    }

    public float Zoom
    {
        get { return zoom; }
        set
        {
            // Zoom is clamped to the range 5 to 10, and the target's z is updated so that the
            // eased modes move to the new distance.
            zoom = value.Clamp(5f, 10f);
            targetlocation = new Vector3(targetlocation.x, targetlocation.y, -zoom);
        }
    }

    public void SetFocus(GameObject @object) {
        focus = @object;
        if (focus != null) {
            transform.position = focus.transform.position - new Vector3(0f, 0f, Zoom);
            // Resetting the target to the snapped position stops Strategic mode from easing back
            // toward a stale location.
            TargetLocation = transform.position;
        }
    }

    public void Centre() {
        if (focus == null)
            return;
        TargetLocation = focus.transform.position;
    }

}
