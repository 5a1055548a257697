/*
 * Holds the chosen car, the chosen location and that car's upgrade levels in static fields that
 * other scenes read. With dontDestroy set, the first instance survives scene loads and later
 * copies destroy themselves.
 */
using UnityEngine;

public class GameSettings : MonoBehaviour {

    public ControlsType controlsType;
    public static GameSettings Instance = null;
    public static int carIndex;
    public static int locationIndex;
    public bool dontDestroy = true;
    public static int[] ugradeLvls;
    public string totalDistancePrefName = "TotalDistance";
    public string currentDistancePrefName = "CurrentDistance";

    // Use this for initialization
    void Awake()
    {
        if (dontDestroy)
        {
            if (Instance != null)
                Destroy(gameObject);
            else
            {
                Instance = this;
                DontDestroyOnLoad(this);
            }
        }
        else
        {
            Instance = this;
        }

        // This also runs on a duplicate, because Destroy only takes effect after Awake returns, so
        // every copy resets the car choice to 0.
        carIndex = 0;
    }

    public void SetCarIndex(int newCarIndex)
    {
        carIndex = newCarIndex;
    }

    public void SetLocationIndex(int newLocationIndex)
    {
        locationIndex = newLocationIndex;
    }

    public static void UpdateUpgradeLvls()
    {
        if (ShopCore.Instance)
        {
            // Copies the shop's result indexes for the current car. If no ShopCore exists, the
            // previous array stays.
            ugradeLvls = ShopCore.Instance.GetResultIndexesByIndex(carIndex).ToArray();
        }
    }

}
