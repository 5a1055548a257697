/*
 * Loads the Level scene through the SceneTest helpers and checks the train game from start to end:
 * saved upgrades turning into car stats, the engine start, fuel burn and rewards, timed runs, cab
 * controls and doors, the HUD, station pickups, cameras and 2D mode. Each test gets its TrainGame
 * from Level, which can take a setup delegate, and advances the game with Frames. The results
 * therefore depend on how many frames pass between calls. What a run saves is read back through
 * PlayerPrefs and RewardedVideoController.GetCurrency.
 */
using UnityEngine;
using UnityStandardAssets.Vehicles.Car;
using Xunit;

public class LevelTests : SceneTest
{
    /// <summary>
    /// The upgrade levels are written before Level, and the asserts show that the scene reads them
    /// as it starts. For example, the expected top speed with engine level 2 is written as 20 × 85
    /// / 100 = 17.
    /// </summary>
    [Fact]
    public void DistanceRunAppliesUpgradesBurnsFuelAndEndsEmpty()
    {
        PlayerPrefs.SetInt("ShopItem0_Engine_LVL", 2);
        PlayerPrefs.SetInt("ShopItem0_Seat_LVL", 1);
        PlayerPrefs.SetInt("ShopItem0_Wheels_LVL", 1);
        PlayerPrefs.SetInt("ShopItem0_Brake_LVL", 3);
        TrainGame game = Level();
        Assert.Equal(20f * 85 / 100, game.carController.MaxSpeed, 3);
        Assert.Equal(840f, game.carController.m_BrakeTorque);
        Assert.Equal("Train0: 8", game.carItem.seatsLabel.text);
        Assert.Equal(60f, game.stations[0].GetComponent<PassengersGenerator>().itemChance);
        Assert.False(game.isStart);

        game.Engine();
        Assert.Equal("LeverOn", game.leverSprite.sprite2D.name);
        // The dummy car is hidden after 5 frames and shown again by frame 11, so the start
        // sequence has to finish between those two counts.
        Frames(5);
        Assert.False(game.carDummy.activeSelf);
        Frames(6);
        Assert.True(game.carDummy.activeSelf);
        // Break comes first to release the brake that a run starts with (the cab test shows speed
        // 0 under throttle alone), then Acceleration sets the train moving.
        Train.Instance.Break();
        Train.Instance.Acceleration();
        Frames(20);
        Assert.True(game.currentDistance > 0f);
        // Fuel starts at 1 and falls linearly with distance, and the fill bar shows the same
        // value.
        Assert.Equal(1f - game.currentDistance * game.factor, game.fuel, 3);
        Assert.Equal(game.fuel, game.fuelFill.value);

        // Fuel left at 0.001 runs out within two frames. Three pickups then give 120 (40 each),
        // both on the end screen and in the currency.
        game.countPickUpItems = 3;
        game.fuel = 0.001f;
        Frames(2);
        Assert.True(game.endGame.activeSelf);
        Assert.False(game.isStart);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal("You Earn: 120", game.endScoreUI.text);
        Assert.Equal(120, RewardedVideoController.GetCurrency());
        // A distance run saves the distance truncated to an int as BestScore.
        Assert.Equal((int)game.currentDistance, PlayerPrefs.GetInt("BestScore"));
    }

    /// <summary>
    /// SwitchRight on a new menu selects vehicle 1. Frames(1) lets the loaded Level start before
    /// TrainGame.Instance is read, and the second vehicle's speed works out to 25 × 70 / 100 =
    /// 17.5.
    /// </summary>
    [Fact]
    public void OpenShowsOnlyTheChosenVehicle()
    {
        Menu().SwitchRight();
        Engine.LoadScene("Level");
        Frames(1);
        TrainGame game = TrainGame.Instance;
        Assert.True(game.carModels[1].activeSelf);
        Assert.False(game.carModels[0].activeSelf);
        Assert.True(game.car2D[1].activeSelf);
        Assert.Equal(25f * 70 / 100, game.carController.MaxSpeed, 3);
    }

    /// <summary>
    /// 0.95 plus a jerrycan would go past a full tank, so fuel is capped at 1.
    /// </summary>
    [Fact]
    public void JerrycanFillsUpToAFullTank()
    {
        TrainGame game = Level();
        game.fuel = 0.95f;
        game.IncraseFuel();
        Assert.Equal(1f, game.fuel);
    }

