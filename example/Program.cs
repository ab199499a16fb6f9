// The start: these scripts are loaded by Unity, which can't run here, so this program does Unity's
// part and no more. It builds each scene's objects with the real components, runs frames with
// Engine.Frame and feeds the player's mouse and the trigger and mouse messages that Unity's input and
// physics would send. Usage: dotnet run --project example -- [seconds the shot is held, default 0.6]
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>What each scene holds: scene files are not written, so their layouts live here.</summary>
public static class Scenes
{
    /// <summary>
    /// Every GameObject adds itself to Engine.scene when constructed, so the object can be found
    /// and runs frames from here on.
    /// </summary>
    public static GameObject Make(string name, string tag = "Untagged") => new GameObject(name) { tag = tag };

    /// <summary>
    /// The sample count is seconds times 44100 at 44100 Hz, so AudioClip.length reads back the
    /// seconds: 0.2 s gives 8820 samples and a length of 0.2.
    /// </summary>
    public static AudioClip Clip(string name, float seconds) => AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);

    /// <summary>The boot scene, as the free build holds it.</summary>
    public static LoaderCheckPaidGame Boot()
    {
        GameObject loader = Make("Loader");
        // AddComponent runs Awake at once, so the slider is already on the object when
        // LoaderCheckPaidGame's Awake runs.
        loader.AddComponent<UISlider>();
        LoaderCheckPaidGame check = loader.AddComponent<LoaderCheckPaidGame>();
        // Set after Awake has run but before Start, which comes with the first Engine.Frame.
        check.IsFree = true;
        return check;
    }

    public static GameObject Menu(string level)
    {
        GameObject ui = Make("UI Root");
        ui.AddComponent<ButtonManager>().level = level;
        return ui;
    }

    /// <summary>The "Loader" scene: its bar loads PrefManager.currentLevelName.</summary>
    public static UISlider Loader()
    {
        GameObject bar = Make("LoadingBar");
        bar.AddComponent<LoadingBar>();
        // The slider is added after LoadingBar, so it is absent during LoadingBar's Awake but
        // present before the first Start; UntilLoaded samples the slider returned here.
        return bar.AddComponent<UISlider>();
    }

    /// <summary>The court: badge menu, HUD, hoops with their triggers, and the player and ball prefabs.</summary>
    public static void Court()
    {
        // Camera.main takes the first active MainCamera object in scene order that has an enabled
        // Camera, so this one wins over the PlayerCamera made later.
        GameObject menuCamera = Make("MenuCamera", "MainCamera");
        menuCamera.AddComponent<Camera>();
        SoundManager sounds = menuCamera.AddComponent<SoundManager>();
        sounds.channelCount = 2;
        sounds.clips = new[] { Clip("hover", 0.2f), Clip("click", 0.2f) };
        HUD hud = Make("Hud", "Hud").AddComponent<HUD>();
        GameObject menu = Make("Menu");
        menu.AddComponent<Animation>();
        GameObject content = Make("ContentMenu");
        GameObject start = Make("PlayerStart");
        start.transform.position = new Vector3(0, 0, 0.5f);
        Make("Hoop1", "Aro1").transform.position = new Vector3(0, 0, 12.25f);
        Make("Hoop2", "Aro2").transform.position = new Vector3(0, 0, -12.25f);

        GameObject hands = Make("Hands");
        hands.AddComponent<Animation>();
        GameObject ball = Make("Ball", "Ball");
        ball.layer = 8;
        ball.AddComponent<Rigidbody>();
        ball.AddComponent<BoxCollider>();
        ball.AddComponent<Ball>();
        // Ball's Start looks up the Player by tag and launches at once, so this template must stay
        // dormant; Engine's Start and Update passes skip inactive objects, and so does Find.
        ball.SetActiveRecursively(false);
        GameObject player = Make("Player", "Player");
        player.AddComponent<BoxCollider>();
        player.AddComponent<MouseLook>();
        Shoot shoot = player.AddComponent<Shoot>();
        shoot.hands = shoot.handsG = hands;
        shoot.ballGo = ball;
        shoot.inHand = true;
        shoot.channelCount = 6;
        shoot.clips = new[] { "music", "bounce", "yeah", "countdown", "bell", "cheer", "last10" }.Select(n => Clip(n, 1)).ToArray();
        player.SetActiveRecursively(false);

        // Codes 0 to 13 are the team badges, 20 to 23 the menu's buttons.
        foreach (int code in Enumerable.Range(0, 24).Where(c => c <= 13 || c >= 20))
        {
            GameObject badge = Make("Badge" + code);
            badge.AddComponent<Renderer>();
            TeamSelection selection = badge.AddComponent<TeamSelection>();
            selection.escudo = code;
            selection.escudoUnico = new Texture2D { name = "Team" + code };
            selection.hud = hud.gameObject;
            selection.menuEntero = menu;
            selection.contentMenu = content;
            selection.player = player;
            selection.startPosition = start.transform;
        }

        // Limit gets no collider and no trigger message, so Limitation keeps its defaults: triple
        // true, doble false.
        Make("Limit").AddComponent<Limitation>();
        Make("Scoreboard").AddComponent<Score>();
        Make("HoopEntry").AddComponent<TriggerScore>();
        GameObject net = Make("HoopNet");
        net.AddComponent<AudioSource>();
        TriggerScore scoring = net.AddComponent<TriggerScore>();
        scoring.intTrigger = 1;
        scoring.netAudio = Clip("net", 0.5f);
        scoring.hud = hud.gameObject;
        // Find matches by name among active objects only, so Scoreboard, HoopEntry and Limit must
        // already be made above these lines.
        scoring.scoreboard = GameObject.Find("Scoreboard");
        scoring.entraGo = GameObject.Find("HoopEntry");
        scoring.limit = GameObject.Find("Limit");
    }

    /// <summary>Unity's player prefab carries its camera as a child; with no hierarchy here it is its own object.</summary>
    public static void PlayerCamera()
    {
        // FindWithTag skips inactive objects, so the Player must already be active; Main calls
        // this after the badge click. The position is copied once and is not followed afterwards.
        GameObject eyes = Make("PlayerCamera", "MainCamera");
        eyes.AddComponent<Camera>();
        eyes.transform.position = GameObject.FindWithTag("Player").transform.position;
    }
}

