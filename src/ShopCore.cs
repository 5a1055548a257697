/*
 * Holds the shop's upgrade data. ShopCore keeps a template list of Upgrade categories and a list
 * of ShopItems. In Awake each ShopItem clones every template, stamps it with the item's index and
 * loads its saved level, so each item has its own levels per category. A category index means the
 * same position in upgradeList and in every itemUpgrades list. Level changes clamp to
 * minLvl..maxLvl, save at once and reprice, and UpgradeLvlStatus turns a level number into Bought,
 * AvailableForBuy or Locked.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ShopItem
{
    public LockItem item;
    public List<Upgrade> itemUpgrades = new List<Upgrade>();

    public void Init(List<Upgrade> upgradeList)
    {
        // Each template is cloned so levels are not shared between items; the icon array is shared
        // by reference because Clone copies it as is.
        foreach (Upgrade upgradeProfile in upgradeList.ToArray())
        {
            Upgrade newUpgrade = upgradeProfile.Clone();
            newUpgrade.Init(item.itemIndex);
            itemUpgrades.Add(newUpgrade);
        }
    }

    public UpgradeLvlUpType GetLvlUpTypeByIndex(int categoryIndex)
    {
        return itemUpgrades[categoryIndex].lvlUpType;
    }

    public UpgradeIcons GetUpgradeIconByIndex(int categoryIndex, int upgradeLvl)
    {
        return itemUpgrades[categoryIndex].upgradeIcons[upgradeLvl];
    }

    public Upgrade GetUpgradeByIndex(int categoryIndex)
    {
        return itemUpgrades[categoryIndex];
    }

    public UpgradeButtonStatus UpgradeLvlStatusByIndex(int categoryIndex, int upgradeLvl = -1)
    {
        return itemUpgrades[categoryIndex].UpgradeLvlStatus(upgradeLvl);
    }

    public void UpgradeByIndex(int categoryIndex)
    {
        itemUpgrades[categoryIndex].LvlUp();
    }

    public void DowngradeByIndex(int categoryIndex)
    {
        itemUpgrades[categoryIndex].LvlDown();
    }

    public void SetUpgradeLvlByIndex(int categoryIndex,int newLvl)
    {
        itemUpgrades[categoryIndex].SetLvl(newLvl);
    }

    public int GetUpgradeLvlPriceByIndex(int categoryIndex, int upgradeLvl)
    {
        return itemUpgrades[categoryIndex].GetCurrentPrice(upgradeLvl);
    }

    /// <summary>
    /// Returns the item index followed by each category's level in category order: item 2 with
    /// levels 1 and 3 gives [2, 1, 3].
    /// </summary>
    public List<int> GetResultIndexes()
    {
        List<int> resultIndexes = new List<int>(0);
        resultIndexes.Add(item.itemIndex);
        foreach (Upgrade up in itemUpgrades.ToArray())
        {
            resultIndexes.Add(up.lvl);
        }
        return resultIndexes;
    }
}

[System.Serializable]
public class Upgrade
{
    public UpgradeLvlUpType lvlUpType;
    public Sprite categoryIcon;

    [Header("Upgrade Level Settings")]
    public int lvl;
    [Range(0, 99)]
    public int minLvl;
    [Range(1, 100)]
    public int maxLvl = 5;

    [Header("NAME MUST BE UNIQUE!!!")]
    public string name = "Upgrade";

    [Header("Price Settings")]
    public int basicUpgradePrice = 200;
    [Tooltip("currentUpgradePrice = basicUpgradePrice + (lvl + 1)*(lvl + 1)*basicUpgradePrice")]
    public int currentUpgradePrice;
    public UpgradeIcons[] upgradeIcons;
    public int shopItemIndex;

    public string prefKey = "test";

    public void Init(int shopItemIndex)
    {
        this.shopItemIndex = shopItemIndex;

        // The key joins item index and upgrade name, so item 1 with name "Engine" gives
        // "ShopItem1_Engine_LVL"; two categories with the same name would share a saved level.
        prefKey = "ShopItem" + shopItemIndex + "_" + name + "_LVL";

        // With minLvl 5 and maxLvl 3, maxLvl becomes 6.
        if (minLvl > maxLvl)
        {
            maxLvl = minLvl + 1; //!если хотим иметь 0-0 уровни апгрейда
        }
        // Loading must come before the price update because the price depends on the level; with
        // no saved key the level starts at minLvl.
        LoadLvl();
        UpdateCurrentPrice();

        // GetUpgradeIconByIndex reads one icon pair per level from 0 to maxLvl-1, and the shop UI
        // builds one button per level, so a shorter array is reported.
        if (upgradeIcons.Length < maxLvl)
        {
            Debug.LogError("UpgradeIcons array length must be equal to maxLvl value.\nUpgrade " + this.name + " in ShopCore script");
        }
    }

    void UpdateCurrentPrice()
    {
        // The price grows with the square of the level: base 200 at lvl 0 gives 200 + 1*200 = 400,
        // and at lvl 2 it gives 200 + 9*200 = 2000.
        currentUpgradePrice = basicUpgradePrice + (lvl + 1) * (lvl + 1) * basicUpgradePrice;
    }

    public int GetCurrentPrice(int index = -1)
    {
        // A given level is priced with the same formula; -1 returns the cached price of the
        // current level.
        if (index != -1)
        {
            return basicUpgradePrice + (index + 1) * (index + 1) * basicUpgradePrice;
        }
        else
        {
            return currentUpgradePrice;
        }
    }

    public void SetLvl(int newLvl)
    {
        lvl = newLvl;
        // Clamping keeps the level in range, so SetLvl(10) with maxLvl 5 stores 5.
        lvl = Mathf.Clamp(lvl, minLvl, maxLvl);
        SaveLvl();
        UpdateCurrentPrice();
    }

    public void LvlUp()
    {
        lvl++;
        // At maxLvl the clamp undoes the increment, but the level is still saved and repriced.
        lvl = Mathf.Clamp(lvl, minLvl, maxLvl);
        SaveLvl();
        UpdateCurrentPrice();
    }

    public void LvlDown()
    {
        lvl--;
        lvl = Mathf.Clamp(lvl, minLvl, maxLvl);
        SaveLvl();
        UpdateCurrentPrice();
    }

    //!Добавляем для сохранения лвлов
    void SaveLvl()
    {
        PlayerPrefs.SetInt(prefKey, lvl);
        PlayerPrefs.Save();
    }

    void LoadLvl()
    {
        lvl = PlayerPrefs.GetInt(prefKey, minLvl);
    }

    /// <summary>
    /// Levels below the current one are Bought, the current one is AvailableForBuy and higher ones
    /// are Locked: with lvl 2, levels 0 and 1 are Bought, 2 is buyable and 3 is Locked. The default
    /// -1 gives Locked.
    /// </summary>
    public UpgradeButtonStatus UpgradeLvlStatus(int value = -1)
    {
        if (value != -1)
        {
            if (value < lvl)
            {
                return UpgradeButtonStatus.Bought;
            }
            else
            {
                if (value == lvl)
                {
                    return UpgradeButtonStatus.AvailableForBuy;

                }
                if (value > lvl)
                {
                    return UpgradeButtonStatus.Locked;
                }
            }
        }
        return UpgradeButtonStatus.Locked;
    }

    public Upgrade Clone()
    {
        // Copies the configured fields only; Init later sets shopItemIndex and prefKey, replaces
        // lvl with the saved value and computes the price.
        Upgrade newUpgrade = new Upgrade();

        newUpgrade.lvlUpType = this.lvlUpType;
        newUpgrade.name = this.name;
        newUpgrade.lvl = this.lvl;
        newUpgrade.minLvl = this.minLvl;
        newUpgrade.maxLvl = this.maxLvl;
        newUpgrade.basicUpgradePrice = this.basicUpgradePrice;
        newUpgrade.upgradeIcons = this.upgradeIcons;

        return newUpgrade;
    }
}

/// <summary>
/// Simple levels are bought one after another; CustomLvl categories use the selectable button.
/// </summary>
public enum UpgradeLvlUpType
{
    Simple,
    CustomLvl
}

public enum UpgradeButtonStatus
{
    Bought,
    AvailableForBuy,
    Locked
}

[System.Serializable]
public class ListOfUpgradeButtonLists
{
    /// <summary>
    /// One button list per category, wrapped in a class so Unity can serialize the nested list.
    /// </summary>
    public List<UpgradeButton> upgradeButtons = new List<UpgradeButton>();
}

[System.Serializable]
public class UpgradeIcons
{
    public Sprite iconOn;
    public Sprite iconOff;
}

public class ShopCore : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake; ShopUIController reads it in Start, after Awake has built every item's
    /// upgrades.
    /// </summary>
    public static ShopCore Instance;

    public List<Upgrade> upgradeList = new List<Upgrade>();//!Список наших апгрейдов

    public List<ShopItem> shopItems = new List<ShopItem>();//!Список наших объектов магазина

    private void Awake()
    {
        Instance = this;

        InitUpgrades();
    }

    private void Start()
    {

    }

    void InitUpgrades()
    {
        foreach (ShopItem item in shopItems.ToArray())
        {
            item.Init(upgradeList);
        }
    }

    public List<int> GetResultIndexesByIndex(int index)
    {
        return shopItems[index].GetResultIndexes();
    }

    public ShopItem GetShopItemByIndex(int index)
    {
        return shopItems[index];
    }
}
