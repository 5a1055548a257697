using UnityEngine;
using UnityEngine.UI;

public class Rudder : MonoBehaviour {

    public UI2DSprite rudder;
    public float smooth;
    private TrainGame GS;

	// Use this for initialization
	void Start () {
        GS = TrainGame.Instance;
	}
	
	// Update is called once per frame
    void Update()
    {
        // Every branch is empty, so this component has no effect yet.
        if (GS.is2dMode)
        {
            if (GS.isOneCarController)
            {
                if (GS.carDummy.activeSelf)
                {
                }
            }
            else
            {
                if (GS.player.activeSelf)
                {
                }
            }
        }
	}
}
