/*
 * Each job from the shared job list is played through the same text commands a player session
 * uses: wait, click, axis, touch, leave and screen. The tests then check the loaded scene index,
 * the objects that can be found, label texts, audio and particle state, rigidbody values and the
 * saved files. GameTest gives every test a fresh host and its own data folder. Restart inside a
 * test starts the game again over that same folder, which is how the tests show that settings and
 * stats survive a new start. Time.deltaTime is a fixed 0.02 s in the stubs, so the waits here land
 * on known frames.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using ZALVITIA;

/// <summary>
/// One test a job of shared/jobs.md, played as a player would.
/// </summary>
public class JobTests : GameTest
{
    [Fact]
    public void Start_HandsOverToTheSplashImagesThenTheMenu_FadingOutAndIn()
    {
        // The checkpoints add up along the timeline: 0.5 s is halfway through the first fade-in
        // (alpha 0.5), 3 s shows Studio in place of Logo, 4.8 s is during the fade-out, and 6 s is
        // in scene 2. That total is why other tests open with wait 6.
        Do("wait 0.5");
        Assert.Equal(1, Application.loadedLevel);
        Assert.NotNull(Find("Logo"));
        Assert.Equal(0.5f, FadeAlpha(), 2);
        Do("wait 2.5");
        Assert.Null(Find("Logo"));
        Assert.NotNull(Find("Studio"));
        Do("wait 1.8");
        Assert.True(FadeAlpha() > 0.5f);
        Do("wait 1.2");
        Assert.Equal(2, Application.loadedLevel);
        Assert.NotNull(Find("Main"));
    }

    [Fact]
    public void Menu_ButtonsShowTheirPanel_AndClickSoundsOnlyWithSoundEffectsOn()
    {
        Do("wait 6", "click Play");
        Assert.NotNull(Find("Levels"));
        Assert.Null(Find("Main"));
        // The UI sound stays silent at first because sound effects read Off when nothing is saved.
        Assert.False(Get<AudioSource>("UISound").playing);
        Do("click LevelsBack", "click Settings", "click Sound", "click SettingsBack");
        Assert.NotNull(Find("Main"));
        // SoundText is gone once the settings panel is left, and the SettingsBack click after
        // turning Sound on is heard.
        Assert.Null(Find("SoundText"));
        Assert.True(Get<AudioSource>("UISound").playing);
    }

    [Fact]
    public void SoundSettings_ToggleTheirTexts_AndAreReadBackAtTheNextStart()
    {
        Do("wait 6", "click Settings");
        // These defaults are what a data folder with nothing saved gives.
        Assert.Equal("Sound Effects: Off", TextOf("SoundText"));
        Assert.Equal("Music: Off", TextOf("MusicText"));
        Do("click Sound", "click Music");
        Assert.Equal("Sound Effects: On", TextOf("SoundText"));
        Assert.Equal("Music: On", TextOf("MusicText"));
        // Restart keeps the same folder, so the toggles read back On here only if they were
        // written out.
        Restart();
        Do("wait 6", "click Settings");
        Assert.Equal("Sound Effects: On", TextOf("SoundText"));
        Assert.Equal("Music: On", TextOf("MusicText"));
    }

    [Fact]
    public void Music_PlaysTheNextTrackAtEachSceneLoad_RoundAgain_AndStopsWhenTurnedOff()
    {
        Do("wait 6", "click Settings", "click Music");
        AudioSource music = StatManager.manager.GetComponent<AudioSource>();
        Assert.True(music.playing);
        Assert.Equal("Music/Track1", music.clip.name);
        Do("click Music");
        Assert.False(music.playing);
        // The 1.1 s wait covers the roughly one-second fade after Load and then the scene load, as
        // in the level-select test, where 0.5 s is mid-fade and 1.1 s is in the new scene.
        Do("click Music", "click SettingsBack", "click Play", "click Level1", "click Load", "wait 1.1");
        Assert.Equal("Music/Track2", music.clip.name);
        Restart();
        //The preload scene keeps Track1, which Awake started; the splash gets Track2.
        music = StatManager.manager.GetComponent<AudioSource>();
        Assert.Equal("Music/Track1", music.clip.name);
        Do("wait 0.1");
        Assert.Equal("Music/Track2", music.clip.name);
    }

    [Fact]
    public void Volume_IsTheSavedAudioVolumeTimesTheSourceVolume()
    {
        // The value is saved to the file and the game is restarted, so it arrives the way a
        // setting from an earlier run would.
        PlayerPrefs.SetString("AudioVolume", "0.5");
        PlayerPrefs.Save();
        Restart();
        Do("wait 6");
        Assert.Equal(0.5f, Get<AudioSource>("UISound").volume);
    }

    [Fact]
    public void BallMaterial_IsPutOnTheBall_ScrollsOnlyForLava_AndIsUsedInLevelsAfterARestart()
    {
        // The 0.5 s wait gives the scroller 25 frames of Update. A positive x offset therefore
        // shows it ran while Lava was chosen.
        Do("wait 6", "click Materials", "click Lava", "wait 0.5");
        Material lava = Get<Renderer>("Ball").material;
        Assert.Equal("Lava", lava.name);
        Assert.True(Get<ScrollingUVs_Layers>("Ball").enabled);
        Assert.True(lava.mainTextureOffset.x > 0);
        Do("click Default");
        Assert.Equal("Default", Get<Renderer>("Ball").material.name);
        Assert.False(Get<ScrollingUVs_Layers>("Ball").enabled);
        // Lava is picked again so that the restart below has it saved.
        Do("click Lava");
        Restart();
        ToLevel1();
        Assert.Equal("Lava", Get<Renderer>("Ball").material.name);
    }

    [Fact]
    public void LevelSelect_ShowsTheBestTimeOrZero_AndLoadFadesOutAndLoadsTheLevel()
    {
        Do("wait 6", "click Play", "click Level1");
        Assert.Equal("0", TextOf("BestTime"));
        // The stat is added for scene 4. Level1 must still read 0 and Level2 must show it, so the
        // Level1 button maps to scene 3 and Level2 to scene 4. The 65 s value prints as 1:05.
        StatManager.manager.container.LevelList.Add(new LevelStat { levelID = 4, BestTime = 65 });
        Do("click SelectedBack", "click Level1");
        Assert.Equal("0", TextOf("BestTime"));
        Do("click SelectedBack", "click Level2");
        Assert.Equal("1:05", TextOf("BestTime"));
        Assert.Equal(4, Get<LevelButton>("Load").levelIndex);
        Do("click Load", "wait 0.5");
        Assert.InRange(FadeAlpha(), 0.5f, 0.99f);
        Do("wait 0.6");
        Assert.Equal(4, Application.loadedLevel);
    }

    [Fact]
    public void LevelStart_HidesTheFinish_HoldsTheBall_CountsDownWithTones_ThenRunsTheClock()
    {
        Do("wait 6");
        Do(SoundOn);
        // Load comes at 6 s. The countdown reads 3 at 2.2 s after Load, 2 at 3.2 s, 1 at 4.2 s and
        // START at 5.2 s, and only at START is the ball released.
        Do("click Play", "click Level1", "click Load", "wait 1.1");
        Assert.Null(Find("Finish"));
        Assert.True(Get<Rigidbody>("Ball").isKinematic);
        Assert.False(Get<PlayerMovement>("Ball").enabled);
        //Nothing saved: the default material.
        Assert.Equal("Default", Get<Renderer>("Ball").material.name);
        Do("wait 1.1");
        Assert.Equal("3", TextOf("CountDown"));
        Assert.True(Get<AudioSource>("CountDown").playing);
        Do("wait 1");
        Assert.Equal("2", TextOf("CountDown"));
        Do("wait 1");
        Assert.Equal("1", TextOf("CountDown"));
        Do("wait 1");
        Assert.Equal("START", TextOf("CountDown"));
        Assert.Equal("countdown-beep-single-E", Get<AudioSource>("CountDown").clip.name);
        Assert.False(Get<Rigidbody>("Ball").isKinematic);
        Assert.True(Get<PlayerMovement>("Ball").enabled);
        // The clock has run 2.2 s since START and reads 0:03. This matches TimerCalls, where 2.02
        // s of clock also reads 3.
        Do("wait 2.2");
        Assert.Null(Find("CountDown"));
        Assert.Equal("0:03", TextOf("TimeBox"));
    }

    [Fact]
    public void Rolling_InputPushesTheBall_SoundsFollowItsSpeed_AndItRidesAMovingPlatform()
    {
        ToLevel1(SoundOn);
        // Velocity is read after the axis returns to 0, so it checks what one second of push left
        // behind.
        Do("axis 1 0", "wait 1", "axis 0 0");
        Assert.Equal(10, Get<Rigidbody>("Ball").velocity.x, 3);
        Assert.True(Find("Ball").transform.position.x > 4);
        AudioSource rolling = Get<AudioSource>("RollingSound");
        Assert.True(rolling.playing);
        Assert.InRange(rolling.volume, 0.9f, 1f);
        Do("touch Ball Platform");
        PlayerMovement movement = Get<PlayerMovement>("Ball");
        Assert.True(movement.hittingSource.playing);
        Assert.Equal(1, movement.hittingSource.volume, 3);
        // Touching the platform puts the ball's parent under it. Transform then shifts children by
        // the same offset as the platform, and Vector3 equality allows 1e-5, so the two
        // displacements compare equal.
        Transform player = Find("Ball").transform.parent, platform = Find("Platform").transform;
        Vector3 playerStart = player.position, platformStart = platform.position;
        Do("wait 1");
        Assert.True(platform.position != platformStart);
        Assert.True(player.position - playerStart == platform.position - platformStart);
        Do("leave Ball Platform");
        Assert.Null(player.parent);
    }

    [Fact]
    public void Coins_CountAndGo_AndTheLastBringsTheFinishBack()
    {
        ToLevel1();
        // The 0.1 s wait lets the destroyed coin leave the scene before Find runs. Level1 has two
        // coins, and the finish returns only with the second.
        Do("touch Ball Coin1", "wait 0.1");
        Assert.Null(Find("Coin1"));
        Assert.Equal(1, StatManager.manager.GetComponent<LevelManager>().currentCoins);
        Assert.Null(Find("Finish"));
        Do("touch Ball Coin2");
        Assert.NotNull(Find("Finish"));
    }

    [Fact]
    public void Finish_ShowsTheResults_SavesTheStats_SendsAnalytics_AndUnlocksTheNextLevel()
    {
        ToLevel1();
        // The bumper touching the finish does not end the level. Only the ball does, which the
        // finish still being there shows.
        Do("touch Ball Coin1", "touch Ball Coin2", "touch Bumper Finish");
        Assert.NotNull(Find("Finish"));
        Do("touch Ball Finish");
        Assert.Equal("0:02", TextOf("CurrentTime"));
        Assert.Equal("0:02", TextOf("BestTime"));
        Assert.Equal("NEW BEST TIME!", TextOf("BestTimeLabel"));
        Assert.True(File.Exists(Path.Combine(folder, StatContainer.fileName)));
        // Level1 is scene 3 with a best time of 2 s, and the unlocked maximum is the next scene
        // index, 4.
        Assert.Contains("Analytics event Time_On_Level level_id=3, best_time=2", Host.Log);
        Assert.Equal(4, PlayerPrefs.GetInt(Constants.MaxLevelKey));
    }

    [Fact]
    public void SavedStats_AreReadBackAtTheNextStart_AndResetStatsDeletesTheFile()
    {
        ToLevel1();
        Do("touch Ball Coin1", "touch Ball Coin2", "touch Ball Finish");
        Restart();
        // The short wait after Restart lets the saved stats load before the list is read.
        Do("wait 0.1");
        LevelStat stat = Assert.Single(StatManager.manager.container.LevelList);
        Assert.Equal(3, stat.levelID);
        Assert.Equal(2, stat.BestTime);
        Do("wait 6", "click Settings", "click ResetStats");
        Assert.False(File.Exists(Path.Combine(folder, StatContainer.fileName)));
        Do("click SettingsBack", "click Play", "click Level1");
        Assert.Equal("0", TextOf("BestTime"));
    }

    [Fact]
    public void AfterALevel_NextReplayAndMenuLoadTheirScene_AndNextIsGoneOnTheLastLevel()
    {
        ToLevel1();
        Do("touch Ball Coin1", "touch Ball Coin2", "touch Ball Finish", "click Replay", "wait 1.1");
        Assert.Equal(3, Application.loadedLevel);
        Assert.NotNull(Find("Coin1"));
        // The 5 s waits outlast the 5.2 s countdown counted from Load, because 1.1 + 5 is 6.1 s.
        // Scene 4 needs only one coin and shows no Next, so it is the last level.
        Do("wait 5", "touch Ball Coin1", "touch Ball Coin2", "touch Ball Finish", "wait 0.1", "click Next", "wait 1.1");
        Assert.Equal(4, Application.loadedLevel);
        Do("wait 5", "touch Ball Coin1", "touch Ball Finish", "wait 0.1");
        Assert.Null(Find("Next"));
        Do("click ToMenu", "wait 1.1");
        Assert.Equal(2, Application.loadedLevel);
    }

    [Fact]
    public void Death_BlowsUpTheBall_AndRespawnsItTwoSecondsLaterWithTheChosenMaterial()
    {
        ToLevel1("click Materials", "click Lava", "click MaterialsBack", "click Settings", "click Sound", "click SettingsBack");
        Do("touch Ball Killbox", "wait 0.1");
        Assert.Null(Find("Ball"));
        Assert.True(Get<AudioSource>("explosion(Clone)").playing);
        // Still gone at 1.9 s and back at 2.1 s, so the respawn comes at about 2 s.
        Do("wait 1.8");
        Assert.Null(Find("Ball"));
        Do("wait 0.2");
        // The respawned player is a fresh copy of the Player object, placed at Respawn, with the
        // saved material reapplied.
        Assert.Equal("Player(Clone)", Find("Ball").transform.parent.gameObject.name);
        Assert.True(Find("Ball").transform.parent.position == Find("Respawn").transform.position);
        Assert.Equal("Lava", Get<Renderer>("Ball").material.name);
    }

    [Fact]
    public void Bumper_PushesTheBallAway_PlaysItsParticles_AndItsHitSound()
    {
        ToLevel1(SoundOn);
        Do("touch Ball Bumper");
        Assert.True(Get<Rigidbody>("Ball").velocity == new Vector3(0, 0, -10));
        Assert.True(Get<ParticleSystem>("BounceParticle(Clone)").playing);
        Assert.True(Get<AudioSource>("Bumper").playing);
    }

    [Fact]
    public void BoostPad_PushesTheBallRightForAsLongAsItIsInside()
    {
        ToLevel1();
        Do("touch Ball BoostPad", "wait 1");
        // One second inside the pad gives 50 along x. The same value after leaving shows the push
        // stops on leaving, since the stub Rigidbody has no drag.
        Assert.Equal(50, Get<Rigidbody>("Ball").velocity.x, 3);
        Do("leave Ball BoostPad", "wait 1");
        Assert.Equal(50, Get<Rigidbody>("Ball").velocity.x, 3);
    }

    [Fact]
    public void Flipper_ReversesItsMotorEachTimeTheBallEnters()
    {
        ToLevel1();
        HingeJoint hinge = Get<HingeJoint>("Flipper");
        Assert.Equal(-300, hinge.motor.targetVelocity);
        Assert.True(hinge.useMotor);
        Do("touch Ball Flipper");
        Assert.Equal(300, hinge.motor.targetVelocity);
        // Leaving first is needed so that the second touch counts as a new entry, which flips the
        // sign back.
        Do("leave Ball Flipper", "touch Ball Flipper");
        Assert.Equal(-300, hinge.motor.targetVelocity);
    }

    [Fact]
    public void MovingPlatform_TravelsBetweenItsStopPoints_WaitingAtEach()
    {
        // The platform is checked relative to Load: at 1.5 s it still waits at z 0, at 3 s it is
        // under way, at 4.5 s it waits at z 6, and at 7.5 s it is back at 0.
        Do("wait 6", "click Play", "click Level1", "click Load", "wait 1.5");
        Transform platform = Find("Platform").transform;
        Assert.Equal(0, platform.position.z);
        Do("wait 1.5");
        Assert.InRange(platform.position.z, 0.5f, 5.5f);
        Do("wait 1.5");
        Assert.Equal(6, platform.position.z, 3);
        Do("wait 3");
        Assert.Equal(0, platform.position.z, 3);
    }

    [Fact]
    public void Spinning_RotatorsTurnAboutTheirAxis_EitherWay()
    {
        ToLevel1();
        ZALVITIA.Rotator coin = Get<ZALVITIA.Rotator>("Coin2");
        coin.direction = -1;
        coin.upVec = new Vector3(1, 0, 0);
        Vector3 spinner = Find("Spinner").transform.euler, coinStart = coin.transform.euler;
        Do("wait 1");
        // Transform.Rotate wraps every angle into [0, 360), so the expected value is wrapped the
        // same way with % 360.
        Assert.Equal((spinner.y + 180) % 360, Find("Spinner").transform.euler.y, 2);
        Assert.Equal(coinStart.y, coin.transform.euler.y, 2);
        // A negative turn about x comes out wrapped into [0, 360), so it reads 305 rather than a
        // negative angle.
        Assert.Equal(305, coin.transform.euler.x, 2);
    }

    [Fact]
    public void TimerCalls_CountUpDownAndCoolDown_AndPrintAsMinutesAndSeconds()
    {
        Timer clock = null, timer = null;
        Host.Forget();
        // A one-scene game is built by hand so that the timers run without menus or levels.
        Host.AddScene("Clock", () =>
        {
            clock = Host.Add<Timer>(Host.Make("Clock"));
            clock.isTimeClock = true;
            timer = Host.Add<Timer>(Host.Make("Timer"));
            timer.timerAmount = 5;
        });
        Host.Start();
        // The extra 0.02 s is one frame past two seconds.
        Do("wait 2.02");
        Assert.Equal(3, clock.ReturnTime());
        timer.StartTimer(10);
        Do("wait 1");
        // Each reading here is one more than whole elapsed or set seconds: 2.02 s reads 3, 10 plus
        // 1 s reads 12, and a reset to 5 reads 6. 12 + 3 - 5 gives the 10 below.
        Assert.Equal(12, timer.ReturnTime());
        timer.StopTimer();
        Do("wait 1");
        Assert.False(timer.IsRunning());
        timer.AddTime(3);
        timer.MinusTime(5);
        Assert.Equal(10, timer.ReturnTime());
        timer.ResetTimer();
        timer.StartTimer();
        Assert.Equal(6, timer.ReturnTime());
        timer.StopTimer();
        timer.timerAmount = 2;
        timer.StartCoroutine(timer.StartCountDown());
        timer.StartCoroutine(timer.Cooldown(0.5f));
        Assert.True(timer.IsCoolingDown());
        Do("wait 2.02");
        // Counting down from 2 over 2.02 s reaches 0, and the 0.5 s cooldown has long ended.
        Assert.Equal(0, timer.ReturnTime());
        Assert.True(timer.IsCompleted());
        Assert.False(timer.IsCoolingDown());
        // 125 s is 2 minutes 5 seconds.
        Assert.Equal("2:05", timer.PrintTime(125));
    }

    [Fact]
    public void Screen_CameraIsLetterboxedOrPillarboxedTo16By9_AndTheFpsOverlayStays()
    {
        Do("screen 1440 1080", "wait 0.1");
        Rect rect = Get<UnityEngine.Camera>("Camera").rect;
        // A 1440x1080 screen is 4:3, narrower than 16:9. The height is (1440/1080)/(16/9) = 0.75,
        // centred with (1 - 0.75)/2 = 0.125 above and below.
        Assert.Equal(0.125f, rect.y, 3);
        Assert.Equal(0.75f, rect.height, 3);
        Assert.Equal((0f, 1f), (rect.x, rect.width));
        Do("screen 2520 1080", "wait 6");
        rect = Get<UnityEngine.Camera>("Camera").rect;
        // A 2520x1080 screen is 7:3, wider than 16:9. The width is (16/9)/(7/3) ≈ 0.762, centred
        // with x ≈ 0.119.
        Assert.Equal(0.119f, rect.x, 3);
        Assert.Equal(0.762f, rect.width, 3);
        Assert.Equal((0f, 1f), (rect.y, rect.height));
        Assert.NotNull(Find("FPS"));
        // A fixed 0.02 s frame gives 20.0 ms and 50 fps.
        Assert.Contains("label 20.0 ms (50 fps)", Host.Drawn);
    }
}
