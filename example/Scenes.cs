/*
 * Builds the game's scenes in code for the host and then drives them from typed commands. Register
 * must run before Host.Start, because Start loads whichever scene was registered first. The scene
 * builders put objects together with Host's Make and Add and with the helpers Canvas, Label,
 * Button and Trigger. Button records each button's action in clicks, and the click command replays
 * it later. Command splits a line into words and looks the argument names up among active objects.
 * Run then acts on the line, and Show and Describe print the live state.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using ZALVITIA;
using static UnityEngine.Host;

/// <summary>
/// The host's part: the resources and scenes of shared/scenes.md, their wired buttons, and the typed commands.
/// </summary>
public static class Scenes
{
    //What each button's onClick runs, as the inspector wires it.
    private static readonly Dictionary<GameObject, Action<GameObject>> clicks = new Dictionary<GameObject, Action<GameObject>>();
    /// <summary>
    /// Register fills this. Preload makes one PlayerMat for each entry and Menu makes one material
    /// button for each entry.
    /// </summary>
    private static readonly Dictionary<string, Material> materials = new Dictionary<string, Material>();

    /// <summary>
    /// Sets the data folder and registers the resources and scenes.
    /// </summary>
    public static void Register(string dataFolder)
    {
        Host.DataFolder = dataFolder;
        // Clearing the recorded actions lets Register run again without stale buttons. The
        // materials need no clear because the same two keys are overwritten.
        clicks.Clear();
        materials["Default"] = new Material("Default");
        materials["Lava"] = new Material("Lava");
        // AddPrefab runs Player once now to make a detached template. Level also calls Player
        // directly to put a live player into each level scene.
        Host.AddPrefab("Player", Player);
        Host.AddPrefab("explosion", () =>
        {
            GameObject explosion = Make("explosion");
            Add<ParticleSystem>(explosion);
            AudioSource sound = Add<AudioSource>(explosion, false);
            sound.clip = new AudioClip("explosion");
            sound.playOnAwake = true;
            Add<ExplosionAudioCheck>(explosion);
            return explosion;
        });
        Host.AddPrefab("BounceParticle", () =>
        {
            GameObject particle = Make("BounceParticle");
            Add<ParticleSystem>(particle);
            return particle;
        });
        foreach (string clip in new[] { "countdown-beep-single-E", "Music/Track1", "Music/Track2" })
        {
            Host.AddResource(clip, new AudioClip(clip));
        }
        // Registration order is the build order: Preload is index 0, which Host.Start loads, then
        // Splash 1, Menu 2, Level1 3 and Level2 4.
        Host.AddScene("Preload", Preload);
        Host.AddScene("Splash", Splash);
        Host.AddScene("Menu", Menu);
        Host.AddScene("Level1", () => Level(true));
        Host.AddScene("Level2", () => Level(false));
    }

    private static void Preload()
    {
        GameObject manager = Make("GameManager");
        Add<StatManager>(manager);
        Add<LevelManager>(manager);
        Add<Timer>(manager);
        Add<AudioManager>(manager);
        Add<AudioSource>(manager);
        Add<PlayerMatSelect>(manager).DefaultMaterial = materials["Default"];
        Add<LoadScreen>(manager).fadeOutTexture = new Texture2D("fade");
        foreach (string material in materials.Keys)
        {
            // Each PlayerMat is a child of the manager, named after its material plus "Material".
            // Menu's material buttons find it again by MaterialName.
            PlayerMat playerMat = Add<PlayerMat>(Make(material + "Material", parent: manager));
            playerMat.MaterialName = material;
            playerMat.Material = materials[material];
        }
        GameObject fps = Make("FPS");
        Add<FPSCounter>(fps);
        Add<DontDestroyOnLoad>(fps);
        Add<SplashScreenLoader>(Make("Loader"));
    }

    private static void Splash()
    {
        Camera();
        GameObject splash = Make("Splash");
        // Both images start inactive, and SplashImages receives them in the order Logo, Studio.
        Add<SplashImages>(splash).splashImages = new[] { "Logo", "Studio" }
            .Select(image => Add<BaseImage>(Make(image, parent: splash, active: false))).ToArray();
    }

    private static void Menu()
    {
        Camera();
        // The menu's ball has the player's tag and material but no Collider, Rigidbody or
        // PlayerMovement, unlike the ball that Player builds.
        GameObject ball = Make("Ball", "Player");
        Add<MeshRenderer>(ball).material = materials["Default"];
        Add<ScrollingUVs_Layers>(ball, false);
        UISound();
        // Five panels are made, and only Main starts active. panels[4] is LevelSelected, which has
        // no local variable.
        MainMenu menu = Canvas("Main", "Settings", "Materials", "Levels", "LevelSelected");
        GameObject main = menu.panels[0], settings = menu.panels[1], materialPanel = menu.panels[2], levels = menu.panels[3];
        Button(main, "Play", b => menu.onCommand("Levels"));
        Button(main, "Settings", b =>
        {
            // onCommand runs first, so the Settings panel and its two labels are already active
            // when FindUIText and Load run.
            menu.onCommand("Settings");
            Audio().FindUIText();
            Audio().Load();
        });
        Button(main, "Materials", b => menu.onCommand("Materials"));
        Add<SoundEffect>(Label(settings, "SoundText").gameObject);
        Add<MusicEffect>(Label(settings, "MusicText").gameObject);
        Button(settings, "Sound", b => Audio().ToggleUISound());
        Button(settings, "Music", b => Audio().ToggleUIMusic());
        Button(settings, "ResetStats", b => StatContainer.DeleteStats());
        Button(settings, "SettingsBack", b => menu.onCommand("Main"));
        foreach (string material in materials.Keys)
        {
            // The PlayerMat is looked up when the button is clicked, using the captured key. If no
            // PlayerMat has that name, First throws InvalidOperationException, and Command prints
            // it as one line.
            Button(materialPanel, material, b => UnityEngine.Object.FindObjectsOfType<PlayerMat>().First(m => m.MaterialName == material).setMaterial());
        }
        Button(materialPanel, "MaterialsBack", b => menu.onCommand("Main"));
        // levelIndex 3 and 4 are the build indexes that Register gives Level1 and Level2.
        Add<LevelButton>(Button(levels, "Level1", b => b.GetComponent<LevelButton>().dataLoad())).levelIndex = 3;
        Add<LevelButton>(Button(levels, "Level2", b => b.GetComponent<LevelButton>().dataLoad())).levelIndex = 4;
        Button(levels, "LevelsBack", b => menu.onCommand("Main"));
        Label(menu.panels[4], "BestTime", "BestTime");
        Add<LevelButton>(Button(menu.panels[4], "Load", b => b.GetComponent<LevelButton>().onClick(), "LoadLevel"));
        Button(menu.panels[4], "SelectedBack", b => menu.onCommand("Levels"));
    }

    /// <summary>
    /// Builds Level1 when first is true and the smaller Level2 otherwise. Level2 has one coin
    /// instead of two, its finish sits at x 6 instead of 9, and it has no bumper, boost pad,
    /// flipper, moving platform or spinner.
    /// </summary>
    private static void Level(bool first)
    {
        Camera();
        GameObject respawn = Make("Respawn", "Respawn");
        // Respawn is made at the origin, so the player starts there. Giving Respawn a position
        // moves the start.
        Player().transform.position = respawn.transform.position;
        // Trigger gives the coin a trigger collider. A touch between the ball and the coin
        // therefore sends OnTrigger messages, not OnCollision ones.
        Add<ZALVITIA.Rotator>(Trigger(Make("Coin1", "Pickup", position: new Vector3(3, 0, 0))));
        if (first)
        {
            Add<ZALVITIA.Rotator>(Trigger(Make("Coin2", "Pickup", position: new Vector3(6, 0, 0))));
        }
        GameObject finish = Trigger(Make("Finish", "Finish", position: new Vector3(first ? 9 : 6, 0, 0)));
        Add<Finish>(finish);
        Add<LevelUnlocker>(finish);
        Add<Killbox>(Trigger(Make("Killbox", position: new Vector3(0, -5, 0))));
        if (first)
        {
            GameObject bumper = Make("Bumper", position: new Vector3(0, 0, 3));
            // The bumper's collider is not a trigger. A touch between the ball and the bumper
            // therefore sends collision messages that carry a contact normal.
            Add<Collider>(bumper);
            Add<Bounce>(bumper).bounceForce = 10;
            (Add<AudioBumperCollision>(bumper).bumperHitSource = Add<AudioSource>(bumper)).clip = new AudioClip("bump");
            Boost boost = Add<Boost>(Trigger(Make("BoostPad", position: new Vector3(0, 0, -3))));
            boost.boostAmount = 50;
            boost.direction = Boost.Direction.Right;
            GameObject flipper = Trigger(Make("Flipper", position: new Vector3(-3, 0, 0)));
            HingeJoint hinge = Add<HingeJoint>(flipper);
            // Only targetVelocity is set. Show prints it on the flipper as "HingeJoint: motor
            // 300".
            hinge.motor = new JointMotor { targetVelocity = 300 };
            Add<Flipper>(flipper).hinge = hinge;
            GameObject platform = Make("Platform", "MovingPlatform", position: new Vector3(-6, 0, 0));
            Add<Collider>(platform);
            MovingPlatform moving = Add<MovingPlatform>(platform);
            // Stop1 is at the platform's own position, and Stop2 is six units along z from it.
            moving.stopPoint = new[] { Make("Stop1", position: new Vector3(-6, 0, 0)).transform, Make("Stop2", position: new Vector3(-6, 0, 6)).transform };
            moving.Speed = 3;
            moving.hasDelay = true;
            moving.delay = 1;
            // global:: selects the Rotator outside ZALVITIA; the coins use ZALVITIA.Rotator
            // instead.
            Add<global::Rotator>(Make("Spinner", position: new Vector3(0, 0, 6))).axis = global::Rotator.Axis.Y;
        }
        GameObject countDown = Make("CountDown");
        Add<Text>(countDown);
        Add<AudioSource>(countDown).clip = new AudioClip("beep");
        Add<CountDown>(countDown);
        Add<Text>(Make("TimeBox", "TimeBox"));
        UISound();
        // Canvas activates only a panel named Main, so this LevelSelected panel starts hidden.
        GameObject selected = Canvas("LevelSelected").panels[0];
        Label(selected, "BestTime", "BestTime");
        Label(selected, "CurrentTime", "CurrentTime");
        Label(selected, "BestTimeLabel", "BestTimeLabel");
        GameObject next = Button(selected, "Next", b => b.GetComponent<LevelButton>().NextLevel());
        Add<LevelButton>(next);
        Add<DisableIfNoNextLevel>(next);
        Add<LevelButton>(Button(selected, "Replay", b => b.GetComponent<LevelButton>().ReplayLevel()));
        Add<LevelButton>(Button(selected, "ToMenu", b => b.GetComponent<LevelButton>().onClick("Menu")));
    }

    private static GameObject Player()
    {
        GameObject player = Make("Player");
        GameObject ball = Make("Ball", "Player", player);
        Add<Collider>(ball);
        Add<Rigidbody>(ball);
        Add<MeshRenderer>(ball).material = materials["Default"];
        Add<ScrollingUVs_Layers>(ball, false);
        PlayerMovement movement = Add<PlayerMovement>(ball);
        movement.Speed = 500;
        (movement.hittingSource = Add<AudioSource>(ball)).clip = new AudioClip("hit");
        (movement.pickupSource = Add<AudioSource>(ball)).clip = new AudioClip("pickup");
        Add<Pickup>(ball);
        // The rolling sound sits on a sibling of the ball under the Player root, not on the ball
        // itself.
        Add<AudioSource>(Make("RollingSound", "RollingSound", player)).clip = new AudioClip("rolling");
        return player;
    }

    private static void Camera()
    {
        GameObject camera = Make("Camera");
        Add<UnityEngine.Camera>(camera);
        Add<AspectManager>(camera);
    }

    private static void UISound()
    {
        GameObject sound = Make("UISound", "UISound");
        Add<AudioSource>(sound).clip = new AudioClip("click");
        Add<AudioVolume>(sound);
    }

    //A canvas whose menu holds the named panels, only the first of which shows in the menu scene.
    private static MainMenu Canvas(params string[] panels)
    {
        GameObject canvas = Make("Canvas");
        MainMenu menu = Add<MainMenu>(canvas);
        // A panel is active only if it is named Main, whatever its position. For example, Level's
        // canvas, which holds only LevelSelected, has no active panel at first.
        menu.panels = panels.Select(p => Make(p, parent: canvas, active: p == "Main")).ToArray();
        return menu;
    }

    private static Text Label(GameObject panel, string name, string tag = "Untagged") => Add<Text>(Make(name, tag, panel));

    private static GameObject Button(GameObject panel, string name, Action<GameObject> onClick, string tag = "Untagged")
    {
        GameObject button = Make(name, tag, panel);
        Add<ClickEvent>(button);
        // The action is stored rather than attached. The click command calls
        // ClickEvent.OnPointerClick first and then this action, passing the button itself.
        clicks[button] = onClick;
        return button;
    }

    private static GameObject Trigger(GameObject gameObject)
    {
        Add<Collider>(gameObject).isTrigger = true;
        return gameObject;
    }

    /// <summary>
    /// The AudioManager is reached through StatManager.manager. If that is null when a settings
    /// button runs, Command prints a NullReferenceException line.
    /// </summary>
    private static AudioManager Audio() => StatManager.manager.GetComponent<AudioManager>();

    /// <summary>
    /// The active object of that name, or null.
    /// </summary>
    public static GameObject Find(string name) => Host.Objects.FirstOrDefault(g => g.name == name);

    /// <summary>
    /// Runs one typed command, echoed first.
    /// </summary>
    public static void Command(string line, TextWriter output)
    {
        // Echoing the raw line puts each command ahead of the output it causes.
        output.WriteLine("> " + line);
        // Runs of spaces give no empty words. A blank line gives no words, so Run's switch sees
        // null and prints "unknown command".
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // named[i] is the active object for words[i + 1], or null. For example, "touch Ball Coin9"
        // in Level2 gives named {Ball, null}, and missing becomes "Coin9", the first argument with
        // no active object.
        GameObject[] named = words.Skip(1).Select(Find).ToArray();
        string missing = words.Skip(1).Where((w, i) => named[i] == null).FirstOrDefault();
        try
        {
            // Any exception that reaches here becomes one line with its type name and message, and
            // the next command still runs. This covers a bad number, an unknown scene and a
            // failing click action.
            Run(words, named, missing, line, output);
        }
        catch (Exception ex)
        {
            output.WriteLine(ex.GetType().Name + ": " + ex.Message);
        }
    }

    private static void Run(string[] words, GameObject[] named, string missing, string line, TextWriter output)
    {
        switch (words.FirstOrDefault())
        {
            // The invariant culture makes "0.5" parse the same on every machine. For example,
            // "wait 1" plays 50 frames of 0.02 s.
            case "wait" when words.Length == 2:
                Host.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            case "axis" when words.Length == 3:
                Host.SetAxis("Horizontal", float.Parse(words[1], CultureInfo.InvariantCulture));
                Host.SetAxis("Vertical", float.Parse(words[2], CultureInfo.InvariantCulture));
                break;
            case "screen" when words.Length == 3:
                Host.SetScreen(int.Parse(words[1]), int.Parse(words[2]));
                break;
            case "show" when words.Length == 1:
                Show(output);
                break;
            case "click" when words.Length == 2:
                // Only active objects with a recorded action count. A label with the same name is
                // skipped, and a button on a hidden panel is not found.
                GameObject button = Host.Objects.FirstOrDefault(g => g.name == words[1] && clicks.ContainsKey(g));
                if (button == null)
                {
                    output.WriteLine("no active button named " + words[1]);
                    break;
                }
                // The click action receives the button itself. The level buttons use this to reach
                // their own LevelButton.
                button.GetComponent<ClickEvent>().OnPointerClick(new PointerEventData());
                clicks[button](button);
                break;
            // The when clauses are tried in order. With both names found, these cases act; with
            // one missing, the cases below print the first missing name. Any other word count
            // falls to default.
            case "touch" when words.Length == 3 && missing == null:
                Host.Touch(named[0], named[1]);
                break;
            case "leave" when words.Length == 3 && missing == null:
                Host.Leave(named[0], named[1]);
                break;
            case "touch" when words.Length == 3:
            case "leave" when words.Length == 3:
                output.WriteLine("no active object named " + missing);
                break;
            default:
                output.WriteLine("unknown command: " + line);
                break;
        }
    }

    /// <summary>
    /// Prints the active scene, its active objects with the state that the jobs change, and what OnGUI drew.
    /// </summary>
    private static void Show(TextWriter output)
    {
        // Prints both the legacy loadedLevel and the name of the SceneManager's active scene.
        output.WriteLine("scene " + Application.loadedLevel + " " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        foreach (GameObject g in Host.Objects)
        {
            output.WriteLine(g.name + " [" + g.tag + "] at " + g.transform.position + " rotation " + g.transform.euler);
            // Only components for which Describe returns text get a line under their object.
            foreach (string state in g.components.Select(Describe).Where(s => s != null))
            {
                output.WriteLine("  " + state);
            }
        }
        foreach (string drawn in Host.Drawn)
        {
            output.WriteLine("GUI " + drawn);
        }
    }

    private static string Describe(Component c)
    {
        // Only these component kinds report a state. An AudioSource or ParticleSystem that is not
        // playing reports none, and so does every other kind.
        string state = c switch
        {
            Text t => "\"" + t.text + "\"",
            AudioSource a when a.playing => string.Format(CultureInfo.InvariantCulture, "{0} playing, volume {1:0.##}, pitch {2:0.##}", a.clip?.name, a.volume, a.pitch),
            Rigidbody r => "velocity " + r.velocity + (r.isKinematic ? ", kinematic" : ""),
            Renderer r => "material " + r.material?.name + ", offset " + r.material?.mainTextureOffset,
            UnityEngine.Camera camera => "rect " + camera.rect,
            HingeJoint h => "motor " + h.motor.targetVelocity.ToString(CultureInfo.InvariantCulture),
            ParticleSystem p when p.playing => "playing",
            _ => null
        };
        // A disabled Behaviour always gets a line, such as "AudioSource (disabled)". A playing
        // source prints like "AudioSource: click playing, volume 0.5, pitch 1". Other components
        // with no state return null and are left out.
        bool disabled = c is Behaviour b && !b.enabled;
        return state == null && !disabled ? null : c.GetType().Name + (disabled ? " (disabled)" : "") + (state == null ? "" : ": " + state);
    }
}
