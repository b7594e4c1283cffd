/*
 * Mirrors Rotation, in degrees, onto the local z rotation of the scene object named Disc once
 * Start has found it.
 */
using UnityEngine;

public class ArtefactBehavior : MonoBehaviour {

    GameObject disc;
    float rotation;

    void Start() {
        disc = GameObject.Find("Disc");
    }

    public float Rotation { get { return rotation; } set {
            rotation = value;
            if (disc != null)
                disc.transform.localRotation = Quaternion.Euler(0f, 0f, rotation);
        } }

}
