/*
 * Runs one driving session. Awake freezes time, and Start resets the score or timer. Open swaps in
 * the car chosen in GameSettings, applies its upgrade levels to speed, brakes, seats and station
 * passenger chances, and picks the UI. Engine plays the start sound, and Update waits for its
 * length before enabling the car and, in 2D mode, resuming time. Then each frame adds distance and
 * burns fuel, or counts down a timer and shows the item score, then sends speed, gear and distance
 * to GameUIController. GameOver pays out currency, saves the record and freezes time.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.Utility;
using UnityStandardAssets.Vehicles.Car;

public enum TrainUIType
{
    UI2D,
    UI3D,
    Both
}

public class TrainGame : MonoBehaviour
{
    public static TrainGame Instance;

    GameUIController ui;

    /// <summary>
    /// Set by Engine and cleared by GameOver; Update does nothing while it is false.
    /// </summary>
    public bool isStart;

    public bool is2dMode;

    /// <summary>
    /// True scores picked-up items against a countdown; false scores distance and burns fuel.
    /// </summary>
    public bool isCollectedItem;

    public CarController carController;

    /// <summary>
    /// When true, the CarController on carDummy drives every model; otherwise each model's own
    /// controller is used.
    /// </summary>
    public bool isOneCarController;

    public GameObject player;

    public GameObject scene3D;

    public GameObject[] carModels;

    public GameObject[] car2D;

    public Sprite[] passangers;

    public float carSpeed;

    public int carGear;

    private float distance;

    public float currentDistance;

    private int bestscore;

    public int countPickUpItems;

    public UILabel scoreUI;

    public UILabel endScoreUI;

    public GameObject endGame;

    public bool useBots = true;

    public int itemRewardValue = 20;

    public int trainSits = 4;  //!сколько пассаждиров может принять поезд

    public int breakTorque = 600;

    /// <summary>
    /// Percent of the model's top speed kept before upgrades; each engine or wheels level adds
    /// upgradeLvlValue percent.
    /// </summary>
    public int baseSpeedValue = 70;

    public int upgradeLvlValue = 5;

    public List<WaypointCircuit> routes = new List<WaypointCircuit>();

    /// <summary>
    /// Counts down in unscaled time, so the start delay runs even while Time.timeScale is 0.
    /// </summary>
    private float delayStart;

    public GameObject carDummy;

    public AudioClip startEngine;

    public UI2DSprite leverSprite;

    public Sprite leverOff;

    public Sprite leverOn;

    public TrainUIType switchUI = TrainUIType.UI3D;

    /// <summary>
    /// Fraction shown on the fuel slider, capped at 1 by IncraseFuel; the run ends once it drops
    /// below 0.
    /// </summary>
    public float fuel;

    public float factor;

    public float jerrycan;

    public UISlider fuelFill;

    public AudioClip pickUpItemSound;

    public UILabel timerLabel;

    public float timeToGameOver;

    private float timeInSeconds;

    private int seconds;

    private int minutes;

    public bool debugModeWaypoint;

    public GameObject[] botsPrefabs;

    public int[] itemsSpeed;

    public GameObject fixedCamera;

    public GameObject orbitCamera;

    [HideInInspector]
    public int currentItemIndex;

    public GameObject mapUI;

    public CarItem carItem;

    private int[] upgradesLvls;

    public int engineLvl;

    public int wheelsLvl;

    public int seatLvl;

    public int breakLvl;

    public GameObject[] stations;

    public GameObject ui2D;
    public GameObject ui3D;

    private void Awake()
    {
        Instance = this;
        // Keeps the screen on while driving.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // Time stays frozen until Open resumes it in 3D mode, or until the start sound ends in 2D
        // mode.
        Time.timeScale = 0f;
    }

    private void Start()
    {
        if (isCollectedItem)
        {
            countPickUpItems = 0;
            timeInSeconds = timeToGameOver;
        }
        else
        {
            currentDistance = 0f;
        }
        ui = GameUIController.Instance;
        if (isOneCarController)
            carController = carDummy.GetComponent<CarController>();
        Open(0);
    }

    private void Update()
    {
        if (!isStart)
        {
            return;
        }
        // While delayStart is positive the run is still starting; the car is enabled and 2D time
        // resumes only when the countdown crosses zero.
        if (delayStart > 0f)
        {
            delayStart -= Time.unscaledDeltaTime;

            if (delayStart <= 0f)
            {
                if (isOneCarController && !carDummy.activeSelf)
                    carDummy.SetActive(true);

                if (is2dMode)
                {
                    Time.timeScale = 1f;
                }
            }
        }
        else
        {
            if (!isCollectedItem)
            {
                UpdateDistance();
                UpdateFuel();
            }
            else
            {
                UpdateTime();
                UpdateUI();
            }

            UpdateSpeed();
            UpdateGear();
            ui.UpdateGearLabel(carGear, carSpeed);
            ui.UpdateSpeedometer(carSpeed);
            ui.UpdateDistanceLabel((int)currentDistance);
        }
    }

    private void UpdateTime()
    {
        if (timeInSeconds > 0f)
        {
            // The countdown uses scaled time, so it pauses while Time.timeScale is 0.
            timeInSeconds -= Time.deltaTime;
        }
        else
        {
            GameOver();
        }
        // Splits the remaining time for display: 125.7 seconds gives minutes 2 and seconds 5,
        // shown as 02:05.
        seconds = (int)(timeInSeconds % 60f);
        minutes = (int)(timeInSeconds / 60f);
        timerLabel.text = string.Format("{0:00}:{1:00}", minutes, seconds);
    }

    private void UpdateUI()
    {
        scoreUI.text = (countPickUpItems * itemRewardValue).ToString();
    }

    public void Open(int index)
    {
        // Model 0 is used when no GameSettings instance exists.
        currentItemIndex = 0;
        if (GameSettings.Instance)
        {
            currentItemIndex = GameSettings.carIndex;
        }
        // Hides the old player object, then swaps to the chosen model. The run starts in Engine.
        player.SetActive(false);
        player = carModels[currentItemIndex];
        player.SetActive(true);
        car2D[0].transform.parent.gameObject.SetActive(true);
        car2D[currentItemIndex].SetActive(true);
        carItem = car2D[currentItemIndex].GetComponent<CarItem>();
        timerLabel = carItem.GetTimeLabel();
        Train.Instance.speedlabel = car2D[currentItemIndex].GetComponent<CarItem>().GetSpeedLabel();

        if (!isOneCarController)
            carController = player.GetComponent<CarController>();
        // Sets the model's base top speed; ApplyUpgrades then scales it, so this must come first.
        carController.MaxSpeed = itemsSpeed[currentItemIndex];

        ApplyUpgrades();

        scene3D.SetActive(true);

        SwitchUI();

        if (!is2dMode)
        {
            Time.timeScale = 1f;
        }
        AudioListener.volume = 1f;
    }

    public void MapButtonPress()
    {
        mapUI.SetActive(true);
    }

    public void MapButtonRelease()
    {
        mapUI.SetActive(false);
    }

    private void ApplyUpgrades()
    {
        if (GameSettings.Instance)
        {
            upgradesLvls = GameSettings.ugradeLvls;
            // Slot 0 of the level array is not read; slots 1 to 4 are engine, seats, wheels and
            // brakes.
            engineLvl = upgradesLvls[1];
            seatLvl = upgradesLvls[2];
            wheelsLvl = upgradesLvls[3];
            breakLvl = upgradesLvls[4];

            // With base 70, step 5, engine level 2 and wheels level 1, MaxSpeed is multiplied by
            // (70 + 10 + 5) / 100 = 0.85.
            carController.MaxSpeed *= (baseSpeedValue + engineLvl * upgradeLvlValue + wheelsLvl * upgradeLvlValue) / 100f;
            // Each brake level adds 80: level 3 with a base of 600 gives 840.
            carController.m_BrakeTorque = breakTorque + breakLvl * 80;
            // Each seat level adds the starting seat count again: 4 seats at level 2 gives 4 + 8 =
            // 12.
            trainSits = trainSits + trainSits * seatLvl;
            carItem.UpdateSeats(trainSits, carModels[currentItemIndex]);
            foreach (GameObject item in stations)
            {
                PassengersGenerator pg = item.GetComponentInChildren<PassengersGenerator>();
                // The passenger chance grows 20 per seat level: 40 at level 0, 80 at level 2.
                pg.SetItemChance(40 + 20 * seatLvl);
                pg.GenerateItems();
            }

        }
    }

    public void Close()
    {
        scene3D.SetActive(false);
    }

    private void UpdateDistance()
    {
        // Frame distance is the absolute speed times frame time, so reversing also adds distance.
        distance = Mathf.Abs(carController.CurrentSpeed * Time.deltaTime);
        currentDistance += distance;
        endScoreUI.text = "SCORE: " + (int)currentDistance;
    }

    private void UpdateSpeed()
    {
        carSpeed = carController.CurrentSpeed;
        // Tiny or negative speeds are shown as 0.
        if (carSpeed < 0.001f)
        {
            carSpeed = 0f;
        }
    }

    private void UpdateGear()
    {
        carGear = carController.GearNum;
    }

    public void SwitchCamera()
    {
        // Each call flips both cameras and the chosen 2D car, so if exactly one camera starts
        // active, exactly one stays active.
        fixedCamera.SetActive(!fixedCamera.activeSelf);
        orbitCamera.SetActive(!orbitCamera.activeSelf);
        car2D[currentItemIndex].SetActive(!car2D[currentItemIndex].activeSelf);
        SwitchUI();
    }

    void SwitchUI()
    {
        // Both flips the two UIs, so they alternate only if exactly one starts active; UI2D and
        // UI3D force a fixed choice.
        if (switchUI == TrainUIType.Both)
        {
            ui2D.SetActive(!ui2D.activeSelf);
            ui3D.SetActive(!ui3D.activeSelf);
        }
        else if (switchUI == TrainUIType.UI2D)
        {
            ui2D.SetActive(true);
            ui3D.SetActive(false);
        }
        else if (switchUI == TrainUIType.UI3D)
        {
            ui2D.SetActive(false);
            ui3D.SetActive(true);
        }
    }

    public void Engine()
    {
        // Ignored once the run has started, so repeated presses neither replay the sound nor reset
        // the delay.
        if (!isStart)
        {
            isStart = true;
            AudioPlayer.Instance.PlaySound(startEngine);
            // The start delay lasts as long as the clip, in seconds.
            delayStart = startEngine.length;
            if (leverOn!=null)
            {
                leverSprite.sprite2D = leverOn;
            }
        }
    }
    public void SetLeverSprite(UI2DSprite newSprite)
    {
        leverSprite = newSprite;
    }

    private void UpdateFuel()
    {
        // Fuel burns in proportion to this frame's distance, so UpdateDistance must run first.
        fuel -= distance * factor;
        fuelFill.value = fuel;
        if (fuel < 0f)
        {
            GameOver();
        }
    }

    public void IncraseFuel()
    {
        // Adds one jerrycan plus up to 0.1 either way, then caps the tank at full.
        fuel += jerrycan + Random.Range(-0.1f, 0.1f);
        if (fuel > 1f)
        {
            fuel = 1f;
        }
    }

    public void IncraseCountPickUpItems()
    {
        countPickUpItems++;
    }

    public void GameOver()
    {
        // The payout is items times itemRewardValue times the current car's multiplier: 7 items at
        // 20 with multiplier 2 gives 280.
        endScoreUI.text = "You Earn: " + countPickUpItems * itemRewardValue* RewardedVideoController.Instance.GetItemRewardMultiplierByIndex(currentItemIndex);
        RewardedVideoController.Instance.AddCurrency(countPickUpItems * itemRewardValue * RewardedVideoController.Instance.GetItemRewardMultiplierByIndex(currentItemIndex),-1);
        isStart = false;
        carDummy.SetActive(false);
        endGame.SetActive(true);
        SaveRecords();
        // Time is frozen last, after the end screen and the records are set.
        Time.timeScale = 0f;
    }

    public void SaveRecords()
    {
        // The saved record follows the mode: item score when collecting, whole distance otherwise.
        if (isCollectedItem)
        {
            BestScore.Instance.SaveRecords(countPickUpItems * itemRewardValue);
        }
        else
        {
            BestScore.Instance.SaveRecords((int)currentDistance);
        }
    }

    public GameObject GetRandomBotPrefab()
    {
        return botsPrefabs[Random.Range(0, botsPrefabs.Length)];
    }
}
