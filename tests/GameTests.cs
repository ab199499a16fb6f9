/*
 * Drives the game's scripts through a simulated engine. Each test builds a scene from the
 * statically imported Scenes helpers, or by adding components to new objects. It advances time
 * with Engine.Frame and then asserts on loaded scene names, prefs, physics state, audio and UI
 * values. Many assertions depend on exact frame counts, so step sizes are chosen to land timers on
 * whole boundaries. Spawned and ScoreUi build the shared starting scenes, and Channels reads a
 * private field to see where sounds were routed.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;
using static Scenes;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// xUnit creates a new instance for every test, so this constructor clears the static engine,
    /// pref and PrefManager state before each one.
    /// </summary>
    public GameTests()
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        // These statics persist across tests otherwise; QuitReloadAndShopLoadTheirScenes relies on
        // UnlockedGame starting false to get the free menu.
        PrefManager.UnlockedGame = false;
        PrefManager.currentLevelName = null;
    }

    /// <summary>
    /// Runs Math.Round(seconds / step) frames of length step. For example, Run(0.75f) gives 3
    /// frames of 0.25 and Run(1, 0.125f) gives 8 frames. Rounding keeps float division error from
    /// dropping or adding a frame.
    /// </summary>
    static void Run(float seconds, float step = 0.25f)
    {
        for (int i = 0; i < Math.Round(seconds / step); i++)
            Engine.Frame(step);
    }

    /// <summary>
    /// GameObject.Find returns null for an unknown name, so a wrong name throws a
    /// NullReferenceException here rather than returning null.
    /// </summary>
    static T Get<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();

    /// <summary>
    /// Reads the private instance field _channels by reflection. It throws if the script's type has
    /// no such field, or if the field is not an IList&lt;AudioSource&gt;.
    /// </summary>
    static IList<AudioSource> Channels(object script) =>
        (IList<AudioSource>)script.GetType().GetField("_channels", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(script);

    /// <summary>The court after the badge is clicked: the player spawned with its camera and started.</summary>
    static Shoot Spawned()
    {
        Court();
        // One frame lets the court's scripts start before the badge is clicked.
        Engine.Frame(0.25f);
        GameObject.Find("Badge3").SendMessage("OnMouseDown");
        PlayerCamera();
        // A second frame after adding the camera lets the spawned player start, so the Shoot
        // returned is already running.
        Engine.Frame(0.25f);
        return GameObject.FindWithTag("Player").GetComponent<Shoot>();
    }

    /// <summary>
    /// Torque 100 is the baseline that SpeedBoost tests expect to double to 200. The "skater" tag
    /// is what the reset and boost tests pass.
    /// </summary>
    static Rigidbody Buggy(string tag = "Untagged")
    {
        GameObject buggy = Make("buggy", tag);
        buggy.AddComponent<BoxCollider>();
        buggy.AddComponent<BuggyCar>().torque = 100;
        return buggy.AddComponent<Rigidbody>();
    }

    [Fact]
    public void BootLoadsTheMenuOfItsBuild()
    {
        LoaderCheckPaidGame check = Boot();
        UISlider slider = check.GetComponent<UISlider>();
        // Eight frames of 0.125 s bring the load to progress 0.7, and the slider must mirror that
        // exact value.
        Run(1, 0.125f);
        Assert.Equal(0.7f, check.loadOp.progress, 3);
        Assert.Equal(check.loadOp.progress, slider.sliderValue);
        // Four more frames, 1.5 s in all, finish the load into the free menu without unlocking.
        Run(0.5f, 0.125f);
        Assert.Equal("LevelMenu", Application.loadedLevelName);
        Assert.False(PrefManager.UnlockedGame);

        // A second boot in the same test, made paid before its first frame, stores Unlock = 1 and
        // goes to the paid menu.
        Boot().IsFree = false;
        Run(3);
        Assert.Equal(1, PlayerPrefs.GetInt("Unlock"));
        Assert.True(PrefManager.UnlockedGame);
        Assert.Equal("LevelMenuScenePaid", Application.loadedLevelName);
    }

    [Fact]
    public void LoadGoesThroughTheLoaderToTheLevel()
    {
        // Load records the level in PrefManager and goes to the Loader scene first, not straight
        // to the level.
        Menu("Court").SendMessage("Load");
        Assert.Equal("Court", PrefManager.currentLevelName);
        Assert.Equal("Loader", Application.loadedLevelName);

        UISlider slider = Loader();
        // Nine frames of 0.25 s put the slider at 0.8; the tenth reaches 1, and only the eleventh
        // loads the level.
        Run(9 * 0.25f);
        Assert.Equal(0.8f, slider.sliderValue, 2);
        Run(0.25f);
        Assert.Equal(1, slider.sliderValue);
        Run(0.25f);
        Assert.Equal("Court", Application.loadedLevelName);
    }

    [Fact]
    public void QuitReloadAndShopLoadTheirScenes()
    {
        Menu("Court").SendMessage("ButtonQuit");
        // Scene names are compared exactly, so the lower-case names here differ from the
        // "LevelMenu" reached by booting.
        Assert.Equal("levelMenu", Application.loadedLevelName);
        PrefManager.UnlockedGame = true;
        Menu("Court").SendMessage("ButtonQuit");
        Assert.Equal("levelMenuPaid", Application.loadedLevelName);
        PrefManager.currentLevelName = "Court";
        // Reload loads whatever PrefManager.currentLevelName holds, which is why it is set just
        // before.
        Menu("Court").SendMessage("ButtonReload");
        Assert.Equal("Court", Application.loadedLevelName);
        Menu("Court").SendMessage("ButtonLoadShop");
        Assert.Equal("Store", Application.loadedLevelName);
    }

    [Fact]
    public void PanelsStopTimeAndSwapWhatShows()
    {
        GameObject ui = Menu("Court");
        ButtonManager buttons = ui.GetComponent<ButtonManager>();
        buttons.pause = Make("Pause");
        buttons.help = Make("Help");
        buttons.gameOverPanel = Make("GameOver");
        buttons.HUD = Make("HUD");
        buttons.gamePlay = Make("GamePlay");
        // The three overlay panels start hidden, so each button's effect on activeSelf is visible.
        foreach (GameObject panel in new[] { buttons.pause, buttons.help, buttons.gameOverPanel })
            panel.SetActiveRecursively(false);

        ui.SendMessage("ButtonPause");
        Assert.Equal(0, Time.timeScale);
        Assert.True(buttons.pause.activeSelf);
        Assert.False(buttons.HUD.activeSelf || buttons.gamePlay.activeSelf);
        ui.SendMessage("ButtonResume");
        Assert.Equal(1, Time.timeScale);
        Assert.False(buttons.pause.activeSelf);
        Assert.True(buttons.HUD.activeSelf && buttons.gamePlay.activeSelf);

        ui.SendMessage("ButtonHelp");
        // Help slows time to 0.01 instead of stopping it at 0, while still hiding HUD and
        // gameplay.
        Assert.Equal(0.01f, Time.timeScale);
        Assert.True(buttons.help.activeSelf);
        Assert.False(buttons.HUD.activeSelf || buttons.gamePlay.activeSelf);

        ui.SendMessage("GameOver");
        Assert.Equal(0, Time.timeScale);
        Assert.True(buttons.gameOverPanel.activeSelf);

        // With the pause panel cleared, ButtonResume must still restore timeScale to 1.
        buttons.pause = null;
        ui.SendMessage("ButtonResume");
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void ResetBoardPutsTheSkaterAtTheStart()
    {
        Rigidbody skater = Buggy("skater");
        GameObject start = Make("StartPosition");
        start.transform.position = new Vector3(1, 2, 3);
        // 0.6² + 0.8² = 1, so this is a unit quaternion and compares exactly after the reset
        // copies it.
        start.transform.rotation = new Quaternion(0, 0.6f, 0, 0.8f);
        GameObject ui = Menu("Track");
        // A frame runs before the button press so that the scene's scripts have started.
        Engine.Frame(0.25f);
        // The chained assignment gives both velocity and angularVelocity the value (4, 5, 6), so
        // the reset has to zero each one.
        skater.velocity = skater.angularVelocity = new Vector3(4, 5, 6);

        ui.GetComponent<ButtonManager>().ButtonResetBoard();
        Assert.Equal(start.transform.position, skater.transform.position);
        Assert.Equal(start.transform.rotation, skater.transform.rotation);
        Assert.Equal(Vector3.zero, skater.velocity);
        Assert.Equal(Vector3.zero, skater.angularVelocity);
    }

    [Fact]
    public void ChangeCameraEnablesTheNextCamera()
    {
        CameraManager manager = Make("Camera").AddComponent<CameraManager>();
        Camera chase = Make("Chase").AddComponent<Camera>(), top = Make("Top").AddComponent<Camera>();
        top.enabled = false;
        // The order matters: top follows chase, so one press moves to top and a second wraps back
        // to chase.
        manager.cameras = new[] { chase, top };

        GameObject ui = Menu("Track");
        ui.SendMessage("ButtonChangeCamera");
        Assert.True(top.enabled);
        Assert.False(chase.enabled);
        ui.SendMessage("ButtonChangeCamera");
        Assert.True(chase.enabled);
        Assert.False(top.enabled);
    }

    [Fact]
    public void BestTimesKeepTheLowest()
    {
        // "-/--" is returned while no best time is stored for the track.
        Assert.Equal("-/--", FenvotroSavedPrefs.GetBestTimeAsStringMinsSecs("Tropics 1"));
        Assert.Equal("New Best Time!", FenvotroSavedPrefs.SaveBestTimeAsString(130, "Tropics 1"));
        Assert.Equal("New Best Time!", FenvotroSavedPrefs.SaveBestTimeAsString(125.7f, "Tropics 1"));
        // 126 is slower than the stored 125.7, so the best time is kept.
        Assert.Equal("No New Best Time", FenvotroSavedPrefs.SaveBestTimeAsString(126, "Tropics 1"));
        // 125.7 s is 2 min 5.7 s and shows as "2:05", so seconds are truncated, not rounded to
        // "2:06".
        Assert.Equal("2:05", FenvotroSavedPrefs.GetBestTimeAsStringMinsSecs("Tropics 1"));
        Assert.Equal("2:05", FenvotroSavedPrefs.ConvertFloatToMinsSecs(125.7f));
    }

    [Fact]
    public void AnglesWrapAndSidesHaveSigns()
    {
        // The difference wraps through 0: 350 to 10 is 20 in either order, not 340.
        Assert.Equal(20, FenvotroSavedPrefs.calculateDifferenceBetweenAngles(350, 10));
        Assert.Equal(20, FenvotroSavedPrefs.calculateDifferenceBetweenAngles(10, 350));
        // With up as the axis, a target on the +x side gives 1, on the −x side gives −1, and one
        // parallel to forward gives 0.
        Assert.Equal(1, FenvotroSavedPrefs.AngleDir(Vector3.forward, new Vector3(1, 0, 0), Vector3.up));
        Assert.Equal(-1, FenvotroSavedPrefs.AngleDir(Vector3.forward, new Vector3(-1, 0, 0), Vector3.up));
        Assert.Equal(0, FenvotroSavedPrefs.AngleDir(Vector3.forward, Vector3.forward * 2, Vector3.up));
    }

    [Fact]
    public void BuggyTakesItsBoardAndDrives()
    {
        Rigidbody body = Buggy();
        SkateBoardData board = body.gameObject.AddComponent<SkateBoardData>();
        board.upForce = 50;
        Input.SetAxis("Vertical", 0.5f);
        // In its first frame BuggyCar copies torque and upForce from SkateBoardData. With the
        // vertical axis at 0.5, the velocity becomes (0, upForce, torque × 0.5) × fixedDeltaTime;
        // for example, y is 50 × fixedDeltaTime.
        Engine.Frame(0.25f);

        BuggyCar car = body.GetComponent<BuggyCar>();
        Assert.Equal(board.torque, car.torque);
        Assert.Equal(board.upForce, car.upForce);
        Assert.Equal(new Vector3(0, 50, board.torque / 2) * Time.fixedDeltaTime, body.velocity);
    }

    [Fact]
    public void SpeedBoostDoublesTorqueForASecondOncePerSixSeconds()
    {
        Rigidbody body = Buggy("skater");
        BuggyCar car = body.GetComponent<BuggyCar>();
        GameObject zone = Make("Boost"), nextZone = Make("Boost2");
        zone.AddComponent<SpeedBoost>().upForce = 500;
        nextZone.AddComponent<SpeedBoost>();
        Make("Rail").AddComponent<SliderJump>();
        Engine.Frame(0.25f);

        // At speed 4 the skater does not trigger the boost. At speed 10 an untagged cone does not
        // trigger it either, so torque stays 100.
        body.velocity = new Vector3(0, 0, 4);
        zone.SendMessage("OnTriggerEnter", body.collider);
        body.velocity = new Vector3(0, 0, 10);
        zone.SendMessage("OnTriggerEnter", Make("Cone").AddComponent<BoxCollider>());
        Assert.Equal(100, car.torque);

        // Speed 10 with the skater's collider doubles torque to 200 and takes the zone's upForce
        // of 500.
        zone.SendMessage("OnTriggerEnter", body.collider);
        Assert.Equal(200, car.torque);
        Assert.Equal(500, car.upForce);
        Run(0.75f);
        // Partway through the boost, X and Z rotation are frozen.
        Assert.Equal(RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ, body.constraints);
        // Entering another zone while boosted keeps torque at 200 rather than doubling it again to
        // 400.
        nextZone.SendMessage("OnTriggerEnter", body.collider);
        Assert.Equal(200, car.torque);
        // After 1 s in all, torque returns to 100 and upForce to 0.
        Run(0.25f);
        Assert.Equal(100, car.torque);
        Assert.Equal(0, car.upForce);

        // At 5.75 s after the first boost, the 6-second cooldown still blocks a new one; 0.25 s
        // later, at 6 s, the boost fires again.
        Run(4.75f);
        body.velocity = new Vector3(0, 0, 10);
        nextZone.SendMessage("OnTriggerEnter", body.collider);
        Assert.Equal(100, car.torque);
        Run(0.25f);
        body.velocity = new Vector3(0, 0, 10);
        nextZone.SendMessage("OnTriggerEnter", body.collider);
        Assert.Equal(200, car.torque);
        Run(6);
    }

    [Fact]
    public void SliderJumpSlidesOnAFastEntryUntilExit()
    {
        Rigidbody body = Buggy();
        GameObject sound = Make("AudioManager");
        AudioSource source = sound.AddComponent<AudioSource>();
        sound.AddComponent<AudioManager>().slideClip = Clip("slide", 0.5f);
        GameObject rail = Make("Rail");
        rail.AddComponent<SliderJump>();
        Engine.Frame(0.25f);

        // Speed 12 does not start a slide and 13 does, so the threshold lies between them.
        // OnTriggerEnter is sent with no collider.
        body.velocity = new Vector3(0, 0, 12);
        rail.SendMessage("OnTriggerEnter");
        rail.SendMessage("OnTriggerStay", body.collider);
        Engine.Frame(0.25f);
        Assert.Equal(RigidbodyConstraints.None, body.constraints);
        Assert.False(source.isPlaying);

        body.velocity = new Vector3(0, 0, 13);
        rail.SendMessage("OnTriggerEnter");
        float height = body.transform.position.y;
        // Four stay-and-frame rounds check that the slide holds the body at its entry height while
        // the slide clip loops.
        for (int i = 0; i < 4; i++)
        {
            rail.SendMessage("OnTriggerStay", body.collider);
            Engine.Frame(0.25f);
        }
        // While sliding, Y position and every rotation axis are frozen.
        Assert.Equal(RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ, body.constraints);
        Assert.Equal(height, body.transform.position.y);
        Assert.True(source.isPlaying && source.loop);

        // After the exit, one more stay and frame release all constraints and stop the sound.
        rail.SendMessage("OnTriggerExit");
        rail.SendMessage("OnTriggerStay", body.collider);
        Engine.Frame(0.25f);
        Assert.Equal(RigidbodyConstraints.None, body.constraints);
        Assert.False(source.isPlaying);
    }

    [Fact]
    public void GroundCheckPushesUpABodyStuckNearTheGround()
    {
        // The ground is centred at the origin with height 1, so its top is at y 0.5.
        Make("Ground").AddComponent<BoxCollider>().size = new Vector3(10, 1, 10);
        var bodies = new List<Rigidbody>();
        foreach (float y in new[] { 1.2f, 3 })
        {
            GameObject body = Make("Body" + y);
            // Using the height as x keeps both bodies, at x 1.2 and 3, inside the ground's x range
            // of −5 to 5.
            body.transform.position = new Vector3(y, y, 0);
            body.AddComponent<BoxCollider>();
            bodies.Add(body.AddComponent<Rigidbody>());
            body.AddComponent<RaycastGroundHit>();
        }
        Engine.Frame(0.25f);

        // Distance runs from the body's position to the ground's top: 1.2 − 0.5 = 0.7 and 3 − 0.5
        // = 2.5. Only the nearer body gets pushed upward.
        Assert.Equal(0.7f, bodies[0].GetComponent<RaycastGroundHit>().distanceToGround, 3);
        Assert.True(bodies[0].velocity.y > 0);
        Assert.Equal(2.5f, bodies[1].GetComponent<RaycastGroundHit>().distanceToGround, 3);
        Assert.Equal(0, bodies[1].velocity.y);
    }

    [Fact]
    public void TeamSelectionHoversAndPicksATeam()
    {
        Court();
        Engine.Frame(0.25f);
        GameObject badge = GameObject.Find("Badge3"), button = GameObject.Find("Badge20");
        SoundManager sounds = Camera.main.GetComponent<SoundManager>();

        // Two hovers over the badge turn it green and leave FindChannel returning 1.
        badge.SendMessage("OnMouseOver");
        badge.SendMessage("OnMouseOver");
        Assert.Equal(Color.green, badge.GetComponent<Renderer>().material.color);
        Assert.Equal(1, sounds.FindChannel());
        badge.SendMessage("OnMouseExit");
        // On exit the badge turns gray but Badge20 turns white, so the two objects use different
        // exit colours.
        button.SendMessage("OnMouseExit");
        Assert.Equal(Color.gray, badge.GetComponent<Renderer>().material.color);
        Assert.Equal(Color.white, button.GetComponent<Renderer>().material.color);

        // Clicking Badge20 plays the badge animation on Menu, and FindChannel returns −1
        // afterwards.
        button.SendMessage("OnMouseDown");
        Assert.True(GameObject.Find("Menu").animation.IsPlaying("AnimacionAEscudos"));
        Assert.Equal(-1, sounds.FindChannel());

        TeamSelection selection = badge.GetComponent<TeamSelection>();
        // Clicking Badge3 removes the menus and the main camera, starts the HUD with the
        // selection's badge, and activates the player at PlayerStart.
        badge.SendMessage("OnMouseDown");
        Assert.Null(GameObject.Find("Menu"));
        Assert.Null(GameObject.Find("ContentMenu"));
        Assert.Null(Camera.main);
        HUD hud = Get<HUD>("Hud");
        Assert.True(hud.GameStarted);
        Assert.Same(selection.escudoUnico, hud.escudo);
        Assert.True(selection.player.activeSelf);
        Assert.Equal(GameObject.Find("PlayerStart").transform.position, selection.player.transform.position);
    }

    [Fact]
    public void ShootingChargesThrowsAndGetsTheBallBack()
    {
        Shoot shoot = Spawned();
        Run(5);
        Input.SetMouseButton(0, true);
        var bands = new List<int>();
        // Twenty frames of 1/16 s charge for 1.25 s. IndexOf gives −1 when no band flag is set,
        // and that would break the expected sequence, so from the first frame exactly one band in
        // order low to high2 must hold.
        for (int i = 0; i < 20; i++)
        {
            Engine.Frame(1 / 16f);
            int band = Array.IndexOf(new[] { shoot.low, shoot.low2, shoot.medium, shoot.medium2, shoot.high, shoot.high2 }, true);
            if (!bands.Contains(band))
                bands.Add(band);
        }
        Assert.Equal(new[] { 0, 1, 2, 3, 4, 5 }, bands);
        Assert.Equal(1, shoot.power);

        Input.SetMouseButton(0, false);
        // The first frame after release takes the ball out of the hand. The second hides the
        // hands, resets power to 0, and shows the ball moving up and forward.
        Engine.Frame(0.25f);
        Assert.False(shoot.inHand);
        Engine.Frame(0.25f);
        Assert.False(shoot.handsG.activeSelf);
        Assert.Equal(0, shoot.power);
        Rigidbody ball = GameObject.FindWithTag("Ball").rigidbody;
        Assert.True(ball.velocity.y > 0 && ball.velocity.z > 0);
        // Within 3 s the ball is removed and returned to the hand.
        Run(3);
        Assert.True(shoot.inHand);
        Assert.Null(GameObject.FindWithTag("Ball"));

        Input.SetKey(KeyCode.T, true);
        Engine.Frame(0.25f);
        Assert.Equal(0.3f, Time.timeScale);
        // Releasing and pressing T again between frames makes the next frame see a fresh press,
        // which toggles timeScale from 0.3 back to 1.
        Input.SetKey(KeyCode.T, false);
        Input.SetKey(KeyCode.T, true);
        Engine.Frame(0.25f);
        Assert.Equal(1, Time.timeScale);

        Assert.True(shoot.lookingHoop1);
        Assert.Equal(5, shoot.distanceHoop1, 3);

        // The same court and player, laid 30 units further along.
        foreach (string tag in new[] { "Aro1", "Aro2", "Player" })
            GameObject.FindWithTag(tag).transform.position += new Vector3(0, 0, 30);
        // Moving both hoops and the player together keeps their layout, so the player still looks
        // at hoop 1 and not hoop 2.
        Engine.Frame(0.25f);
        Assert.True(shoot.lookingHoop1 && !shoot.lookingHoop2);
    }

    [Fact]
    public void SoundsGoToTheirChannels()
    {
        Shoot shoot = Spawned();
        IList<AudioSource> channels = Channels(shoot);
        // Each clip index goes to a fixed channel: 3 → 0, 0 → 1 looping, 2 → 2, 4 → 3 and 6 → 5.
        // StopSound(2) stops channel 1. Playing index 1 right after 3 leaves clips[3] on channel
        // 0.
        shoot.PlaySound(3, 1);
        shoot.PlaySound(1, 1);
        Assert.Same(shoot.clips[3], channels[0].clip);
        shoot.PlaySound(0, 0.5f);
        Assert.True(channels[1].isPlaying && channels[1].loop);
        shoot.StopSound(2);
        Assert.False(channels[1].isPlaying);
        foreach (int[] route in new[] { new[] { 2, 2 }, new[] { 4, 3 }, new[] { 6, 5 } })
        {
            shoot.PlaySound(route[0], 1);
            Assert.Same(shoot.clips[route[0]], channels[route[1]].clip);
        }

        Run(5);
        // After 5 s, asking for index 3 puts clips[1] on channel 0, looping.
        shoot.PlaySound(3, 1);
        Assert.Same(shoot.clips[1], channels[0].clip);
        Assert.True(channels[0].isPlaying && channels[0].loop);
    }

    [Fact]
    public void BasketsScoreTwoInsideTheLineAndThreeOutside()
    {
        Court();
        Engine.Frame(0.25f);
        GameObject entry = GameObject.Find("HoopEntry"), net = GameObject.Find("HoopNet"), limit = GameObject.Find("Limit");
        Score score = Get<Score>("Scoreboard");
        HUD hud = Get<HUD>("Hud");
        Collider ball = Make("Ball").AddComponent<BoxCollider>(), player = Make("Player", "Player").AddComponent<BoxCollider>();
        // The ball is placed on layer 8, and the hoop triggers count only the ball.
        ball.gameObject.layer = 8;

        // The net alone does not score, and neither does the player passing the entry.
        net.SendMessage("OnTriggerEnter", ball);
        entry.SendMessage("OnTriggerEnter", player);
        net.SendMessage("OnTriggerEnter", ball);
        Assert.Equal(0, score.total);

        // Entry and then net by the ball scores 3 outside the line. A second net hit without a new
        // entry adds nothing.
        entry.SendMessage("OnTriggerEnter", ball);
        net.SendMessage("OnTriggerEnter", ball);
        Assert.Equal(3, score.total);
        Assert.Equal("+3", hud.feedback);
        Assert.True(net.GetComponent<AudioSource>().isPlaying);
        net.SendMessage("OnTriggerEnter", ball);
        Assert.Equal(3, score.total);

        // With the player inside Limit, a basket gives 2. Leaving Limit sets triple back to true.
        limit.SendMessage("OnTriggerEnter", player);
        entry.SendMessage("OnTriggerEnter", ball);
        net.SendMessage("OnTriggerEnter", ball);
        Assert.Equal(5, score.total);
        Assert.Equal("+2", hud.feedback);
        limit.SendMessage("OnTriggerExit", player);
        Assert.True(limit.GetComponent<Limitation>().triple);
    }

    [Fact]
    public void GameOverSwitchesLookOffAndRingsTheBellOnce()
    {
        Shoot shoot = Spawned();
        HUD hud = Get<HUD>("Hud");
        // The countdown shows through 4.5 s and is gone by 4.75 s, so with gameTime 1.25 the game
        // ends at 4.75 + 1.25 = 6.0 s.
        hud.gameTime = 1.25f;
        Run(4.5f);
        Assert.True(hud.showTimerToStart);
        Run(0.25f);
        Assert.False(hud.showTimerToStart);

        Input.SetMouseButton(0, true);
        Engine.Frame(0.25f);
        Input.SetMouseButton(0, false);
        Engine.Frame(0.25f);
        // At 5.75 s the game is not over and MouseLook is still on; one more frame reaches 6.0 s.
        Run(0.5f);
        Assert.False(hud.gameOver);
        Assert.True(shoot.GetComponent<MouseLook>().enabled);
        Run(0.25f);
        Assert.True(hud.gameOver);
        Assert.False(shoot.GetComponent<MouseLook>().enabled);
        // Game over plays clips[4] once on channel 3, and it has stopped within 1.5 s.
        AudioSource bell = Channels(shoot)[3];
        Assert.True(bell.isPlaying);
        Assert.Same(shoot.clips[4], bell.clip);
        Run(1.5f);
        Assert.False(bell.isPlaying);
    }

    /// <summary>The timed score UI: a UIManager with its three labels, a GameManager and a ScoreManager.</summary>
    static UIManager ScoreUi()
    {
        UIManager ui = Make("UI").AddComponent<UIManager>();
        ui.Score = Make("ScoreLabel").AddComponent<UILabel>();
        ui.Timer = Make("TimerLabel").AddComponent<UILabel>();
        ui.Info = Make("InfoLabel").AddComponent<UILabel>();
        ui.InfoAsGO = ui.Info.gameObject;
        // 256 is the info label's resting height that the slide returns to.
        ui.InfoAsGO.transform.position = new Vector3(0, 256, 0);
        Make("GameManager").AddComponent<GameManager>();
        // TimeLeft starts at 3, so the timer hits 0 within the test's 3.5 s.
        Make("ScoreManager").AddComponent<ScoreManager>().TimeLeft = 3;
        Engine.Frame(0.25f);
        return ui;
    }

    [Fact]
    public void ScoreUiCountsDownAndShowsInfo()
    {
        UIManager ui = ScoreUi();
        ScoreManager scores = ScoreManager.Instance;
        scores.Score = 4;
        Engine.Frame(0.25f);
        Assert.Equal("Score : 4", ui.Score.text);

        // At 1.25 s TimeLeft reads 2, and play stays allowed until TimeLeft reaches 0.
        Run(0.75f);
        Assert.Equal(2, scores.TimeLeft);
        Assert.Equal("Time Left : 2", ui.Timer.text);
        Assert.True(GameManager.Instance.CanPlay);
        Run(2.25f);
        Assert.Equal(0, scores.TimeLeft);
        Assert.False(GameManager.Instance.CanPlay);

        // The info label slides to y 20 within 0.5 s and is back at 256 after 1.5 s. Its text
        // stays until 3 s and is then cleared, while TimeLeft stays at 0.
        scores.ShowInfo("Time Bonus");
        Assert.Equal("Time Bonus", ui.Info.text);
        Run(0.5f);
        Assert.Equal(20, ui.InfoAsGO.transform.position.y);
        Run(1);
        Assert.Equal(256, ui.InfoAsGO.transform.position.y);
        Run(1);
        Assert.Equal("Time Bonus", ui.Info.text);
        Run(0.5f);
        Assert.Equal("", ui.Info.text);
        Assert.Equal(0, scores.TimeLeft);
    }

    [Fact]
    public void ScoreLabelFlashesGreenForASecond()
    {
        UIManager ui = ScoreUi();
        ui.AnimateScoreLabel();
        Assert.Equal(Color.green, ui.Score.color);
        Run(0.5f);
        // A second call during the flash does not extend it: the label is white again 1 s after
        // the first call.
        ui.AnimateScoreLabel();
        Run(0.5f);
        Assert.Equal(Color.white, ui.Score.color);

        // A fresh call after the flash ends gives a full second of green.
        ui.AnimateScoreLabel();
        Run(0.75f);
        Assert.Equal(Color.green, ui.Score.color);
        Run(0.25f);
        Assert.Equal(Color.white, ui.Score.color);
    }
}
