using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the game's scenes on the stand-in, as the example does.
/// </summary>
static class Play
{
    // A fresh start; saved settings may be set after it, before a scene loads.
    public static void Reset()
    {
        Host.Reset();
        Scenes.Register();
    }

    public static void Load(string scene, int frames = 60)
    {
        SceneManager.LoadScene(scene);
        Host.Frames(frames);
    }

    // The main menu, then the level through its buttons, as a player starts a race.
    public static void Race()
    {
        Load(Scenes.MainMenu);
        StartRace();
    }

    public static void StartRace()
    {
        Click(Find<LevelSelectionButton>().GetComponent<Button>());
        Click(Scenes.playButton);
        Host.Frames(2);
    }

    // A scene of the test's own objects.
    public static void Scene(Action build)
    {
        Host.Reset();
        SceneManager.sceneLoaded += (scene, mode) => build();
        Load("Test", 2);
    }

    public static T Find<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    public static T[] FindAll<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectsOfType<T>();
    }

    public static void Click(Button button)
    {
        Assert.True(button.interactable);
        button.onClick.Invoke();
    }

    public static GameObject Car(int playerID)
    {
        return Array.Find(FindAll<CarID>(), c => c.playerID == playerID).gameObject;
    }
}