public static class Program
{
    /// <summary>
    /// Equal to Time.fixedDeltaTime, which Rigidbody.AddForce uses, so one Engine.Frame is one
    /// fixed step.
    /// </summary>
    const float Step = 0.02f;

    public static void Main(string[] args)
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        float hold = args.Length > 0 ? float.Parse(args[0]) : 0.6f;

        UISlider bootSlider = Scenes.Boot().GetComponent<UISlider>();
        string shown = UntilLoaded(bootSlider);
        Console.WriteLine($"boot: free build, slider {shown}; loaded {Application.loadedLevelName}, unlocked {PrefManager.UnlockedGame}");

        Scenes.Menu("Court").SendMessage("Load");
        Console.WriteLine($"menu: Load picks {PrefManager.currentLevelName} and opens {Application.loadedLevelName}");
        shown = UntilLoaded(Scenes.Loader());
        Console.WriteLine($"loader: slider {shown}; loaded {Application.loadedLevelName}");

        Scenes.Court();
        // One frame runs Start on the court's components before any mouse message; SendMessage
        // then stands in for Unity's mouse events.
        Engine.Frame(Step);
        GameObject badge = GameObject.Find("Badge3");
        badge.SendMessage("OnMouseOver");
        Color tint = badge.GetComponent<Renderer>().material.color;
        Console.WriteLine($"menu: badge 3 hovered, tint ({tint.r}, {tint.g}, {tint.b})");
        badge.SendMessage("OnMouseDown");
        Scenes.PlayerCamera();
        HUD hud = GameObject.FindWithTag("Hud").GetComponent<HUD>();
        Shoot shoot = GameObject.FindWithTag("Player").GetComponent<Shoot>();
        Console.WriteLine($"menu: badge 3 clicked, HUD shows {hud.escudo.name}, player spawned at z {shoot.transform.position.z}");

