using UnityEngine;

/// <summary>
/// Keeps the player's currency in PlayerPrefs and each vehicle's reward multiplier.
/// </summary>
public class RewardedVideoController : MonoBehaviour
{
    public static RewardedVideoController Instance;

    public const string currencyPrefName = "Currency";

    public int[] itemRewardMultipliers;

    private void Awake()
    {
        Instance = this;
    }

    public int GetItemRewardMultiplierByIndex(int index)
    {
        return itemRewardMultipliers[index];
    }

    public static int GetCurrency()
    {
        return PlayerPrefs.GetInt(currencyPrefName, 0);
    }

    public void AddCurrency(int amount, int index)
    {
        PlayerPrefs.SetInt(currencyPrefName, GetCurrency() + amount);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Pays the price when the balance covers it; otherwise nothing changes.
    /// </summary>
    public static bool SpendCurrency(int price)
    {
        if (GetCurrency() < price)
        {
            return false;
        }
        PlayerPrefs.SetInt(currencyPrefName, GetCurrency() - price);
        PlayerPrefs.Save();
        return true;
    }
}