    /// <summary>
    /// The setup delegate switches on timed mode with 65 s. With two pickups the score reads 40,
    /// and the currency at the end is 80, twice that.
    /// </summary>
    [Fact]
    public void TimedRunCountsDownAndEndsWithTheRewardAsRecord()
    {
        TrainGame game = Level(g => { g.isCollectedItem = true; g.timeToGameOver = 65f; });
        StartRun(game);
        game.countPickUpItems = 2;
        Frames(2);
        Assert.Equal("01:04", game.timerLabel.text);
        Assert.Equal("40", game.scoreUI.text);

        // 650 more frames use up the 65 s. The timer reads 00:00, not a negative time, and the
        // score of 40 becomes BestScore.
        Frames(650);
        Assert.True(game.endGame.activeSelf);
        Assert.Equal("00:00", game.timerLabel.text);
        Assert.Equal(40, PlayerPrefs.GetInt("BestScore"));
        Assert.Equal(80, RewardedVideoController.GetCurrency());
    }

    /// <summary>
    /// Break works as a toggle: the first press releases the brake (BrakeOff), and later presses
    /// apply it again or release it again.
    /// </summary>
    [Fact]
    public void CabControlsDriveTheTrainAndDoorsHoldThemBack()
    {
        TrainGame game = Level();
        Train train = Train.Instance;
        StartRun(game);
        train.Acceleration();
        Assert.Equal("ThrottleOn", train.accelerationSprite[0].uiSprite.sprite2D.name);
        Frames(5);
        Assert.Equal(0f, game.carSpeed);
        train.Break();
        Assert.Equal("BrakeOff", train.breakSprite[0].uiSprite.sprite2D.name);
        Frames(10);
        // The speed label shows CurrentSpeed × 3.6 truncated to an integer.
        Assert.Equal(((int)(game.carController.CurrentSpeed * 3.6f)).ToString(), train.speedlabel.text);
        Assert.Equal("00:00:02", train.timeLabel.text);

        // The doors refuse to open while the train moves. They open only after braking for 20
        // frames has stopped it.
        train.ToggleDoors();
        Assert.False(train.isDoorOpen);
        train.Break();
        Frames(20);
        train.ToggleDoors();
        Assert.True(train.isDoorOpen);
        Assert.Equal("DoorsOff", train.doorButton[0].uiSprite.sprite2D.name);
        Assert.True(train.doorButtonTween.enabled);

        // With the doors open, releasing the brake leaves the speed at 0. Closing them stops the
        // button tween and lets the train roll.
        train.Break();
        Frames(5);
        Assert.Equal(0f, game.carSpeed);
        train.ToggleDoors();
        Assert.False(train.doorButtonTween.enabled);
        Frames(5);
        Assert.True(game.carSpeed > 0f);
    }

    [Fact]
    public void HudFollowsTheRun()
    {
        TrainGame game = Level();
        GameUIController hud = GameUIController.Instance;
        StartRun(game);
        Frames(1);
        // Before moving, the gear label shows P and the needle sits at 132°.
        Assert.Equal("P", hud.gearLabel.text);
        Assert.Equal(132f, hud.speedometerSprite.localRotation.eulerAngles.z);

        Train.Instance.Break();
        Train.Instance.Acceleration();
        Frames(20);
        Assert.Equal((game.carGear + 1).ToString(), hud.gearLabel.text);
        // The needle angle is 132 − 4 × speed. At speed 100 it would be −268, but it stops at
        // −132, and a negative second argument to UpdateGearLabel shows R.
        Assert.Equal(132f - game.carSpeed * 4, hud.speedometerSprite.localRotation.eulerAngles.z, 3);
        Assert.Equal(((int)game.currentDistance).ToString(), hud.distanceLabel.text);
        hud.UpdateSpeedometer(100f);
        Assert.Equal(-132f, hud.speedometerSprite.localRotation.eulerAngles.z);
        hud.UpdateGearLabel(0, -1f);
        Assert.Equal("R", hud.gearLabel.text);

        hud.OpenControlsChooser();
        Assert.True(hud.controlsContainer.activeSelf);
        hud.CloseControlsChooser();
        Assert.False(hud.controlsContainer.activeSelf);
        hud.SelectAcceleration();
        Assert.True(hud.accelerometerControls.activeSelf);
        Assert.False(hud.simpleControls.activeSelf);
        hud.SelectSimpleControls();
        Assert.True(hud.simpleControls.activeSelf);
    }

