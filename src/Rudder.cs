using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Vehicles.Car;

public class Rudder : MonoBehaviour {

    public UI2DSprite rudder;
    public float smooth;
    private TrainGame trainGame;
    private float angle;

	// Use this for initialization
	void Start () {
        trainGame = TrainGame.Instance;
	}
	
	// Update is called once per frame
    void Update()
    {
        if (trainGame.is2dMode)
        {
            if (trainGame.isOneCarController)
            {
                if (trainGame.carDummy.activeSelf)
                {
                    Turn(trainGame.carDummy);
                }
            }
            else
            {
                if (trainGame.player.activeSelf)
                {
                    Turn(trainGame.player);
                }
            }
        }
	}

    /// <summary>
    /// Eases the rudder towards the vehicle's steering angle; a right turn turns it clockwise.
    /// </summary>
    void Turn(GameObject car)
    {
        angle = Mathf.Lerp(angle, car.GetComponent<CarController>().CurrentSteerAngle, Time.deltaTime * smooth);
        rudder.transform.localRotation = Quaternion.Euler(0f, 0f, -angle);
    }
}
