/*
 * Checks the example world's scene scripts by building each on a fresh object or loading the
 * level, stepping frames of 0.1 s, and asserting on active flags, render settings and static
 * state. Tests that need the train go through Level, which passes through the menu first, and the
 * rest build scripts on their own. Static fields such as GameSettings.locationIndex and
 * FogTrigger.activeTrigger start clean only because the base constructor resets the engine before
 * each test.
 */
using UnityEngine;
using UnityStandardAssets.Utility;
using UnityStandardAssets.Vehicles.Car;
using Xunit;

public class WorldTests : SceneTest
{
    [Fact]
    public void LocationSelectWrapsAndOpensTheTrain()
    {
        TrainGame game = Level();
        GameObject[] locations = { Node(false), Node(false), Node(false) };
        // Build fills the fields while the object is inactive, and one frame lets Start run, which
        // hides the game container.
        Select select = Build<Select>(s => { s.items = locations; s.selectContainer = Node(); s.gameContainer = Node(); });
        Frames(1);
        Assert.False(select.gameContainer.activeSelf);

        // Left from index 0 wraps to the last of three, 2, and only that location is shown.
        select.SwitchLeft();
        Assert.Equal(2, GameSettings.locationIndex);
        Assert.True(locations[2].activeSelf);
        Assert.False(locations[0].activeSelf);
        // Right from 2 wraps back to 0 and hides location 2.
        select.SwitchRight();
        Assert.Equal(0, GameSettings.locationIndex);
        Assert.False(locations[2].activeSelf);

        // The game is closed first so that Load can be seen turning scene3D back on, and Close
        // reverses both containers.
        game.Close();
        select.Load();
        Assert.True(game.scene3D.activeSelf);
        Assert.True(select.gameContainer.activeSelf);
        Assert.False(select.selectContainer.activeSelf);
        select.Close();
        Assert.True(select.selectContainer.activeSelf);
        Assert.False(game.scene3D.activeSelf);
    }

    /// <summary>
    /// Each item starts with its parent container and both children hidden, so a test sees exactly
    /// what a switch turns on.
    /// </summary>
    static LevelItem Item(bool isCategory = false)
    {
        return new LevelItem { isCategory = isCategory, parentContainer = Node(false), childrenItems = new[] { Node(false), Node(false) } };
    }

    [Fact]
    public void MultiSelectSwitchesParentsChildrenAndContainers()
    {
        LevelItem[] items = { Item(), Item() };
        MultiSelect menu = Build<MultiSelect>(m =>
        {
            // With both flags set, Start shows item 0's container and each item's first child, and
            // hides help.
            m.isHelp = m.isSelect = true;
            m.gameContainer = Node();
            m.helpContainer = Node();
            m.selectItemContainer = Node();
            m.endGameContainer = Node(false);
            m.JoyStick = Node(false);
            m.menuItems = items;
        });
        Frames(1);
        Assert.True(items[0].parentContainer.activeSelf);
        Assert.True(items[1].childrenItems[0].activeSelf);
        Assert.False(menu.helpContainer.activeSelf);

        // Left from 0 wraps to 1 of two items and hides item 0's container.
        menu.SwitchLeftParent();
        Assert.Equal(1, menu.menuIndex);
        Assert.False(items[0].parentContainer.activeSelf);
        // Child steps act on the current item, 1: left from child 0 wraps to 1, and right wraps
        // back to 0.
        menu.SwitchLeftChild();
        Assert.True(items[1].childrenItems[1].activeSelf);
        Assert.False(items[1].childrenItems[0].activeSelf);
        menu.SwitchRightchild();
        Assert.Equal(0, items[1].childrenIndex);
        menu.SwitchRightParent();
        Assert.Equal(0, menu.menuIndex);

        menu.ShowHelpContainer();
        Assert.False(menu.selectItemContainer.activeSelf);
        menu.Load();
        Assert.True(menu.gameContainer.activeSelf);
        Assert.True(menu.JoyStick.activeSelf);
        Assert.False(menu.helpContainer.activeSelf);
        menu.ShowGameOver();
        Assert.True(menu.endGameContainer.activeSelf);
        Assert.False(menu.gameContainer.activeSelf);
        Assert.False(menu.selectItemContainer.activeSelf);
    }

    [Fact]
    public void CategoryModeOpensThePickedCategory()
    {
        // Item 0 is a category; after a child step on it and a parent step, the index lands on 2,
        // not 1, and only that item's container is shown.
        LevelItem[] items = { Item(true), Item(), Item() };
        MultiSelect menu = Build<MultiSelect>(m =>
        {
            m.gameContainer = Node();
            m.selectItemContainer = Node();
            m.menuItems = items;
        });
        menu.SwitchRightchild();
        menu.SwitchRightParent();
        Assert.Equal(2, menu.menuIndex);
        Assert.True(items[2].parentContainer.activeSelf);
        Assert.False(items[0].parentContainer.activeSelf);
        menu.SwitchLeftParent();
        Assert.True(items[0].parentContainer.activeSelf);
        Assert.False(items[2].parentContainer.activeSelf);
    }

