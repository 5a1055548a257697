using System;
using UnityEngine;

/// <summary>
/// Plays the menu and one run as a player would, printing what the screen shows after each step.
/// Levels, currency and the best score are saved between runs.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        UnityEngine.Random.InitState(3);
        Engine.LoadScene("Menu");
        Engine.Frame(0.5f);
        var shop = ShopUIController.Instance;
        Say($"Menu: help shown {shop.helpContainer.activeSelf}");
        shop.ShowSelect();
        Engine.Frame(0.5f);
        Say($"Select: best score {GameObject.Find("BestScore").GetComponent<UILabel>().text}, currency {RewardedVideoController.GetCurrency()}");
        ShowVehicle(shop);
        shop.SwitchRight();
        ShowVehicle(shop);
        shop.SwitchLeft();
        ShowVehicle(shop);

        GameObject.Find("Play").SendMessage("OnClick");
        while (!TrainGame.Instance)
            Frames(1, () => $"Loading screen shown {LoadingScreen.Instance.loadingScreen.activeSelf}: {LoadingScreen.Instance.loadingLabel.text}");
        Frames(1, () => $"Level: loading screen shown {LoadingScreen.Instance.loadingScreen.activeSelf}");

        TrainGame game = TrainGame.Instance;
        Train train = Train.Instance;
        Say($"{game.carItem.seatsLabel.text} seats, top speed {game.carController.MaxSpeed}, brake {game.carController.m_BrakeTorque}");
        game.Engine();
        Frames(3, () => $"Lever on {game.leverSprite.sprite2D == game.leverOn}, train running {game.carDummy.activeSelf}");
        train.Break();
        train.Acceleration();
        Frames(8, () => Dashboard(game));

        Say("Arriving at the station");
        game.stations[0].SendMessage("OnTriggerEnter", game.carDummy.GetComponent<Collider>());
        train.Break();
        while (game.carSpeed > 0f)
            Frames(1, () => Dashboard(game));
        train.ToggleDoors();
        foreach (PickUpItemsSpawn point in game.stations[0].GetComponent<PassengersGenerator>().spawnPoints)
            point.itemModel.SendMessage("OnTriggerStay", game.carDummy.GetComponent<Collider>());
        Say($"Doors open {train.isDoorOpen}: {game.countPickUpItems} passengers aboard, fuel {game.fuel:0.00}");
        train.ToggleDoors();
        train.Break();
        while (!game.endGame.activeSelf)
            Frames(20, () => Dashboard(game));
        Say($"Run over: {game.endScoreUI.text}, currency {RewardedVideoController.GetCurrency()}");

        GameObject.Find("Back").SendMessage("OnClick");
        while (!ShopUIController.Instance)
            Frames(1, () => "Loading");
        Engine.Frame(0.5f);
        shop = ShopUIController.Instance;
        shop.ShowSelect();
        Frames(1, () => $"Menu: best score {GameObject.Find("BestScore").GetComponent<UILabel>().text}, currency {RewardedVideoController.GetCurrency()}");
        shop.categoryButtons[0].SendMessage("OnPress", true);
        UpgradeButton next = shop.upgradeButtons[0].upgradeButtons.Find(b => b.status == UpgradeButtonStatus.AvailableForBuy);
        if (next)
            next.SendMessage("OnPress", true);
        ShowVehicle(shop);
    }

    static void ShowVehicle(ShopUIController shop)
    {
        GameObject panel = shop.categoryContainer.transform.parent.parent.gameObject;
        Say($"Vehicle {GameSettings.carIndex}: unlocked {shop.items[shop.levelIndex].GetComponent<LockItem>().available}, upgrades shown {panel.activeSelf}");
        if (panel.activeSelf)
            foreach (ListOfUpgradeButtonLists category in shop.upgradeButtons)
                Say("  " + string.Join(" | ", category.upgradeButtons.ConvertAll(b => $"{b.icon.sprite2D.name} {b.status} {b.priceLabel.text}")));
    }

    static string Dashboard(TrainGame game)
    {
        GameUIController hud = GameUIController.Instance;
        return $"{Train.Instance.speedlabel.text} km/h, gear {hud.gearLabel.text}, distance {hud.distanceLabel.text}, fuel {game.fuelFill.value:0.00}, time {Train.Instance.timeLabel.text}";
    }

    static void Frames(int count, Func<string> screen)
    {
        for (int i = 0; i < count; i++)
            Engine.Frame(0.5f);
        Say(screen());
    }

    static void Say(string line) => Console.WriteLine(line);
}