    /// <summary>
    /// With chance 0, none of the 100 trigger rolls spawns anything. With chance 100, every spawn
    /// point shows its item.
    /// </summary>
    [Fact]
    public void StationsRerollByChanceAndPickUpOnlyAtAStandstillWithDoorsOpen()
    {
        TrainGame game = Level();
        PassengersGenerator station = game.stations[0].GetComponent<PassengersGenerator>();
        station.SetItemChance(0f);
        for (int roll = 0; roll < 100; roll++)
        {
            station.SendMessage("OnTriggerEnter", Player());
            Assert.All(station.spawnPoints, p => Assert.False(p.isSpawn));
        }
        station.SetItemChance(100f);
        station.SendMessage("OnTriggerEnter", Player());
        Assert.All(station.spawnPoints, p => Assert.True(p.itemModel.activeSelf));

        StartRun(game);
        // Spawn point 0 holds a passenger and point 4 a jerrycan. The jerrycan is switched to
        // automatic respawn after 1 s.
        PickUpItemsSpawn passenger = station.spawnPoints[0], jerrycan = station.spawnPoints[4];
        jerrycan.manualSpawner = false;
        jerrycan.timeToRespawn = 1f;
        // The passenger is not taken while the doors are closed. Once they open it is counted,
        // while the jerrycan only raises fuel from 0.5 into 0.7–0.9 and adds no pickup.
        passenger.itemModel.SendMessage("OnTriggerStay", Player());
        Assert.Equal(0, game.countPickUpItems);
        Train.Instance.ToggleDoors();
        passenger.itemModel.SendMessage("OnTriggerStay", Player());
        game.fuel = 0.5f;
        jerrycan.itemModel.SendMessage("OnTriggerStay", Player());
        Assert.Equal(1, game.countPickUpItems);
        Assert.InRange(game.fuel, 0.7f, 0.9f);
        Assert.False(passenger.itemModel.activeSelf);

        // The frame counts bracket the 1 s respawn: not respawned after 9 frames, respawned by
        // frame 12.
        Frames(9);
        Assert.False(jerrycan.isSpawn);
        Frames(3);
        Assert.True(jerrycan.isSpawn);
    }

    [Fact]
    public void PickUpItemsBobSpinAndFaceTheCamera()
    {
        TrainGame game = Level();
        PassengersGenerator station = game.stations[0].GetComponent<PassengersGenerator>();
        station.SetItemChance(100f);
        station.GenerateItems();
        StartRun(game);
        Transform item = station.spawnPoints[0].itemModel.transform;
        float start = item.position.y;
        Frames(2);
        Assert.True(item.position.y > start);
        Assert.True(item.localRotation.eulerAngles.y > 0f);
        Frames(10);
        // The bobbing stays between 1.25 and 1.85 in height.
        Assert.InRange(item.position.y, 1.25f, 1.85f);

        PickUpItem billboard = station.spawnPoints[1].itemModel.GetComponent<PickUpItem>();
        billboard.isBillBoard = true;
        // With the camera moved to z = −10, the billboard turns to face it, which shows as a y
        // rotation of 180°.
        game.fixedCamera.transform.position = new Vector3(1f, 1.5f, -10f);
        Frames(1);
        Assert.Equal(180f, billboard.renderer.transform.rotation.eulerAngles.y, 3);
    }

    [Fact]
    public void ViewsSwitchCamerasAndInterfaces()
    {
        TrainGame game = Level();
        Assert.True(game.ui3D.activeSelf);
        // The first SwitchCamera swaps the fixed camera for the orbit one and hides the 2D car.
        // With the default switchUI the 3D interface stays up. With Both, the next switch moves to
        // the 2D interface.
        game.SwitchCamera();
        Assert.False(game.fixedCamera.activeSelf);
        Assert.True(game.orbitCamera.activeSelf);
        Assert.False(game.car2D[0].activeSelf);
        Assert.True(game.ui3D.activeSelf);

        game.switchUI = TrainUIType.Both;
        game.SwitchCamera();
        Assert.True(game.ui2D.activeSelf);
        Assert.False(game.ui3D.activeSelf);

        // The map is shown only between press and release.
        game.MapButtonPress();
        Assert.True(game.mapUI.activeSelf);
        game.MapButtonRelease();
        Assert.False(game.mapUI.activeSelf);
        game.Close();
        Assert.False(game.scene3D.activeSelf);
    }

    /// <summary>
    /// In 2D mode the level waits with timeScale 0 until the run starts. A steering angle of 30°
    /// then brings the rudder to between −30° and −25° on z, with the sign reversed.
    /// </summary>
    [Fact]
    public void RudderTurnsWithTheSteeringIn2DMode()
    {
        TrainGame game = Level(g => g.is2dMode = true);
        Assert.Equal(0f, Time.timeScale);
        StartRun(game);
        Assert.Equal(1f, Time.timeScale);
        game.carController.CurrentSteerAngle = 30f;
        Frames(30);
        Transform rudder = GameObject.Find("Rudder").transform;
        Assert.InRange(rudder.localRotation.eulerAngles.z, -30f, -25f);
    }
}
