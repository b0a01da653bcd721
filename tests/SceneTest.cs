using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine state is global, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on an empty engine, builds the few scene objects its scripts use and runs
/// frames as the engine would.
/// </summary>
public abstract class SceneTest
{
    private readonly StringWriter console = new StringWriter();

    protected SceneTest()
    {
        EngineHost.Reset();
        Console.SetOut(console);
    }

    /// <summary>What the scripts and stand-ins printed.</summary>
    protected string Printed => console.ToString();

    protected static GameObject Obj(string name, GameObject parent = null, string tag = "Untagged")
    {
        GameObject go = new GameObject(name) { tag = tag };
        go.transform.parent = parent?.transform;
        return go;
    }

    protected static T Add<T>(string name, GameObject parent = null) where T : Component, new()
    {
        return Obj(name, parent).AddComponent<T>();
    }

    protected static GameObject Hidden(string name, GameObject parent = null)
    {
        GameObject go = Obj(name, parent);
        go.SetActive(false);
        return go;
    }

    protected static void Frames(int count, float seconds = 0.1f)
    {
        for (int i = 0; i < count; i++)
        {
            EngineHost.Frame(seconds);
        }
    }

    /// <summary>
    /// The level's GameplayScript with its clock text, three game buttons, both dialogs, the two
    /// sounds and the AdMob script.
    /// </summary>
    protected static GameplayScript Level(float levelTime = 60)
    {
        GameplayScript gameplay = Add<GameplayScript>("Gameplay");
        gameplay.LevelTime = levelTime;
        gameplay.TimeText = Add<Text>("TimeText");
        gameplay.GameButtons = new[] { Obj("Steering"), Obj("Pedals"), Obj("Tilt") };
        gameplay.GameCompleteDialog = Hidden("GameCompleteDialog");
        gameplay.GameFailDialog = Hidden("GameFailDialog");
        Add<AudioSource>("LevelFailSound");
        Add<AudioSource>("LevelCompleteSound");
        Add<GoogleMobileAdsDemoScript>("AdMob");
        return gameplay;
    }

    protected static bool[] Shown(GameObject[] objects)
    {
        return Array.ConvertAll(objects, go => go.activeSelf);
    }
}