        float began = Time.time;
        // HUD's Update returns early until GameStarted is set, so this loop ends only once the
        // click has started the game; timeToStart, 5 s, is about 250 frames.
        while (hud.showTimerToStart)
            Engine.Frame(Step);
        Console.WriteLine($"court: countdown over after {Time.time - began:0.00} s");

        // The button stays down for the frames that follow. Releasing it makes GetMouseButtonUp
        // true for one frame only, because that frame's end clears it.
        Input.SetMouseButton(0, true);
        // Runs round(hold / Step) frames: the default 0.6 s gives 30.
        for (int i = 0; i < Math.Round(hold / Step); i++)
            Engine.Frame(Step);
        string[] bands = { "low", "low2", "medium", "medium2", "high", "high2" };
        int band = Array.IndexOf(new[] { shoot.low, shoot.low2, shoot.medium, shoot.medium2, shoot.high, shoot.high2 }, true);
        Console.WriteLine($"shot: held {hold:0.00} s, power {shoot.power:0.00}, band {(band < 0 ? "none" : bands[band])}");
        Input.SetMouseButton(0, false);
        // Two frames are run: the first sees the release, and a component made during a frame's
        // Update gets its Start only in the next frame's Start pass.
        Engine.Frame(Step);
        Engine.Frame(Step);
        // The template ball is inactive, so only an active Ball-tagged object can match.
        // Ball.Start adds (forward + up) · 1000 · power and AddForce scales this by 0.02, so an
        // unrotated ball at power p moves at about 28.3·p units/s, and power then reads 0.
        Rigidbody ball = GameObject.FindWithTag("Ball").rigidbody;
        Console.WriteLine($"shot: released, ball flies at {ball.velocity.magnitude:0.0} units/s, hand empty {!shoot.inHand}, power {shoot.power}");

        // Nothing sends trigger messages here, so both are delivered by hand with the ball's
        // collider, the entry first.
        GameObject.Find("HoopEntry").SendMessage("OnTriggerEnter", ball.collider);
        GameObject.Find("HoopNet").SendMessage("OnTriggerEnter", ball.collider);
        Console.WriteLine($"basket: HUD shows {hud.feedback}, score {GameObject.Find("Scoreboard").GetComponent<Score>().total}");

        began = Time.time;
        // Ball.Start schedules GiveBack after returnTime, 3 s, which sets inHand and destroys the
        // ball; the wait is timed from after the release frames.
        while (!shoot.inHand)
            Engine.Frame(Step);
        Console.WriteLine($"ball: back in the hand after {Time.time - began:0.00} s");

        while (!hud.gameOver)
            Engine.Frame(Step);
        // One frame more, so every Update runs at least once with gameOver already true, whatever
        // its place in the scene order.
        Engine.Frame(Step);
        Console.WriteLine($"court: game over at {Time.time:0.00} s, mouse look {(shoot.GetComponent<MouseLook>().enabled ? "on" : "off")}");
    }

    /// <summary>Runs frames until the pending level loads; gives the slider's values on the way.</summary>
    static string UntilLoaded(UISlider slider)
    {
        string level = Application.loadedLevelName, shown = "";
        // Ends only while a load is pending. Engine.Frame counts one step per frame and loads at
        // the tenth step, emptying the scene, so the destroyed slider tests false and its last
        // value is not added.
        while (Application.loadedLevelName == level)
        {
            Engine.Frame(Step);
            if (slider)
                shown += " " + slider.sliderValue.ToString("0.00");
        }
        return shown.Trim();
    }
}
