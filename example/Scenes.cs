/*
 * Builds the game's three scenes in code and registers them as scene 0 (menu), 1 (platform level)
 * and 2 (copter level). Each builder creates objects with Make, places them with At and fills
 * component fields as a saved scene would. Register also stores two prefabs in Resources:
 * CannonBall, which cannon pools load by name, and AdsUnity, which the menu instantiates. Shared
 * builds what every scene has: sounds, save object, on-screen controls and pause menu. Level adds
 * both levels' menus, start text, star bar, Game and camera, and returns the Game for the scene
 * builder to finish with its character and camera target.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// The three scenes, built in code with just the objects the scripts look up, take as fields or need
// on their object, wired as a scene file would wire them.
public static class Scenes
{
    public static void Register()
    {
        // Clearing first keeps repeated calls from adding the scenes twice. The list index is the
        // scene number used by Player.Boot and by the StartButton's LoadScene(1).
        Player.Scenes.Clear();
        Player.Scenes.Add(Menu);
        Player.Scenes.Add(Platform);
        Player.Scenes.Add(Copter);

        // The ball is a trigger box half a unit on each side. Every pool built by Cannon loads it
        // through the "CannonBall" key.
        GameObject ball = new GameObject("CannonBall", typeof(Rigidbody), typeof(BoxCollider), typeof(Renderer), typeof(CannonBall));
        BoxCollider ballCollider = ball.GetComponent<BoxCollider>();
        ballCollider.isTrigger = true;
        ballCollider.size = new Vector3(0.5f, 0.5f, 0.5f);
        ball.GetComponent<CannonBall>().Speed = 8;
        // The Explosion child sits at the ball's origin, so each copy of the prefab carries its
        // own.
        Make("Explosion", ball.transform, typeof(ParticleSystem));
        Resources.Add("CannonBall", ball);

        GameObject ads = new GameObject("AdsUnity", typeof(UnityAdvertizer));
        // TestMode is set on the prefab, so the copy the menu instantiates starts with it set.
        ads.GetComponent<UnityAdvertizer>().TestMode = true;
        Resources.Add("AdsUnity", ads);
    }

    // A new object under parent (at its position), with the given components.
    static GameObject Make(string name, Transform parent, params Type[] components)
    {
        var go = new GameObject(name, components);
        if (parent != null)
        {
            go.transform.parent = parent;
            // The local position is zeroed after parenting so the child starts at its parent's
            // origin; At can move it afterwards.
            go.transform.localPosition = Vector3.zero;
        }
        return go;
    }

    /// <summary>
    /// Extension method, so creation and placement chain as Make(...).At(x, y, z). It sets the
    /// local position, which for a root object is its world position.
    /// </summary>
    static GameObject At(this GameObject go, float x, float y, float z)
    {
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    static Button Button(string name, Transform parent, UnityAction onClick)
    {
        Button button = Make(name, parent, typeof(Button)).GetComponent<Button>();
        // An input line "click=NAME" finds this object by name and invokes onClick, which reaches
        // this listener.
        button.onClick.AddListener(onClick);
        return button;
    }

    // The objects all three scenes share, created first; the menu's camera comes right after the
    // SoundManager.
    static GameObject Shared(Action afterSoundManager = null)
    {
        GameObject sounds = Make("SoundManager", null, typeof(SoundManager));
        SoundManager manager = sounds.GetComponent<SoundManager>();
        // Every public AudioSource field of SoundManager gets a child object named after the
        // field, whose AudioSource is stored back into that field. A new field of that type is
        // therefore wired without changes here.
        foreach (FieldInfo field in typeof(SoundManager).GetFields())
        {
            if (field.FieldType != typeof(AudioSource))
                continue;
            AudioSource source = Make(field.Name, sounds.transform, typeof(AudioSource)).GetComponent<AudioSource>();
            // Unity ranks a lower priority number as more important, so every sound except
            // Music1Sound (128) ranks just above it at 127.
            source.priority = field.Name == "Music1Sound" ? 128 : 127;
            field.SetValue(manager, source);
        }
        // The hook places the menu's camera between the SoundManager and SaveLoad. The levels pass
        // nothing and create their camera at the end of Level instead.
        afterSoundManager?.Invoke();
        Make("SaveLoad", null, typeof(SaveLoad));

        GameObject canvas = Make("Canvas", null, typeof(RectTransform));
        ((RectTransform)canvas.transform).sizeDelta = new Vector2(1280, 720);
        // Each on-screen control becomes a child of the 1280 by 720 canvas, with an Image and an
        // Animator.
        foreach (string name in new[] { "JoystickOutside", "JoystickInside", "AttackButton", "JumpButton", "DefendButton", "LeftButton", "RightButton" })
            Make(name, canvas.transform, typeof(RectTransform), typeof(Image), typeof(Animator));

        // All control scripts share one object. Each GetComponent call on it below therefore finds
        // the single instance that ControlSetter is given.
        GameObject controller = Make("Controller", null, typeof(Joystick), typeof(AttackButton), typeof(JumpButton),
            typeof(DefendButton), typeof(LeftButton), typeof(RightButton), typeof(ControlSetter));
        DefendButton defend = controller.GetComponent<DefendButton>();
        // Only DefendButton gets explicit padding; the other buttons keep their own defaults.
        defend.paddingRight = 5;
        defend.paddingBot = 30;
        ControlSetter setter = controller.GetComponent<ControlSetter>();
        setter.joystick = controller.GetComponent<Joystick>();
        setter.attackButton = controller.GetComponent<AttackButton>();
        setter.jumpButton = controller.GetComponent<JumpButton>();
        setter.leftButton = controller.GetComponent<LeftButton>();
        setter.rightButton = controller.GetComponent<RightButton>();

        GameObject pause = Make("PauseMenu", null, typeof(Animator));
        GameObject sliderButtons = Make("SliderButtons", pause.transform, typeof(ButtonSize));
        ButtonSize buttonSize = sliderButtons.GetComponent<ButtonSize>();
        buttonSize.ButtonSizeText = Make("ButtonSizeText", sliderButtons.transform, typeof(Text)).GetComponent<Text>();
        // The slider runs from 10 to 40. ValueChange takes no argument, so the listener drops the
        // new value. An input line "slider=SliderButtons:25" reaches this slider, because Program
        // searches the named object's children.
        Slider slider = Make("Slider", sliderButtons.transform, typeof(Slider)).GetComponent<Slider>();
        slider.minValue = 10;
        slider.maxValue = 40;
        slider.onValueChanged.AddListener(value => buttonSize.ValueChange());
        foreach (string name in new[] { "SoundButton", "MusicButton" })
        {
            GameObject go = Make(name, pause.transform, typeof(Image), typeof(SoundButton), typeof(Button));
            SoundButton sound = go.GetComponent<SoundButton>();
            // The two sound buttons differ only in the music flag, which is true for MusicButton
            // alone. Each click calls TurnSound on its own SoundButton.
            sound.music = name == "MusicButton";
            sound.SoundImage = go.GetComponent<Image>();
            go.GetComponent<Button>().onClick.AddListener(sound.TurnSound);
        }
        // The pause menu is returned so each scene can hang its own buttons under it.
        return pause;
    }

    static void Menu()
    {
        MainCamMenu cam = null;
        // Shared runs the callback before it returns, so cam is set by the time the menu buttons
        // below use it.
        GameObject pause = Shared(() =>
        {
            // The camera starts at x = 5, the x of LevelCube1 and the value given to cam.MinX.
            GameObject camera = Make("Main Camera", null, typeof(Camera), typeof(MainCamMenu), typeof(GUIOnOff)).At(5, 0, -10);
            camera.tag = "MainCamera";
            cam = camera.GetComponent<MainCamMenu>();
        });
        // Creates a copy of the AdsUnity prefab registered above.
        UnityEngine.Object.Instantiate(Resources.Load("AdsUnity"));

        Make("TextHD", pause.transform, typeof(Text)).GetComponent<Text>().text = "HD";
        Button("ResoButton", pause.transform, cam.ResoChange);
        Button("SaveButton", pause.transform, cam.SaveAndCloseSettings);
        // SettingsButton is a root object, not a child of the pause menu like the two buttons
        // before it.
        Button("SettingsButton", null, cam.SettingsButton);

        // LevelCube0 is an empty object, without the tag, renderer or LevelCube script of the
        // cubes below.
        Make("LevelCube0", null);
        string[] names = { "Run", "Fly" };
        // Level 1 ("Run") is placed at x = 5 and level 2 ("Fly") at x = 10, so the cubes stand 5
        // units apart, starting at MinX.
        for (int level = 1; level <= 2; level++)
        {
            GameObject cube = Make("LevelCube" + level, null, typeof(Renderer), typeof(MeshFilter), typeof(LevelCube)).At(level * 5, 0, 0);
            cube.tag = "LevelCube";
            LevelCube levelCube = cube.GetComponent<LevelCube>();
            levelCube.Level = level;
            levelCube.Name = names[level - 1];
            var stars = new Transform[3];
            for (int i = 0; i < 3; i++)
            {
                stars[i] = Make("Star" + (i + 1), cube.transform).transform;
                // The three star children start inactive.
                stars[i].gameObject.SetActive(false);
            }
            levelCube.OneStar = stars[0];
            levelCube.TwoStars = stars[1];
            levelCube.ThreeStars = stars[2];
            levelCube.BlueMesh = new Mesh();
        }

        GameObject texts = Make("LevelTexts", null);
        Make("LevelText1", texts.transform, typeof(TextMesh)).GetComponent<TextMesh>().text = "1";
        Make("LevelText2", texts.transform, typeof(TextMesh)).GetComponent<TextMesh>().text = "2";
        // MinX matches the first cube's x and LevelCount the number of cubes built above.
        cam.MinX = 5;
        cam.LevelCount = 2;
        cam.LevelTexts = texts.transform;

        CharMenu robot = Make("MenuRobot", null, typeof(Animator), typeof(CharMenu)).At(0, 1, 0).GetComponent<CharMenu>();
        robot.mainMenu = cam;
        // The robot starts disabled, and it and the camera hold references to each other.
        robot.enabled = false;
        cam.charMenu = robot;

        GameObject levelMenu = Make("LevelMenu", null, typeof(Animator), typeof(LevelMenu));
        LevelMenu menu = levelMenu.GetComponent<LevelMenu>();
        // Only the three star images are handed to LevelMenu; LevelName is a plain child.
        Make("LevelName", levelMenu.transform, typeof(Text));
        menu.Star1 = Make("LevelStar1", levelMenu.transform, typeof(Image)).GetComponent<Image>();
        menu.Star2 = Make("LevelStar2", levelMenu.transform, typeof(Image)).GetComponent<Image>();
        menu.Star3 = Make("LevelStar3", levelMenu.transform, typeof(Image)).GetComponent<Image>();
        Button("PlayButton", levelMenu.transform, menu.StartGame);
        Button("CloseButton", levelMenu.transform, menu.CloseMenu);

        Make("ProzentText", null, typeof(Text), typeof(ProzentText)).GetComponent<ProzentText>().Menu = cam;
        GameObject tipp = Make("BottomTipp", null, typeof(Text), typeof(BottomTipp));
        tipp.GetComponent<Text>().text = "Tap a cube to play.";
        Make("QuitText", null, typeof(Animator), typeof(QuitText));
        GameObject background = Make("BackGround", null, typeof(Renderer), typeof(BackGround));
        BackGround paint = background.GetComponent<BackGround>();
        paint.rend = background.GetComponent<Renderer>();
        // Entries 0 to 12 run from (0, 1, 0.5) in steps of 1/13: i = 12 gives about (0.92, 0.08,
        // 0.5). Entry 13 is a separate fixed color.
        paint.Colors = new Color[14];
        for (int i = 0; i < 13; i++)
            paint.Colors[i] = new Color(i / 13f, 1 - i / 13f, 0.5f);
        paint.Colors[13] = new Color(0.53f, 0.81f, 0.92f);

        GameObject mainMenu = Make("MainMenu", null, typeof(MainMenu));
        MainMenu loader = mainMenu.GetComponent<MainMenu>();
        // Loads scene 1, the platform level.
        Button("StartButton", mainMenu.transform, () => loader.LoadScene(1));

        // The menu cannon fires every 2 seconds after a 0.5-second delay, from a pool of 4 balls.
        // At moves it after Cannon has finished building it.
        Cannon(CubeCannon.CannonTypes.Stay, 2, 0.5f, 4).At(0, 3, 5);
    }

    // A cannon whose balls come from a pool of the CannonBall prefab at its muzzle, one unit up.
    static GameObject Cannon(CubeCannon.CannonTypes type, float intervall, float startDelay, int balls)
    {
        GameObject cannon = Make("Cannon", null, typeof(Renderer), typeof(CubeCannon));
        CubeCannon cubeCannon = cannon.GetComponent<CubeCannon>();
        cubeCannon.Type = type;
        cubeCannon.Intervall = intervall;
        cubeCannon.StartDelay = startDelay;
        // The Muzzle child sits one unit above the cannon's origin. Its pool loads HowMany copies
        // of the prefab stored under PathToPrefab.
        GameObjectPool pool = Make("Muzzle", cannon.transform, typeof(GameObjectPool)).At(0, 1, 0).GetComponent<GameObjectPool>();
        pool.PathToPrefab = "CannonBall";
        pool.HowMany = balls;
        cubeCannon.CannonBalls = pool;
        Make("Smoke", cannon.transform, typeof(ParticleSystem));
        return cannon;
    }

    // The part both levels share, after the shared objects; the scene adds its character and sets
    // game.Character and the camera's Follow.player.
    static Game Level(string startText, Game.GameTypes type, float gameTime, float[] starsTimes)
    {
        // The buttons call the Game made below, after the objects it is given.
        Game game = null;
        GameObject pause = Shared();
        // Each lambda reads game when it is clicked, so the later assignment of game is what these
        // buttons call.
        Button("ResumeButtonPause", pause.transform, () => game.ResumeButtonPause());
        Button("RetryButtonPause", pause.transform, () => game.RetryButtonPause());
        Button("MainMenuButtonPause", pause.transform, () => game.MainMenuButtonPause());

        GameObject end = Make("EndMenu", null, typeof(Animator));
        var endMenuStars = new EndMenuStar[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject star = Make("EndMenuStar" + (i + 1), end.transform, typeof(RectTransform), typeof(Image), typeof(EndMenuStar));
            // End-menu stars start at zero scale.
            star.transform.localScale = Vector3.zero;
            endMenuStars[i] = star.GetComponent<EndMenuStar>();
        }
        Button("RetryButtonEnd", end.transform, () => game.RetryButtonEnd());
        Button("NextLevelButtonEnd", end.transform, () => game.NextLevelButtonEnd());
        Button("MainMenuButtonEnd", end.transform, () => game.MainMenuButtonEnd());

        GameObject death = Make("DeathMenu", null, typeof(Animator));
        Button("RetryButtonDead", death.transform, () => game.RetryButtonDead());
        Button("MainMenuButtonDead", death.transform, () => game.MainMenuButtonDead());

        GameObject start = Make("StartText", null, typeof(Animator), typeof(Text), typeof(StartText));
        start.GetComponent<Text>().text = startText;
        Make("CountDown", start.transform, typeof(Text)).GetComponent<Text>().text = "3";

        GameObject stars = Make("Stars", null, typeof(RectTransform), typeof(Image), typeof(Animator), typeof(StarGUI));
        ((RectTransform)stars.transform).sizeDelta = new Vector2(300, 40);
        StarGUI starGui = stars.GetComponent<StarGUI>();
        for (int i = 0; i < 3; i++)
            starGui.StarImages[i] = Make("Star" + (i + 1), stars.transform, typeof(RectTransform), typeof(Image)).GetComponent<Image>();
        starGui.FillImage = Make("Fill", stars.transform, typeof(Image)).GetComponent<Image>();
        Make("GUI", null, typeof(GUIOnOff)).GetComponent<GUIOnOff>().Stars = stars.GetComponent<Image>();

        game = Make("Game", null, typeof(Game)).GetComponent<Game>();
        game.GameType = type;
        game.GameTime = gameTime;
        game.StarsTimes = starsTimes;
        game.EndMenuAnim = end.GetComponent<Animator>();
        game.DeathMenuAnim = death.GetComponent<Animator>();
        // Find depends on Shared having created "SoundManager" earlier in this same scene.
        game.soundManager = GameObject.Find("SoundManager").GetComponent<SoundManager>();
        game.EndMenuStars = endMenuStars;

        // The camera is created last in the shared part. Platform and Copter look it up as "Main
        // Camera" to place it and set up its Follow.
        GameObject camera = Make("Main Camera", null, typeof(Camera), typeof(Follow));
        camera.tag = "MainCamera";
        return game;
    }

    static void Platform()
    {
        // A 15-second level with star thresholds of 5, 8 and 11.
        Game game = Level("x: Reach the star", Game.GameTypes.PlatForm, 15, new float[] { 5, 8, 11 });

        GameObject character = Make("Character", null, typeof(Rigidbody), typeof(BoxCollider), typeof(Animator), typeof(CharController),
            typeof(CharJump), typeof(CharSpeed), typeof(GotHit)).At(0, 1, 0);
        character.tag = "Player";
        character.GetComponent<BoxCollider>().size = new Vector3(1, 2, 1);
        character.GetComponent<CharController>().Speed = 6;
        CharJump jump = character.GetComponent<CharJump>();
        jump.JumpForce = 8;
        jump.GroundCheck = new Transform[4];
        for (int i = 0; i < 4; i++)
            jump.GroundCheck[i] = Make("GroundCheck" + (i + 1), character.transform).At(i % 2 == 0 ? -0.4f : 0.4f, -0.9f, i < 2 ? -0.4f : 0.4f).transform;
        jump.Normal = new PhysicMaterial();
        jump.Ice = new PhysicMaterial();
        CharSpeed speed = character.GetComponent<CharSpeed>();
        speed.SpeedMulti = 2;
        speed.MaxTrail = 0.5f;
        GotHit gotHit = character.GetComponent<GotHit>();
        gotHit.parts = new Renderer[5];
        for (int i = 0; i < 5; i++)
            gotHit.parts[i] = Make("Part" + (i + 1), character.transform, typeof(Renderer)).GetComponent<Renderer>();
        gotHit.DieY = -7;
        Make("DeathExplode", character.transform, typeof(ParticleSystem));
        GameObject trail = Make("Trail", character.transform, typeof(TrailRenderer));
        Make("TrailParticles", trail.transform, typeof(ParticleSystem));
        Make("Shadow", character.transform, typeof(Projector));
        // The Game receives the character only after all of its parts are in place.
        game.Character = character;

        // The camera is placed 8 up and 10 back with a 30-degree downward pitch; deltaY and deltaZ
        // repeat those two offsets.
        GameObject camera = GameObject.Find("Main Camera").At(0, 8, -10);
        camera.transform.rotation = Quaternion.Euler(30, 0, 0);
        Follow follow = camera.GetComponent<Follow>();
        follow.player = character.transform;
        follow.deltaY = 8;
        follow.deltaZ = 10;
        follow.xDist = 3;
        follow.zDist = 3;

        // The ground box is 30 by 60 centered at (0, -0.5, 10). Its top is at y = 0 and it spans x
        // -15 to 15 and z -20 to 40.
        GameObject ground = Make("Ground", null, typeof(BoxCollider), typeof(Renderer)).At(0, -0.5f, 10);
        ground.tag = "Ground";
        ground.GetComponent<BoxCollider>().size = new Vector3(30, 1, 60);

        GameObject star = Make("Star", null, typeof(EndStar), typeof(Animator), typeof(BoxCollider)).At(0, 1, 20);
        // The goal star at z = 20 is a 1 by 2 by 1 trigger.
        TriggerBox(star, new Vector3(1, 2, 1));
        Make("StarParticles", star.transform, typeof(ParticleSystem));

        GameObject laser = Make("Laser", null, typeof(Laser)).At(-10, 1, -10);
        laser.GetComponent<Laser>().Intervall = 2;
        // The laser's LineTrans is its own transform; LaserWall is a separate 1 by 2 by 1 solid
        // box 40 units further along z.
        laser.GetComponent<Laser>().LineTrans = laser.transform;
        Make("Beam", laser.transform, typeof(LineRenderer));
        Make("LaserWall", null, typeof(BoxCollider)).At(-10, 1, 30).GetComponent<BoxCollider>().size = new Vector3(1, 2, 1);

        // This cannon follows the player within a distance of 8, firing every 1.5 seconds after a
        // 1-second delay from a pool of 5 balls.
        Cannon(CubeCannon.CannonTypes.Follow, 1.5f, 1, 5).At(10, 1, -10).GetComponent<CubeCannon>().FollowDistance = 8;

        CubeBombAI bomb = BombRobot("BombRobot", -8, -8);
        bomb.Type = CubeBombAI.Types.Follow;
        bomb.Speed = 3;
        bomb.Distance = 6;
        CubeBombAI patrol = BombRobot("PatrolRobot", 8, 8);
        patrol.Type = CubeBombAI.Types.Waypoints;
        patrol.Speed = 2;
        patrol.WaitTime = 1;
        // The patrol robot's waypoints are (0, 0, 6) and then zero, with a 1-second wait.
        patrol.Movements = new[] { new Vector3(0, 0, 6), Vector3.zero };

        GameObject spikes = Make("Spikes", null, typeof(BoxCollider), typeof(MakeDamage)).At(-5, 0.25f, 15);
        TriggerBox(spikes, new Vector3(2, 0.5f, 2));
        GameObject eater = Make("CubeEater", null, typeof(Animator), typeof(CubeEater)).At(5, 0.5f, 25);
        eater.GetComponent<CubeEater>().Intervall = 1;
        // The eater's Jaw child is a unit trigger carrying MakeDamage.
        TriggerBox(Make("Jaw", eater.transform, typeof(BoxCollider), typeof(MakeDamage)), Vector3.one);

        Rotator spinner = Make("Spinner", null, typeof(Renderer), typeof(Rotator)).At(-5, 1, 25).GetComponent<Rotator>();
        spinner.Axis = Vector3.up;
        spinner.Speed = 90;
        GameObject roundAbout = Make("RoundAbout", null, typeof(Rotator), typeof(RoundAbout)).At(0, 4, 30);
        roundAbout.GetComponent<Rotator>().Axis = Vector3.up;
        roundAbout.GetComponent<Rotator>().Speed = 45;
        roundAbout.GetComponent<RoundAbout>().Speed = 2;
        // RoundAbout's destination is an empty object 6 units beyond it along z.
        roundAbout.GetComponent<RoundAbout>().Destination = Make("RoundAboutEnd", null).At(0, 4, 36).transform;

        GameObject pad = Make("Pad", null, typeof(BoxCollider), typeof(Trigger)).At(5, 0.1f, 5);
        TriggerBox(pad, new Vector3(2, 1, 2));
        GameObject door = Make("Door", null, typeof(BoxCollider), typeof(Door)).At(5, 1, 12);
        door.transform.rotation = Quaternion.Euler(0, 90, 0);
        door.GetComponent<BoxCollider>().size = new Vector3(3, 2, 0.5f);
        door.GetComponent<Door>().ToOpen = door.transform;
        // The pad is a 2 by 1 by 2 trigger. Its Trigger holds the door and a PadTop child, and the
        // door's ToOpen is the door itself, rotated 90 degrees about y.
        pad.GetComponent<Trigger>().door = door.GetComponent<Door>();
        pad.GetComponent<Trigger>().Cube = Make("PadTop", pad.transform).transform;

        // Tagged Ground, so it counts as ground like the floor. It starts at x = -17, and its
        // waypoints are (-8, 0, 0) and zero.
        GameObject moving = Make("MovingCube", null, typeof(BoxCollider), typeof(Renderer), typeof(MovingCube)).At(-17, -0.5f, 0);
        moving.tag = "Ground";
        moving.GetComponent<BoxCollider>().size = new Vector3(4, 1, 4);
        MovingCube movingCube = moving.GetComponent<MovingCube>();
        movingCube.Speed = 2;
        movingCube.WaitTime = 1;
        movingCube.Movements = new[] { new Vector3(-8, 0, 0), Vector3.zero };

        GameObject falling = Make("FallingCube", null, typeof(Rigidbody), typeof(BoxCollider)).At(17, -0.5f, 5);
        falling.tag = "Ground";
        // The falling cube starts kinematic and without gravity.
        falling.GetComponent<Rigidbody>().isKinematic = true;
        falling.GetComponent<Rigidbody>().useGravity = false;
        // GetComponent returns the first BoxCollider, the solid one made with the object, because
        // the trigger is added only afterwards.
        falling.GetComponent<BoxCollider>().size = new Vector3(4, 1, 4);
        BoxCollider area = falling.AddComponent<BoxCollider>();
        area.isTrigger = true;
        // The trigger is 0.1 wider than the solid box on each side and 3 units high.
        area.size = new Vector3(4.2f, 3, 4.2f);
        falling.AddComponent<FallingCube>().Delay = 1;
        falling.GetComponent<FallingCube>().Mesh = Make("FallingCubeMesh", falling.transform).transform;
    }

    // The object's BoxCollider made a trigger of the given size.
    static void TriggerBox(GameObject go, Vector3 size)
    {
        BoxCollider box = go.GetComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = size;
    }

    // A bomb robot of the platform level standing on the floor at (x, z).
    static CubeBombAI BombRobot(string name, float x, float z)
    {
        // Robots stand at y = 0.5 on the floor, whose top is at y = 0.
        GameObject robot = Make(name, null, typeof(Rigidbody), typeof(BoxCollider), typeof(Animator), typeof(Renderer), typeof(CubeBombAI)).At(x, 0.5f, z);
        CubeBombAI ai = robot.GetComponent<CubeBombAI>();
        ai.parts = new Renderer[3];
        for (int i = 0; i < 3; i++)
            ai.parts[i] = Make("BombPart" + (i + 1), robot.transform, typeof(Renderer)).GetComponent<Renderer>();
        ai.FireParticle = Make("Fire", robot.transform, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
        ai.DieY = -10;
        Make("DeathExplode", robot.transform, typeof(ParticleSystem));
        return ai;
    }

    static void Copter()
    {
        // A 20-second level with star thresholds of 6, 10 and 14.
        Game game = Level("x: Fly to the star", Game.GameTypes.Copter, 20, new float[] { 6, 10, 14 });
        GameObject controller = GameObject.Find("Controller");
        // The left and right buttons' KeyboardTest is on everywhere except Android.
        controller.GetComponent<LeftButton>().KeyboardTest = Application.platform != RuntimePlatform.Android;
        controller.GetComponent<RightButton>().KeyboardTest = Application.platform != RuntimePlatform.Android;

        GameObject copter = Make("Copter", null, typeof(Rigidbody), typeof(BoxCollider), typeof(Animator), typeof(CopterController),
            typeof(GotHit)).At(0, 1, 0);
        copter.tag = "Player";
        Rigidbody body = copter.GetComponent<Rigidbody>();
        body.drag = 1;
        body.angularDrag = 10;
        CopterController control = copter.GetComponent<CopterController>();
        control.AccellerationUp = 15;
        control.AccellerationDown = 10;
        // 9.81 matches the magnitude of Unity's default gravity.
        control.AccellerationSteady = 9.81f;
        control.MaxVelocity = 6;
        control.AccellerationSide = 2;
        Make("DeathExplode", copter.transform, typeof(ParticleSystem));
        // Rotor is nested under a Body child, 0.7 above the copter's origin, with a flat 2 by 0.2
        // by 2 trigger box.
        GameObject rotor = Make("Rotor", Make("Body", copter.transform).transform, typeof(Rotor), typeof(BoxCollider)).At(0, 0.7f, 0);
        Rotor spin = rotor.GetComponent<Rotor>();
        spin.RotateAxis = new Vector3(0, 1, 0);
        spin.MaxRotorSpeed = 720;
        TriggerBox(rotor, new Vector3(2, 0.2f, 2));
        GotHit hit = copter.GetComponent<GotHit>();
        hit.Rotor = rotor.transform;
        hit.DieY = -7;
        game.Character = copter;

        // The camera is placed 3 up and 12 back, the same values as deltaY and deltaZ. Copter
        // switches Follow to its copter handling.
        GameObject camera = GameObject.Find("Main Camera").At(0, 3, -12);
        Follow follow = camera.GetComponent<Follow>();
        follow.Copter = true;
        follow.player = copter.transform;
        follow.deltaY = 3;
        follow.deltaZ = 12;
        follow.xDist = 3;
        follow.zDist = 3;

        // The ground spans x -10 to 30. The pillar stands at x = 8 and the star at x = 16, beyond
        // it.
        GameObject ground = Make("Ground", null, typeof(BoxCollider)).At(10, -0.5f, 0);
        ground.tag = "Ground";
        ground.GetComponent<BoxCollider>().size = new Vector3(40, 1, 10);
        Make("Pillar", null, typeof(BoxCollider)).At(8, 1.5f, 0).GetComponent<BoxCollider>().size = new Vector3(1, 3, 3);
        GameObject star = Make("Star", null, typeof(EndStar), typeof(Animator), typeof(BoxCollider)).At(16, 2, 0);
        TriggerBox(star, new Vector3(1, 2, 1));
        Make("StarParticles", star.transform, typeof(ParticleSystem));
    }
}
