// stand-in for the Introloop asset's track: only its name, as no sound is played here.
using UnityEngine;

/// <summary>
/// a music track
/// </summary>
public class IntroloopAudio : Object {
}
