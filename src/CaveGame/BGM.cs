/*
 * Switches the looping music between the title and game tracks, and stops playback instead when
 * the requested track is not assigned.
 */
using UnityEngine;

public class BGM : MonoBehaviour {

    public IntroloopAudio Title;
    public IntroloopAudio Game;

    public void PlayTitle () {
        if(Title != null)
            IntroloopPlayer.Instance.Play(Title);
        else
            IntroloopPlayer.Instance.Stop();
    }

    public void PlayGame () {
        if(Game != null)
            IntroloopPlayer.Instance.Play(Game);
        else
            IntroloopPlayer.Instance.Stop();
    }
}
