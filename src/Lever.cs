using UnityEngine;
using UnityEngine.UI;

public class Lever : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Hands this lever's sprite to TrainGame, which must already exist when Start runs.
        TrainGame.Instance.SetLeverSprite(GetComponent<UI2DSprite>());
	}

}
