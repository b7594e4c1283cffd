/*
 * Shows the game-over panel with a given message, looking up the child "Text" label through an
 * instance provider.
 */
using CaldeLia.Core.ComponentModel;
using UnityEngine;
using UnityEngine.UI;

public class GameOver : MonoBehaviour {

    InstanceProvider<Text> text;
    
    public GameOver() {
        // The lookup is wrapped in a lambda, so it is not run inside the constructor itself.
        text = new InstanceProvider<Text>(() => transform.Find("Text").GetComponent<Text>());
    }

    public void ShowGameOver(string text) {
        gameObject.SetActive(true);
        this.text.Instance.text = text;
    }

}
