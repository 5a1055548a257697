/*
 * Opens the menu scene through the SceneTest helpers and checks the shop: choosing a vehicle,
 * category submenus, buying upgrades, unlocking a vehicle, loading the level, and what PlayerPrefs
 * and GameSettings keep. Presses and clicks reach the components through SendMessage with
 * "OnPress" and "OnClick". Currency is added with AddCurrency(amount, -1) and read back with
 * GetCurrency to check each price paid. Calling Menu a second time reloads the scene, which shows
 * what persisted.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest
{
    /// <summary>
    /// The upgrade panel is the grandparent of categoryContainer. The tests check whether it is
    /// active to see if the shown vehicle can be upgraded.
    /// </summary>
    static GameObject Panel(ShopUIController shop) => shop.categoryContainer.transform.parent.parent.gameObject;

    static List<UpgradeButton> Buttons(ShopUIController shop, int category) => shop.upgradeButtons[category].upgradeButtons;

    [Fact]
    public void VehicleSelectWrapsAndRebindsTheUpgradePanel()
    {
        // With false, the menu opens on the help container instead of the vehicle select.
        ShopUIController shop = Menu(false);
        Assert.True(shop.helpContainer.activeSelf);
        Assert.False(shop.selectContainer.activeSelf);
        // Vehicle 1 gets level 2 in category 0 beforehand. Switching to it should then mark button
        // 1 as Bought and set slot 1 of ugradeLvls to 2.
        ShopCore.Instance.shopItems[1].SetUpgradeLvlByIndex(0, 2);

        // With two vehicles, SwitchLeft from 0 wraps to 1 and SwitchRight from 1 goes back to 0.
        // The locked vehicle 1 hides the panel.
        shop.SwitchLeft();
        Assert.Equal(1, GameSettings.carIndex);
        Assert.True(shop.items[1].activeSelf);
        Assert.False(shop.items[0].activeSelf);
        Assert.False(Panel(shop).activeSelf);
        Assert.Equal(UpgradeButtonStatus.Bought, Buttons(shop, 0)[1].status);
        Assert.Equal(2, GameSettings.ugradeLvls[1]);

        shop.SwitchRight();
        Assert.Equal(0, GameSettings.carIndex);
        Assert.True(Panel(shop).activeSelf);
        Assert.Equal(UpgradeButtonStatus.Locked, Buttons(shop, 0)[1].status);

        shop.Load();
        Assert.True(shop.gameContainer.activeSelf);
        Assert.False(shop.helpContainer.activeSelf);
        shop.Close();
        Assert.True(shop.selectContainer.activeSelf);
        Assert.False(shop.gameContainer.activeSelf);
    }

    /// <summary>
    /// SetIcon(null) keeps the current icon. Opening seat logs the close of engine, but engine
    /// stays active for a few frames and is shut only after 6. Pressing seat a second time closes
    /// it.
    /// </summary>
    [Fact]
    public void CategoryButtonsKeepOneSubmenuOpen()
    {
        ShopUIController shop = Menu();
        CategoryButton engine = shop.categoryButtons[0], seat = shop.categoryButtons[1];
        Assert.Equal("Seat", seat.icon.sprite2D.name);
        seat.SetIcon(null);
        Assert.Equal("Seat", seat.icon.sprite2D.name);

        engine.SendMessage("OnPress", true);
        Assert.True(engine.subitems.activeSelf);
        string log = Logged(() => seat.SendMessage("OnPress", true));
        Assert.Contains("Category Submenu Close!", log);
        Assert.True(seat.subitems.activeSelf);
        Assert.True(engine.active);
        Frames(6);
        Assert.False(engine.active);
        Assert.False(engine.subitems.activeSelf);

        seat.SendMessage("OnPress", true);
        Frames(6);
        Assert.False(seat.subitems.activeSelf);
    }

    /// <summary>
    /// Seat prices follow 10 + (n + 1)² × 10 for button n: 20, 50, 100. Buying button 0 takes 100
    /// down to 80 and saves level 1 under the vehicle-0 seat key. It also swaps the icon to
    /// Seat0On, unlocks button 1 and sets ugradeLvls[2], the seat slot.
    /// </summary>
    [Fact]
    public void BuyingAnUpgradePaysRaisesSavesAndRepaints()
    {
        ShopUIController shop = Menu();
        RewardedVideoController.Instance.AddCurrency(100, -1);
        List<UpgradeButton> seat = Buttons(shop, 1);
        Assert.Equal(new[] { "20", "50", "100" }, seat.ConvertAll(b => b.priceLabel.text));
        Assert.Equal("Seat0Off", seat[0].icon.sprite2D.name);

        shop.categoryButtons[1].SendMessage("OnPress", true);
        string log = Logged(() => seat[0].SendMessage("OnPress", true));

        Assert.Contains("categoryIndex: 1 | itemIndex: 0", log);
        Assert.Equal(80, RewardedVideoController.GetCurrency());
        Assert.Equal(1, PlayerPrefs.GetInt("ShopItem0_Seat_LVL"));
        Assert.Equal(UpgradeButtonStatus.Bought, seat[0].status);
        Assert.Equal("Seat0On", seat[0].icon.sprite2D.name);
        Assert.Equal(UpgradeButtonStatus.AvailableForBuy, seat[1].status);
        Assert.Equal(1, GameSettings.ugradeLvls[2]);
    }

    [Fact]
    public void TooLittleCurrencyOrALockedLevelBuysNothing()
    {
        ShopUIController shop = Menu();
        // 19 is one short of the first engine price of 20, and also too little to unlock vehicle
        // 1. Nothing changes and the panel stays hidden.
        RewardedVideoController.Instance.AddCurrency(19, -1);
        shop.categoryButtons[0].SendMessage("OnPress", true);
        Buttons(shop, 0)[0].SendMessage("OnPress", true);
        shop.SwitchRight();
        shop.items[1].SendMessage("OnClick");
        Assert.Equal(UpgradeButtonStatus.AvailableForBuy, Buttons(shop, 0)[0].status);
        Assert.False(shop.items[1].GetComponent<LockItem>().available);
        Assert.False(Panel(shop).activeSelf);

        shop.SwitchLeft();
        // Even with 1019, button 2 stays Locked at level 0, and the currency is untouched.
        RewardedVideoController.Instance.AddCurrency(1000, -1);
        shop.categoryButtons[0].SendMessage("OnPress", true);
        Buttons(shop, 0)[2].SendMessage("OnPress", true);
        Assert.Equal(UpgradeButtonStatus.Locked, Buttons(shop, 0)[2].status);
        Assert.Equal(1019, RewardedVideoController.GetCurrency());
    }

    [Fact]
    public void UpgradeLevelsStayInRangeAndAreSavedPerVehicle()
    {
        Menu();
        ShopItem second = ShopCore.Instance.shopItems[1];
        // Setting 9 and then upgrading still leaves level 3. The next price is 10 + 4 × 4 × 10 =
        // 170.
        second.SetUpgradeLvlByIndex(3, 9);
        second.UpgradeByIndex(3);
        Assert.Equal(3, second.GetUpgradeByIndex(3).lvl);
        Assert.Equal(10 + 4 * 4 * 10, second.GetUpgradeByIndex(3).currentUpgradePrice);
        second.DowngradeByIndex(0);
        Assert.Equal(0, second.GetUpgradeByIndex(0).lvl);
        second.SetUpgradeLvlByIndex(1, 1);

        // At level 1, button 0 is Bought, button 1 AvailableForBuy and button 2 Locked, and button
        // 2 would cost 100.
        Assert.Equal(10 + 3 * 3 * 10, second.GetUpgradeLvlPriceByIndex(1, 2));
        Assert.Equal(UpgradeButtonStatus.Bought, second.UpgradeLvlStatusByIndex(1, 0));
        Assert.Equal(UpgradeButtonStatus.AvailableForBuy, second.UpgradeLvlStatusByIndex(1, 1));
        Assert.Equal(UpgradeButtonStatus.Locked, second.UpgradeLvlStatusByIndex(1, 2));
        Assert.Equal(UpgradeButtonStatus.Locked, second.UpgradeLvlStatusByIndex(1));
        // The list starts with 1, which matches this vehicle's index in shopItems, and then gives
        // one level per category.
        Assert.Equal(new List<int> { 1, 0, 1, 0, 3 }, second.GetResultIndexes());

        // After the reload, vehicle 1 keeps level 3 while vehicle 0 stays at 0, so levels are
        // stored per vehicle.
        Menu();
        Assert.Equal(3, ShopCore.Instance.shopItems[1].GetUpgradeByIndex(3).lvl);
        Assert.Equal(0, ShopCore.Instance.shopItems[0].GetUpgradeByIndex(3).lvl);
    }

    [Fact]
    public void UnlockingAVehicleShowsItsUpgradesAndLasts()
    {
        ShopUIController shop = Menu();
        // Unlocking vehicle 1 costs 100 (150 leaves 50). The unlock survives a menu reload.
        RewardedVideoController.Instance.AddCurrency(150, -1);
        shop.SwitchRight();
        shop.items[1].SendMessage("OnClick");
        Assert.True(shop.items[1].GetComponent<LockItem>().available);
        Assert.True(Panel(shop).activeSelf);
        Assert.Equal(50, RewardedVideoController.GetCurrency());

        shop = Menu();
        shop.SwitchRight();
        Assert.True(Panel(shop).activeSelf);
    }

    [Fact]
    public void PlayShowsTheLoadingScreenWhileTheLevelLoads()
    {
        Menu();
        // The loading screen appears after one frame. After 10 more frames the label has gained a
        // dot, and by frame 21 the level exists. One frame later the screen is hidden and the
        // label is back to "Loading".
        GameObject.Find("Play").SendMessage("OnClick");
        Frames(1);
        Assert.True(LoadingScreen.Instance.loadingScreen.activeSelf);
        Frames(10);
        Assert.Equal("Loading.", LoadingScreen.Instance.loadingLabel.text);
        Frames(10);
        Assert.True(TrainGame.Instance);
        Frames(1);
        Assert.False(LoadingScreen.Instance.loadingScreen.activeSelf);
        Assert.Equal("Loading", LoadingScreen.Instance.loadingLabel.text);

        // With an empty level name, the Back click starts no load.
        GameObject.Find("Back").GetComponent<LoadLevelOnClickAsync>().levelName = "";
        GameObject.Find("Back").SendMessage("OnClick");
        Assert.False(Application.isLoadingLevel);
    }

    [Fact]
    public void BestScoreKeepsTheHigherRecord()
    {
        Menu();
        Frames(1);
        Assert.Equal("0", GameObject.Find("BestScore").GetComponent<UILabel>().text);

        TrainGame game = Level();
        // 42.7 is saved truncated to 42. The later 10 does not replace it, because only a higher
        // record is kept, and the menu then shows "42".
        game.currentDistance = 42.7f;
        game.SaveRecords();
        game.currentDistance = 10f;
        game.SaveRecords();
        Assert.Equal(42, PlayerPrefs.GetInt("BestScore"));

        Menu();
        Frames(1);
        Assert.Equal("42", GameObject.Find("BestScore").GetComponent<UILabel>().text);
    }

    [Fact]
    public void GameSettingsLastAcrossLoads()
    {
        // The GameSettings object is the same one after loading Level and returning, and it has
        // not been destroyed.
        Menu();
        GameSettings settings = GameSettings.Instance;
        Engine.LoadScene("Level");
        Menu();
        Assert.Same(settings, GameSettings.Instance);
        Assert.True(settings);

        ShopCore.Instance.shopItems[1].SetUpgradeLvlByIndex(0, 1);
        settings.SetCarIndex(1);
        GameSettings.UpdateUpgradeLvls();
        // ugradeLvls holds the car index first and then one level per category. Here that is
        // vehicle 1 with category 0 at level 1.
        Assert.Equal(new[] { 1, 1, 0, 0, 0 }, GameSettings.ugradeLvls);
        settings.SetLocationIndex(2);
        Assert.Equal(2, GameSettings.locationIndex);
    }
}
