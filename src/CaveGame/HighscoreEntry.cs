/*
 * Fills one high-score row with a player name and coin count; Start must run before SetScore.
 */
using CaldeLia.ShiftAltG.Data;
using UnityEngine;
using UnityEngine.UI;

public class HighscoreEntry : MonoBehaviour {
    Text name;
    Text coins;

	// Use this for initialization
	public void Start () {
        name = transform.Find("Name").GetComponent<Text>();
        coins = transform.Find("Coins").GetComponent<Text>();
	}

    public void SetScore(Score score)
    {
        name.text = score.Name;
        coins.text = score.Coins.ToString();
    }
}
