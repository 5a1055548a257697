using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Vehicles.Car;

public class Rudder : MonoBehaviour {

    public UI2DSprite rudder;
    public float smooth;
    private TrainGame GS;
    private float angle;

	// Use this for initialization
	void Start () {
        GS = TrainGame.Instance;
	}
	
	// Update is called once per frame
    void Update()
    {
        if (GS.is2dMode)
        {
            if (GS.isOneCarController)
            {
                if (GS.carDummy.activeSelf)
                {
                    Turn(GS.carDummy);
                }
            }
            else
            {
                if (GS.player.activeSelf)
                {
                    Turn(GS.player);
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
