/*
 * Shows the saved BestScore preference, or 0 when none is stored.
 */
using UnityEngine;

public class LoadBestScore : MonoBehaviour {

    public UILabel bestScore;

	// Use this for initialization
	void Start () {
        bestScore.text = PlayerPrefs.GetInt("BestScore", 0).ToString();
	}
}
