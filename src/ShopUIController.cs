/*
 * Extends the item selector with an upgrade shop. On Start it builds one category button per
 * upgrade template and one upgrade button per level, either from prefabs or from buttons already
 * placed in the scene. It then binds every button to the ShopItem at the current levelIndex.
 * Switching items, unlocking a LockItem or calling RepaintUpgradeButtons rebinds all buttons to
 * the selected item. The shop panel stays hidden while the selected LockItem is not available.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShopUIController : SelectScript
{
    public static ShopUIController Instance;

    [Header("Shop settings")]
    public bool useShopItemsGenerator = true;

    public GameObject categoryContainer;
    public GameObject categoryButtonPrefab;
    public GameObject upgradeButtonSimplePrefab;
    public GameObject upgradeButtonSelectablePrefab;
    public List<CategoryButton> categoryButtons = new List<CategoryButton>(0);
    public List<ListOfUpgradeButtonLists> upgradeButtons = new List<ListOfUpgradeButtonLists>();

    private LockItem currentLockItem;

    private ShopCore shopCore;

    private void OnEnable()
    {
        LockItem.OnLockItemUnlock += ShowShop;
    }

    private void OnDisable()
    {
        LockItem.OnLockItemUnlock -= ShowShop;
    }

    private void Awake()
    {
        base.Awake();
        Instance = this;
    }

    private void Start()
    {
        base.Start();
        // ShopCore fills Instance in its own Awake, which has run by the time Start is called.
        shopCore = ShopCore.Instance;
        BuildShopUI();
        UpdateUpgradeButtons();
    }

    void BuildShopUI()
    {
        // Categories are counted in template order, so category buttons and the upgradeButtons
        // lists line up with upgradeList indexes.
        int categoryIndex = 0;
        foreach (Upgrade categoryProfile in shopCore.upgradeList.ToArray())
        {
            UIGrid parentGrid;
            if (useShopItemsGenerator)
            {
                GameObject categoryButtonSpawn = NGUITools.AddChild(categoryContainer, categoryButtonPrefab);
                parentGrid = categoryButtonSpawn.GetComponentInChildren<UIGrid>();

                CategoryButton categoryButton = categoryButtonSpawn.GetComponent<CategoryButton>();
                categoryButton.SetIcon(shopCore.upgradeList[categoryIndex].categoryIcon);
                categoryButtons.Add(categoryButton);

                // A new inner list per category lets the level loop below append this category's
                // buttons at upgradeButtons[categoryIndex].
                upgradeButtons.Add(new ListOfUpgradeButtonLists());
            }
            else
            {
                // Without the generator, categoryButtons and upgradeButtons must already hold one
                // entry per category and one button per level, set in the Inspector.
                parentGrid = categoryButtons[categoryIndex].GetComponentInChildren<UIGrid>();
                categoryButtons[categoryIndex].SetIcon(shopCore.upgradeList[categoryIndex].categoryIcon);
            }

            // One button per level from 0 to maxLvl-1, so maxLvl 5 gives five buttons.
            for (int upgradeLvl = 0; upgradeLvl < shopCore.upgradeList[categoryIndex].maxLvl; upgradeLvl++)
            {
                UpgradeButton thisUpgrade;
                if (useShopItemsGenerator)
                {
                    GameObject curPrefab = upgradeButtonSimplePrefab;
                    // CustomLvl categories get the selectable prefab; Simple ones keep the plain
                    // prefab.
                    if (shopCore.upgradeList[categoryIndex].lvlUpType == UpgradeLvlUpType.CustomLvl)
                    {
                        curPrefab = upgradeButtonSelectablePrefab;
                    }
                    GameObject upgradeButtonSpawn = NGUITools.AddChild(parentGrid.gameObject, curPrefab);
                    thisUpgrade = upgradeButtonSpawn.GetComponent<UpgradeButton>();
                }
                else
                {
                    thisUpgrade = upgradeButtons[categoryIndex].upgradeButtons[upgradeLvl];
                }
                // Buttons are first bound to the ShopItem matching the item the selector shows.
                thisUpgrade.InitLockItem(categoryIndex, upgradeLvl, shopCore.shopItems[levelIndex]);

                if (useShopItemsGenerator)
                {
                    upgradeButtons[categoryIndex].upgradeButtons.Add(thisUpgrade);
                }
            }

            // The grid is repositioned after all its buttons exist, and the category grid after
            // all categories.
            parentGrid.Reposition();
            categoryIndex++;
        }

        categoryContainer.GetComponent<UIGrid>().Reposition();
    }

    void UpdateShopVisibility()
    {
        if (currentLockItem != null)
        {
            // The object two levels above the category container is what gets hidden, so the whole
            // shop disappears while the selected item is not available.
            categoryContainer.transform.parent.parent.gameObject.SetActive(currentLockItem.available);
        }
        else
        {
            categoryContainer.transform.parent.parent.gameObject.SetActive(true);
        }
    }

    void ShowShop()
    {
        UpdateShopVisibility();
        // Called when a LockItem unlocks: refreshes visibility and rebinds the buttons with their
        // submenus reset.
        RepaintUpgradeButtons(true);
    }

    public override void SwitchLeft()
    {
        base.SwitchLeft();
        UpdateUpgradeButtons();
    }

    public override void SwitchRight()
    {
        base.SwitchRight();
        UpdateUpgradeButtons();
    }

    void SelectCurrentLockItem()
    {
        // An item without a LockItem leaves currentLockItem null, and the shop is then shown.
        currentLockItem = items[levelIndex].GetComponent<LockItem>();
    }

    void UpdateUpgradeButtons()
    {
        SelectCurrentLockItem();
        UpdateShopVisibility();
        RepaintUpgradeButtons(true);
    }

    public void RepaintUpgradeButtons(bool closeSubmenu = false)
    {
        // Every choice and purchase ends here, so the level reads the chosen vehicle's levels.
        GameSettings.UpdateUpgradeLvls();
        // Nothing is rebound while the category container is inactive; ResetSubmenu snaps each
        // submenu shut without animating.
        if (categoryContainer.activeSelf)
        {
            for (int categoryIndex = 0; categoryIndex < categoryButtons.Count; categoryIndex++)
            {
                if (closeSubmenu)
                {
                    categoryButtons[categoryIndex].ResetSubmenu();
                }

                foreach (UpgradeButton upgradeButtonItem in upgradeButtons[categoryIndex].upgradeButtons.ToArray())
                {
                    // The button's itemIndex goes in the level slot that got upgradeLvl in
                    // BuildShopUI, so each button keeps its category and level but reads the newly
                    // selected ShopItem.
                    upgradeButtonItem.InitLockItem(categoryIndex, upgradeButtonItem.itemIndex, shopCore.shopItems[levelIndex]);
                }
            }
        }
    }
}
