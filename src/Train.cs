/*
 * Handles the cab controls for the player's train. The accelerator, brake and door buttons toggle
 * flags, swap button sprites and pass the result to the CarAIControl, while Update refreshes the
 * speed and elapsed-time labels once the game starts. Doors change only at zero speed, and the
 * drive and handbrake flags reach the AI only while the doors are closed.
 */
using UnityEngine;
using System;
using UnityStandardAssets.Vehicles.Car;

public class Train : MonoBehaviour
{
    public static Train Instance;
    public ControlsUIButton[] accelerationSprite;
    public bool isAccel = false;
    public ControlsUIButton[] breakSprite;
    /// <summary>
    /// Starts engaged, but the AI receives it only on the first lever press or door closing.
    /// </summary>
    public bool isBreak = true;

    public UILabel speedlabel;
    public UILabel timeLabel;

    private TrainGame trainGame;
    public CarAIControl carAI;
    public CarController car;

    public AudioClip beepSound;
    public AudioClip leverSound;
    public AudioClip doorOpenSound;
    public AudioClip doorCloseSound;

    public ControlsUIButton[] doorButton;
    public bool isDoorOpen;
    public TweenColor doorButtonTween;

    void Awake ()
    {
        Instance = this;
        // Keeps the device screen from dimming during play.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

	void Start ()
    {
        trainGame = TrainGame.Instance;
	}

	void Update ()
    {
        if (trainGame.isStart)
        {
            UpdateSpeedLabel ();
            UpdateTimerLabel ();
        }
	}

    public void Acceleration ()
    {
        AudioPlayer.Instance.PlaySound(leverSound);
        if (!isAccel)
        {
            isAccel = true;
        }
        else if (isAccel)
        {
            isAccel = false;
        }
         
        // Each button in the array shows spriteOn while the flag is set.
        UpdateControlsSprite(accelerationSprite, isAccel);
        UpdateCarAI();
    }

    void UpdateControlsSprite (ControlsUIButton[] spriteScripts, bool flag)
    {
        foreach (var item in spriteScripts)
        {
            if (flag)
            {
                item.uiSprite.sprite2D = item.spriteOn;
            }
            else
            {
                item.uiSprite.sprite2D = item.spriteOff;
            }
        }
    }

    public void Break ()
    {
        AudioPlayer.Instance.PlaySound(leverSound);
        if (!isBreak)
        {
            isBreak = true;
        }
        else if (isBreak)
        {
            isBreak = false;
        }
        
        UpdateControlsSprite (breakSprite, isBreak);
        UpdateCarAI();
    }

    void UpdateCarAI ()
    {
        // While the doors are open, lever presses update only the sprites, and ToggleDoors applies
        // them when the doors close.
        if (!isDoorOpen)
        {
            carAI.SetDriving(isAccel);
            carAI.SetHandbrake(isBreak);
        }
    }

    public void Beep ()
    {
        AudioPlayer.Instance.PlaySound(beepSound);
    }

    void UpdateTimerLabel ()
    {
        TimeSpan span = TimeSpan.FromSeconds (Time.timeSinceLevelLoad);

        // For example, 3725 seconds shows as 01:02:05.
        timeLabel.text = string.Format ("{0:D2}:{1:D2}:{2:D2}", span.Hours, span.Minutes, span.Seconds);
    }

    void UpdateSpeedLabel ()
    {
        // The speed is scaled by 3.6 and truncated toward zero, so 10.9 displays as 39.
        speedlabel.text = ((int)(car.CurrentSpeed * 3.6f)).ToString();
    }

    public void ToggleDoors()
    {
        if (trainGame.carSpeed == 0)
        {
            isDoorOpen = !isDoorOpen;
            // The door button shows spriteOn while the doors are closed.
            UpdateControlsSprite(doorButton, !isDoorOpen);
            if (isDoorOpen)
            {
                AudioPlayer.Instance.PlaySound(doorOpenSound);
                doorButtonTween.PlayForward();
            }
            else if (!isDoorOpen)
            {
                AudioPlayer.Instance.PlaySound(doorCloseSound);
                doorButtonTween.PlayForward();
                // Rewinds and disables the tween so the button returns to its starting look.
                doorButtonTween.ResetToBeginning();
                doorButtonTween.enabled = false;
                UpdateCarAI();
            }
        }
    }
}

/// <summary>
/// Holds one on-screen control's sprite and the two images it switches between.
/// </summary>
[System.Serializable]
public class ControlsUIButton
{
    public UI2DSprite uiSprite;
    public Sprite spriteOn;
    public Sprite spriteOff;
}
