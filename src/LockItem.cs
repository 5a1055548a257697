using UnityEngine;

/// <summary>
/// A vehicle of the select screen. A vehicle with a price stays locked until it is bought.
/// </summary>
public class LockItem : MonoBehaviour
{
    public int itemIndex;
    public int price;
    public bool available;

    public delegate void LockItemUnlock();
    public static event LockItemUnlock OnLockItemUnlock;

    private void Awake()
    {
        available = price == 0 || PlayerPrefs.GetInt(PrefKey(), 0) == 1;
    }

    string PrefKey()
    {
        return "LockItem" + itemIndex + "_Unlocked";
    }

    void OnClick()
    {
        // Too little currency leaves the vehicle locked.
        if (!available && RewardedVideoController.SpendCurrency(price))
        {
            PlayerPrefs.SetInt(PrefKey(), 1);
            PlayerPrefs.Save();
            available = true;
            if (OnLockItemUnlock != null)
                OnLockItemUnlock();
        }
    }
}
