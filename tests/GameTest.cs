using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the example's scenes by its commands, with a data folder of its own, and forgets everything afterwards.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string folder = Path.Combine(Path.GetTempPath(), "marble-tests", Guid.NewGuid().ToString());

    protected GameTest()
    {
        Host.Out = null;
        Restart();
    }

    protected void Restart()
    {
        Host.Forget();
        Scenes.Register(folder);
        Host.Start();
    }

    protected static void Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            Scenes.Command(command, TextWriter.Null);
        }
    }

    //To the menu, then the menu clicks given, then into Level1 until the clock has run for two seconds.
    protected static void ToLevel1(params string[] menuClicks)
    {
        Do("wait 6");
        Do(menuClicks);
        Do("click Play", "click Level1", "click Load", "wait 6.5");
    }

    protected static readonly string[] SoundOn = { "click Settings", "click Sound", "click SettingsBack" };

    protected static GameObject Find(string name) => Scenes.Find(name);

    protected static T Get<T>(string name) => Find(name).GetComponent<T>();

    protected static string TextOf(string name) => Get<Text>(name).text;

    protected static float FadeAlpha() =>
        float.Parse(Host.Drawn.First(d => d.StartsWith("texture fade")).Split(' ').Last(), CultureInfo.InvariantCulture);

    public void Dispose()
    {
        Host.Forget();
        Directory.Delete(folder, true);
    }
}
