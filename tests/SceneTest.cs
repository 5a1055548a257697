using System;
using System.IO;
using UnityEngine;
using Xunit;

// The tests share the engine stand-in's static state, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty scene and empty PlayerPrefs, with the example's scenes registered.
/// </summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        Engine.Reset();
        Scenes.Register();
    }

    protected static void Frames(int count, float seconds = 0.1f)
    {
        for (int i = 0; i < count; i++)
            Engine.Frame(seconds);
    }

    /// <summary>The menu once its generated buttons have started, moved on from the help screen to the select screen.</summary>
    protected static ShopUIController Menu(bool select = true)
    {
        Engine.LoadScene("Menu");
        Frames(1);
        if (select)
            ShopUIController.Instance.ShowSelect();
        Frames(1);
        return ShopUIController.Instance;
    }

    /// <summary>The level after the menu, which hands the chosen vehicle on; setup runs before Start.</summary>
    protected static TrainGame Level(Action<TrainGame> setup = null)
    {
        Menu();
        Engine.LoadScene("Level");
        setup?.Invoke(TrainGame.Instance);
        Engine.Frame(0.1f);
        return TrainGame.Instance;
    }

    /// <summary>Pulls the lever and waits out the start sound.</summary>
    protected static void StartRun(TrainGame game)
    {
        game.Engine();
        Frames(11);
    }

    /// <summary>A script on an object of its own, woken once setup has filled it in as a scene would.</summary>
    protected static T Build<T>(Action<T> setup) where T : MonoBehaviour, new()
    {
        var go = new GameObject(typeof(T).Name);
        go.SetActive(false);
        T script = go.AddComponent<T>();
        setup(script);
        go.SetActive(true);
        return script;
    }

    protected static GameObject Node(bool active = true)
    {
        var go = new GameObject();
        go.SetActive(active);
        return go;
    }

    protected static Collider Player()
    {
        return TrainGame.Instance.carDummy.GetComponent<Collider>();
    }

    protected static string Logged(Action action)
    {
        TextWriter console = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try { action(); }
        finally { Console.SetOut(console); }
        return log.ToString();
    }
}
