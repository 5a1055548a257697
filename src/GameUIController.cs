/*
 * Drives the in-game HUD. Gear, distance and speedometer updates arrive through the static
 * Instance, and the class also switches between the simple and accelerometer control panels that
 * ControlsType names.
 */
using UnityEngine;

public enum ControlsType
{
    Simple,
    Accelerometer
}

public class GameUIController : MonoBehaviour {

    public static GameUIController Instance;

    public GameObject controlsContainer;
    public GameObject accelerometerControls;
    public GameObject simpleControls;
    public UILabel gearLabel;
    public UILabel distanceLabel;
    public Transform speedometerSprite;
    Vector3 speedometerRotation;
    public Vector2 speedometerAngles = new Vector2(132, -132);
    public float nStep = 0.5f;

    void Awake()
    {
        Instance = this;

        // The needle starts at speedometerAngles.x, which is the angle for zero speed.
        speedometerRotation = new Vector3(0, 0, speedometerAngles.x);
    }

    void Start()
    {

    }

    void Update()
    {

    }

    public void UpdateGearLabel(int gearValue, float speedValue)
    {
        string label = (gearValue + 1).ToString();
        // Below -nStep the label shows R, strictly between -nStep and nStep it shows P, and
        // otherwise it shows the one-based gear. With nStep 0.5, speed 10 in gear 0 shows "1", and
        // speed exactly 0.5 also shows the gear.
        if (speedValue < -nStep)
        {
            label = "R";
        }
        else if (speedValue < nStep && speedValue > -nStep)
        {
            label = "P";
        }

        gearLabel.text = label;
    }

    public void UpdateDistanceLabel(int value)
    {
        distanceLabel.text = value.ToString();
    }

    public void UpdateSpeedometer(float value)
    {
        // The needle moves four degrees per unit from x towards y. A value of 33 gives 0, a value
        // of 66 or more pins the needle at -132, and negative values stay at 132.
        float rotValue = Mathf.Clamp(speedometerAngles.x - value * 4, speedometerAngles.y, speedometerAngles.x);
        speedometerRotation.z = rotValue;
        speedometerSprite.localRotation = Quaternion.Euler(speedometerRotation);
    }

    // Controls selecting
    public void OpenControlsChooser()
    {
        controlsContainer.SetActive(true);
    }

    public void CloseControlsChooser()
    {
        controlsContainer.SetActive(false);
    }

    public void SelectAcceleration()
    {
        simpleControls.SetActive(false);
        accelerometerControls.SetActive(true);
    }

    public void SelectSimpleControls()
    {
        simpleControls.SetActive(true);
        accelerometerControls.SetActive(false);
    }
}
