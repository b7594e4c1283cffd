/*
 * Holds a food item's health and energy values and a used flag.
 */
using UnityEngine;

public class FoodBehavior : MonoBehaviour {

    public bool Used { get; set; }

    public int Health;
    public int Energy;
}
