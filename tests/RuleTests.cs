using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;
using ZALVITIA;

/// <summary>
/// The rules that the jobs rest on, each on a path that no job test takes.
/// </summary>
public class RuleTests : GameTest
{
    [Fact]
    public void BestTime_FirstRunSets_SlowerKeeps_FasterBeats_AndAnotherLevelIsAdded()
    {
        Do("wait 6");
        StatManager manager = StatManager.manager;
        void Complete(float time)
        {
            manager.GetComponent<Timer>().timerAmount = time;
            manager.LevelComplete();
        }
        Complete(10);
        Assert.True(manager.newBestTime);
        Complete(12);
        Assert.False(manager.newBestTime);
        Assert.Equal(10, manager.container.LevelList.Single().BestTime);
        Complete(8);
        Assert.True(manager.newBestTime);
        Assert.Equal(8, manager.container.LevelList.Single().BestTime);
        Do("click Play", "click Level1", "click Load", "wait 1.1");
        Complete(20);
        Assert.True(manager.newBestTime);
        Assert.Equal(new[] { (2, 8f), (3, 20f) }, manager.container.LevelList.Select(l => (l.levelID, l.BestTime)));
    }

    [Fact]
    public void SaveFileHoldingAnotherType_IsRefused()
    {
        using (FileStream file = File.Create(Path.Combine(folder, StatContainer.fileName)))
        {
            new BinaryFormatter().Serialize(file, new System.Collections.Generic.List<string> { "level" });
        }
        Restart();
        Do("wait 0.1");
        Assert.Empty(StatManager.manager.container.LevelList);
        Assert.Contains(Host.Log, line => line.StartsWith("SerializationException"));
    }

    [Fact]
    public void ChangeLevel_ZeroLoadsTheNextScene_AndAnUnknownLevelFallsBackToScene0()
    {
        Do("wait 6");
        StatManager first = StatManager.manager;
        first.StartCoroutine(LoadScreen.ChangeLevel(0));
        Do("wait 1.1");
        Assert.Equal(3, Application.loadedLevel);
        first.StartCoroutine(LoadScreen.ChangeLevel(9));
        Do("wait 1");
        Assert.Equal(0, Application.loadedLevel);
        Do("wait 0.02");
        //The preload scene's new manager gives way to the one kept across scenes.
        Assert.Same(first, Assert.Single(Object.FindObjectsOfType<StatManager>()));
    }

    [Fact]
    public void Explosion_IsSilentWithSoundEffectsOff()
    {
        ToLevel1();
        Do("touch Ball Killbox", "wait 0.1");
        AudioSource explosion = Get<AudioSource>("explosion(Clone)");
        Assert.False(explosion.enabled);
        Assert.False(explosion.playing);
    }

    [Fact]
    public void MaxLevel_IsNeverLowered()
    {
        Constants.setMaxLevel(4);
        Constants.setMaxLevel(3);
        Assert.Equal(4, PlayerPrefs.GetInt(Constants.MaxLevelKey));
    }
}