    [Fact]
    public void FogZonesHandOverAndStopWithinFivePercent()
    {
        Level();
        FogTrigger first = GameObject.Find("FogZone").GetComponent<FogTrigger>();
        // The second zone gets its own renderer so Start hides it too, and a target density of
        // 0.2.
        FogTrigger second = Build<FogTrigger>(f => { f.gameObject.AddComponent<Renderer>(); f.targetDensity = 0.2f; });
        Frames(1);
        Assert.False(first.GetComponent<Renderer>().enabled);

        // Entering with the player's collider makes this zone active, and 300 frames of 0.1 s give
        // the fade time to finish.
        first.SendMessage("OnTriggerEnter", Player());
        Assert.Same(first, FogTrigger.activeTrigger);
        Frames(300);
        Assert.False(first.isColorChange);
        // Density stops inside 5% below the 0.05 target and then stays put over ten more frames.
        Assert.InRange(RenderSettings.fogDensity, 0.05f * 0.95f, 0.05f);
        Assert.Equal(0.6f, RenderSettings.fogColor.r, 2);
        float stopped = RenderSettings.fogDensity;
        Frames(10);
        Assert.Equal(stopped, RenderSettings.fogDensity);

        first.isColorChange = true;
        // A second zone taking over clears the first one's colour flag, so only one zone drives
        // the fog.
        second.SendMessage("OnTriggerEnter", Player());
        Assert.False(first.isColorChange);
        Assert.Same(second, FogTrigger.activeTrigger);
        Frames(300);
        Assert.InRange(RenderSettings.fogDensity, 0.19f, 0.21f);
    }

    [Fact]
    public void TrafficSpawnsBotsOnTheRouteUpToItsCount()
    {
        Level();
        WaypointRoute route = GameObject.Find("Route").GetComponent<WaypointRoute>();
        Assert.Single(route.itemList);
        GameObject bot = route.itemList[0];
        // One bot exists right after load, following this route's circuit.
        Assert.Same(route.GetComponent<WaypointCircuit>(), bot.GetComponent<WaypointProgressTracker>().circuit);
        Assert.Same(bot, bot.GetComponent<CarController>().gameObject);
        // By 51 frames, 5.1 s, a second bot has spawned, and after that the count holds at two.
        Frames(51);
        Assert.Equal(2, route.itemList.Count);
        Frames(100);
        Assert.Equal(2, route.itemList.Count);

        // RemoveItem drops the bot from the list at once; the next frame destroys it and spawns a
        // replacement.
        route.RemoveItem(bot);
        Assert.Single(route.itemList);
        Frames(1);
        Assert.False(bot);
        Assert.Equal(2, route.itemList.Count);

        // With traffic disabled, no replacement comes, so one bot is left.
        Traffic.Instance.isEnable = false;
        route.RemoveItem(route.itemList[0]);
        Frames(100);
        Assert.Single(route.itemList);
    }

    [Fact]
    public void OpenUrlOpensTheAndroidLinkOrHides()
    {
        OpenUrl button = Build<OpenUrl>(u => u.andoidURL = "market://details?id=train");
        Frames(1);
        // Opening the link writes "OpenURL: " and the address to the console, which Logged
        // captures.
        Assert.Contains("OpenURL: market://details?id=train", Logged(() => button.SendMessage("OnClick")));

        OpenUrl hidden = Build<OpenUrl>(u => u.android = false);
        Frames(1);
        Assert.False(hidden.gameObject.activeSelf);
    }

    [Fact]
    public void ParticlesRunOnRealTimeWhilePaused()
    {
        ParticleNoTimeScale particles = Build<ParticleNoTimeScale>(p =>
        {
            p.gameObject.AddComponent<ParticleSystem>();
            p.gameObject.AddComponent<ParticleSystemRenderer>();
        });
        Assert.Equal(1, particles.GetComponent<ParticleSystemRenderer>().sortingOrder);
        Frames(2);
        // At normal time scale the particle time stays 0; at scale zero, two real frames of 0.1 s
        // move it to 0.2.
        Assert.Equal(0f, particles.GetComponent<ParticleSystem>().time);
        Time.timeScale = 0f;
        Frames(2);
        Assert.Equal(0.2f, particles.GetComponent<ParticleSystem>().time, 3);
    }

    [Fact]
    public void FloatingScoreDriftsFadesAndIsDestroyed()
    {
        ScoreTextScript score = Build<ScoreTextScript>(s => s.gameObject.AddComponent<UILabel>());
        Frames(5);
        // After five frames the label has risen and faded to about 0.6, and by frame eleven it is
        // destroyed.
        Assert.InRange(score.GetComponent<UILabel>().alpha, 0.55f, 0.65f);
        Assert.True(score.transform.position.y > 0f);
        Frames(6);
        Assert.False(score);
    }

    [Fact]
    public void WaypointHidesItsMarkerAndLeverTurnsOn()
    {
        TrainGame game = Level();
        Waypoint waypoint = Build<Waypoint>(w => w.gameObject.AddComponent<Renderer>());
        Frames(1);
        Assert.False(waypoint.GetComponent<Renderer>().enabled);

        Assert.Same(GameObject.Find("Lever").GetComponent<UI2DSprite>(), game.leverSprite);
        // Pulling the lever swaps its sprite to LeverOn straight away.
        game.Engine();
        Assert.Equal("LeverOn", game.leverSprite.sprite2D.name);
    }
}
