/*
 * Spins the coin around axis at 180 degrees per second per unit of axis length.
 */
using UnityEngine;

public class CoinBehavior : MonoBehaviour {

    public bool Used { get; set; }

    public Vector3 axis;

    void Update() {
        transform.localRotation *= Quaternion.Euler(axis*Time.deltaTime*180);
    }

}
