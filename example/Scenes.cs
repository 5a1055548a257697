using UnityEngine;
using UnityStandardAssets.Utility;
using UnityStandardAssets.Vehicles.Car;

/// <summary>
/// The menu and level scenes, built in code as the engine would load them. Art and sounds are
/// blank placeholders.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Engine.Register("Menu", Menu);
        Engine.Register("Level", Level);
    }

    public static void Menu()
    {
        Node("GameSettings").AddComponent<GameSettings>();
        Rewards();
        var loading = Add<LoadingScreen>("LoadingScreen");
        loading.dontDestroy = true;
        loading.loadingScreen = Node("Screen", loading.gameObject);
        loading.loadingLabel = Add<UILabel>("Label", loading.loadingScreen);

        // Prefabs sit under an inactive holder, so only their copies wake.
        GameObject prefabs = Node("Prefabs", null, false);
        var category = Add<CategoryButton>("CategoryButton", prefabs);
        category.icon = category.gameObject.AddComponent<UI2DSprite>();
        category.subitems = Node("Subitems", category.gameObject);
        category.subitems.AddComponent<UIGrid>();
        category.tween = category.subitems.AddComponent<TweenPosition>();
        category.tween.duration = 0.5f;
        var upgrade = Add<UpgradeButton>("UpgradeButton", prefabs);
        upgrade.icon = upgrade.gameObject.AddComponent<UI2DSprite>();
        upgrade.priceLabel = Add<UILabel>("Price", upgrade.gameObject);

        // In the order that TrainGame.ApplyUpgrades reads them.
        var shop = Node("ShopCore").AddComponent<ShopCore>();
        foreach (string name in new[] { "Engine", "Seat", "Wheels", "Brake" })
        {
            var icons = new UpgradeIcons[3];
            for (int i = 0; i < icons.Length; i++)
                icons[i] = new UpgradeIcons { iconOn = Art(name + i + "On"), iconOff = Art(name + i + "Off") };
            shop.upgradeList.Add(new Upgrade { name = name, maxLvl = 3, basicUpgradePrice = 10, categoryIcon = Art(name), upgradeIcons = icons });
        }

        var screen = Node("UI").AddComponent<ShopUIController>();
        screen.openHelpOnStart = true;
        screen.helpContainer = Node("Help", screen.gameObject);
        screen.selectContainer = Node("Select", screen.gameObject);
        screen.gameContainer = Node("Game", screen.gameObject, false);
        screen.items = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            screen.items[i] = Node("Vehicle" + i, screen.selectContainer, false);
            var lockItem = screen.items[i].AddComponent<LockItem>();
            lockItem.itemIndex = i;
            lockItem.price = 100 * i;
            shop.shopItems.Add(new ShopItem { item = lockItem });
        }
        screen.categoryContainer = Node("Categories", Node("Scroll", Node("UpgradePanel", screen.selectContainer)));
        screen.categoryContainer.AddComponent<UIGrid>();
        screen.categoryButtonPrefab = category.gameObject;
        screen.upgradeButtonSimplePrefab = screen.upgradeButtonSelectablePrefab = upgrade.gameObject;

        var best = Add<LoadBestScore>("BestScore", screen.selectContainer);
        best.bestScore = best.gameObject.AddComponent<UILabel>();
        Add<LoadLevelOnClickAsync>("Play", screen.selectContainer).levelName = "Level";
        Add<Example_CategoryButtonSubmenuClose>("Examples").gameObject.AddComponent<Example_UpgradeButtonOnPress>();
    }

    public static void Level()
    {
        var audio = Node("Audio");
        audio.AddComponent<AudioSource>();
        audio.AddComponent<AudioPlayer>();
        Node("BestScore").AddComponent<BestScore>();
        Rewards();

        var game = Add<TrainGame>("TrainGame");
        game.isOneCarController = true;
        game.carDummy = Node("CarDummy", null, false);
        game.carDummy.tag = "Player";
        game.carDummy.AddComponent<Collider>();
        var car = game.carDummy.AddComponent<CarController>();
        var ai = game.carDummy.AddComponent<CarAIControl>();
        game.scene3D = Node("Scene3D", null, false);
        GameObject panels = Node("Car2D", null, false);
        game.carModels = new GameObject[2];
        game.car2D = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            game.carModels[i] = Node("Train" + i, game.scene3D, false);
            var panel = Add<CarItem>("Panel" + i, panels);
            panel.timeLabel = Add<UILabel>("Countdown", panel.gameObject);
            panel.speedLabel = Add<UILabel>("Speed", panel.gameObject);
            panel.seatsLabel = Add<UILabel>("Seats", panel.gameObject);
            game.car2D[i] = panel.gameObject;
            panel.gameObject.SetActive(false);
        }
        game.player = game.carModels[0];
        game.itemsSpeed = new[] { 20, 25 };
        game.passangers = new[] { Art("Passenger") };
        game.startEngine = Sound("EngineStart", 1f);
        game.pickUpItemSound = Sound("PickUp");
        game.leverOn = Art("LeverOn");
        game.leverOff = Art("LeverOff");
        game.fuel = 1f;
        game.factor = 0.002f;
        game.jerrycan = 0.3f;
        game.timeToGameOver = 30f;
        game.fuelFill = Add<UISlider>("Fuel");
        game.scoreUI = Add<UILabel>("Score");
        game.endGame = Node("EndGame", null, false);
        game.endScoreUI = Add<UILabel>("EndScore", game.endGame);
        game.fixedCamera = Camera("FixedCamera", true);
        game.orbitCamera = Camera("OrbitCamera", false);
        game.mapUI = Node("Map", null, false);
        game.ui2D = Node("UI2D", null, false);
        game.ui3D = Node("UI3D");

        var station = Add<PassengersGenerator>("Station");
        game.stations = new[] { station.gameObject };
        station.spawnPoints = new PickUpItemsSpawn[5];
        for (int i = 0; i < 5; i++)
        {
            var point = station.spawnPoints[i] = Add<PickUpItemsSpawn>("Point" + i, station.gameObject);
            point.manualSpawner = true;
            var item = Add<PickUpItem>(i < 4 ? "Passenger" : "Jerrycan", point.gameObject);
            item.gameObject.tag = item.gameObject.name;
            item.tagForPickUpItems = "Passenger";
            item.tagForFuel = "Jerrycan";
            item.useGlobalVariants = i < 4;
            item.variants = new[] { Art("Jerrycan") };
            item.renderer = item.gameObject.AddComponent<SpriteRenderer>();
            item.isMoved = item.isRotate = true;
            item.speed = 1f;
            item.transform.localPosition = new Vector3(i, 1.5f, 0f);
            item.ItemSpawn = point;
            point.itemModel = item.gameObject;
            item.gameObject.SetActive(false);
        }

        var train = Node("Train").AddComponent<Train>();
        train.carAI = ai;
        train.car = car;
        train.accelerationSprite = Controls("Throttle");
        train.breakSprite = Controls("Brake");
        train.doorButton = Controls("Doors");
        train.doorButtonTween = train.doorButton[0].uiSprite.gameObject.AddComponent<TweenColor>();
        train.timeLabel = Add<UILabel>("Elapsed");
        train.beepSound = Sound("Beep");
        train.leverSound = Sound("Lever");
        train.doorOpenSound = Sound("DoorOpen");
        train.doorCloseSound = Sound("DoorClose");

        var hud = Add<GameUIController>("HUD");
        hud.gearLabel = Add<UILabel>("Gear", hud.gameObject);
        hud.distanceLabel = Add<UILabel>("Distance", hud.gameObject);
        hud.speedometerSprite = Node("Needle", hud.gameObject).transform;
        hud.controlsContainer = Node("Controls", hud.gameObject, false);
        hud.accelerometerControls = Node("Accelerometer", hud.gameObject, false);
        hud.simpleControls = Node("Simple", hud.gameObject);

        Add<UI2DSprite>("Lever").gameObject.AddComponent<Lever>();
        var rudder = Add<Rudder>("Rudder");
        rudder.rudder = rudder.gameObject.AddComponent<UI2DSprite>();
        rudder.smooth = 5f;

        var fog = Add<FogTrigger>("FogZone");
        fog.gameObject.AddComponent<Renderer>();
        fog.fogColor = new Color(0.6f, 0.6f, 0.7f);
        fog.targetDensity = 0.05f;
        fog.changeTimeSpeed = 3f;

        GameObject bot = Node("Bot", Node("Prefabs", null, false));
        bot.AddComponent<CarController>();
        bot.AddComponent<CarAIControl>();
        bot.AddComponent<WaypointProgressTracker>();
        var traffic = Add<Traffic>("Traffic");
        traffic.isEnable = true;
        traffic.botsPrefabs = new[] { bot };
        var route = Add<WaypointRoute>("Route");
        route.gameObject.AddComponent<WaypointCircuit>();
        route.spawnPoints = new[] { Node("Spawn0", route.gameObject).transform, Node("Spawn1", route.gameObject).transform };
        route.itemPerRoute = 2;

        Add<LoadLevelOnClickAsync>("Back").levelName = "Menu";
    }

    static void Rewards()
    {
        Add<RewardedVideoController>("Rewards").itemRewardMultipliers = new[] { 2, 3 };
    }

    static GameObject Node(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        if (parent)
            go.transform.parent = parent.transform;
        go.SetActive(active);
        return go;
    }

    static T Add<T>(string name, GameObject parent = null) where T : Component, new()
    {
        return Node(name, parent).AddComponent<T>();
    }

    static GameObject Camera(string name, bool active)
    {
        GameObject go = Node(name, null, active);
        go.tag = "MainCamera";
        go.AddComponent<UnityEngine.Camera>();
        return go;
    }

    static ControlsUIButton[] Controls(string name)
    {
        return new[] { new ControlsUIButton { uiSprite = Add<UI2DSprite>(name), spriteOn = Art(name + "On"), spriteOff = Art(name + "Off") } };
    }

    static Sprite Art(string name) => new Sprite { name = name };

    static AudioClip Sound(string name, float length = 0.5f) => new AudioClip { name = name, length = length };
}
