// The start: does the host's part for the first scene (a GameObject with Initialization and its
// Slider), runs frames and prints the loading bar and the scene that gets loaded.
using System;
using System.Globalization;
using Stubs;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Host.BuildScenes.AddRange(new[] { "Init", "Menu" });
        new GameObject("GAv4").AddComponent<GoogleAnalyticsV4>();

        var boot = new GameObject("Initialization");
        var slider = boot.AddComponent<Slider>();
        var initialization = boot.AddComponent<Initialization>();
        initialization.logoTime = 2f;
        initialization.slider = slider;
        slider.onValueChanged.AddListener(value => Console.WriteLine("bar " + value.ToString("0.00", CultureInfo.InvariantCulture)));
        SceneManager.sceneLoaded += (scene, mode) => Console.WriteLine("loaded scene " + scene.buildIndex + " \"" + scene.name + "\"");

        for (int frame = 0; frame < 600 && SceneManager.GetActiveScene().buildIndex != Initialization.DEFAULT_SCENE_INDEX; frame++)
        {
            Host.Frame(0.1f);
        }
        Console.WriteLine("active scene: " + SceneManager.GetActiveScene().name);
    }
}
