// The game's four scenes, built in code as the Unity editor would build them from its scene files:
// objects, the scripts of src/ on them, their inspector values, the references between them and the
// buttons' listeners. Missing art, sound and video are blank placeholders with names; the inspector
// strings come from scenes.json.
using System;
using System.IO;
using System.Reflection;
using System.Text.Json;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.Video;

/// <summary>
/// Register hands Host one builder per scene index. Label and Strings read data, which only
/// Register sets, so no builder may run before Register.
/// </summary>
public static class Scenes
{
    /// <summary>The registration and notifications server stand-in (stubs/Server).</summary>
    public static string Server = Environment.GetEnvironmentVariable("GAME_SERVER") ?? "http://127.0.0.1:5080";

    /// <summary>
    /// The root of scenes.json. It has a "texts" object keyed by Label name, and one object per
    /// script type keyed by that type's name for Strings.
    /// </summary>
    static JsonElement data;

    public static void Register()
    {
        // A missing or malformed scenes.json throws here, before any scene is added. The file is
        // read from the app's base directory, not the working directory.
        data = JsonDocument.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "scenes.json"))).RootElement;
        // These indices are the ones the buttons below load: Run and Play Again load 2, and Finish
        // loads 1.
        Host.AddScene(0, Splash);
        Host.AddScene(1, Menu);
        Host.AddScene(2, Game);
        Host.AddScene(3, Keyboard);
    }

    static void Splash()
    {
        var splash = Obj("Splash").AddComponent<SplashIntroScript>();
        // The intros and colors arrays both hold two entries, in the same order.
        splash.intros = new[] { Video("IntroA", 1.5), Video("IntroB", 2) };
        splash.colors = new[] { new Color(1, 0.8f, 0.2f), new Color(0.3f, 0.6f, 1) };
        splash.sceneName = "Menu";
        splash.backGround = Add<Image>("Background", splash.gameObject);
        splash.introScreen = Add<CanvasGroup>("IntroScreen", splash.gameObject);
        splash.introImg = Add<VideoPlayer>("IntroVideo", splash.gameObject);
    }

    static void Menu()
    {
        // Strings only overwrites the fields named under "MenuManagerScript" in scenes.json. Every
        // field wired later in this method is set after it, so those assignments win over a
        // same-named JSON entry.
        var menu = Obj("Menu").AddComponent<MenuManagerScript>();
        Strings(menu);
        var ui = Obj("UIManager").AddComponent<UIManager>();
        var music = Obj("Music").AddComponent<MusicManager>();
        // The AudioSource goes on the Music object itself, beside MusicManager, not on a child.
        music.gameObject.AddComponent<AudioSource>();
        music.gameMusic = new AudioClip { name = "GameMusic" };
        music.UIMusic = new AudioClip { name = "MenuMusic" };
        music.buscaMarcadorSound = new AudioClip { name = "SearchMarker" };
        GameObject m = menu.gameObject;

        menu.slider = Add<Slider>("LanguageSlider", m);
        // The three panels of the name flow. Second and Run start hidden, so only the first is
        // shown when the scene opens.
        GameObject first = Obj("FirstPanel", m), second = Obj("SecondPanel", m), run = Obj("RunPanel", m);
        menu.FirstPanel = first;
        menu.SecondPanel = second;
        second.SetActive(false);
        run.SetActive(false);
        menu.welcomeText = Label(first, "welcomeText");
        // Listeners run in the order they were added: SaveName, then showing the run panel, then
        // the search sound.
        menu.startButtonText = Label(Btn(first, "Start", menu.SaveName, () => run.SetActive(true), music.PlayBuscaMarcador), "startButtonText");
        menu.escribeturnombre = Label(first, "escribeturnombre");
        menu.inputField = Add<InputField>("NameInput", first).gameObject;
        menu.inputFieldPLaceHolder = Label(menu.inputField, "inputFieldPLaceHolder");
        menu.seleccionaIdioma = Label(first, "seleccionaIdioma");
        menu.welcomeText2 = Label(second, "welcomeText2");
        menu.txt_hi = Label(second, "txt_hi");
        menu.dudeNameGO = Label(second, "dudeName").gameObject;
        menu.text_UserName = Label(second, "text_UserName");
        menu.startButton2Text = Label(Btn(second, "Continue", () => run.SetActive(true), music.PlayBuscaMarcador), "startButton2Text");
        menu.txt_Run = Label(run, "txt_Run");
        // Game music starts before scene 2, the Game builder, is loaded.
        menu.text_BtnRun = Label(Btn(run, "Run", music.PlayGameMusic, () => ui.LoadScene(2)), "text_BtnRun");

        GameObject instructions = Obj("InstructionsPanel", m), scores = Obj("ScoresPanel", m);
        menu.InstruccionsButtonText = Label(Btn(m, "Instructions", () => instructions.SetActive(true)), "InstruccionsButtonText");
        menu.ScoresButtonText = Label(Btn(m, "Scores", () => scores.SetActive(true), () => music.ChangeTune(2)), "ScoresButtonText");
        menu.ExitButtonText = Label(Btn(m, "Exit", ui.QuitGame), "ExitButtonText");
        menu.instructionsTitle = Label(instructions, "instructionsTitle");
        menu.giraRuedaGO = Obj("GiraRueda", instructions);
        menu.GiralaRueda = Label(menu.giraRuedaGO, "GiralaRueda");
        menu.panelInicioText = Label(instructions, "panelInicioText");
        menu.videoPlayer = Add<VideoPlayer>("InstructionsVideo", instructions);
        menu.EspVId = Video("InstruccionesES", 30);
        menu.ENgVId = Video("InstructionsEN", 30);
        menu.butonPlayVideo = Label(Btn(instructions, "PlayVideo", menu.videoPlayer.Play, music.stopPlay), "butonPlayVideo");
        menu.backButtonText = Label(Btn(instructions, "BackInstructions", () => instructions.SetActive(false), music.PlayMusic), "backButtonText");
        menu.newButtonPlayGO = Btn(instructions, "NewPlay", () => run.SetActive(true)).gameObject;
        menu.newButtonPlayInstru = Label(menu.newButtonPlayGO, "newButtonPlayInstru");
        // The panel is hidden only after its children are built. Each child keeps its own active
        // flag, so the Instructions button's SetActive(true) brings the whole panel back.
        instructions.SetActive(false);

        // This is the panel that UIManager.Start opens when the "Scores" preference is 2.
        ui.scoresPanel = scores;
        menu.ScoresTitle = Label(scores, "ScoresTitle");
        menu.volverInicio = Label(Btn(scores, "Back", () => scores.SetActive(false), () => music.ChangeTune(1)), "volverInicio");
        menu.volverJugar = Label(Btn(scores, "PlayFromScores", () => run.SetActive(true)), "volverJugar");
        menu.backButtonTextScore = Label(scores, "backButtonTextScore");
        var sorter = Obj("ScoresSorter").AddComponent<ScoresSorter>();
        var records = new Text[5];
        // These are parallel arrays: index i names the same cereal box in both.
        string[] boxes = { "Glacs", "ChocoGlacs", "ChocoROnis", "ChocoNubis", "FrutiRolls" };
        string[] unlocks = { "unlockTextGla", "unlockTextCG", "unlockTextCR", "unlockTextCN", "unlockTextFR" };
        for (int i = 0; i < 5; i++)
        {
            // For i = 1 the names are scoreChocoGlacs, desbloqueaPanelChocoGlacs and
            // scoreboardChocoGlacs. Set finds fields by these exact names, so they must match
            // ScoresSorter's and MenuManagerScript's fields.
            GameObject box = Obj("score" + boxes[i], scores), unlock = Obj("desbloqueaPanel" + boxes[i], box), board = Obj("scoreboard" + boxes[i], box);
            Set(sorter, "score" + boxes[i], box);
            Set(sorter, "desbloqueaPanel" + boxes[i], unlock);
            Set(sorter, "scoreboard" + boxes[i], board);
            Set(sorter, "scoreText" + boxes[i], Label(board, "scoreText" + boxes[i]));
            Set(menu, unlocks[i], Label(unlock, unlocks[i]));
            records[i] = Label(board, "record" + boxes[i]);
            // Each scoreboard starts hidden, while its unlock panel stays active.
            board.SetActive(false);
        }
        // The records follow the order of boxes, so records[0] is Glacs.
        menu.recordsTexts = records;
        scores.SetActive(false);

        var mail = Obj("Mail").AddComponent<MailManager>();
        var api = Obj("Api").AddComponent<ConsultasAPI>();
        GameObject mailPanel = Obj("MailPanel", mail.gameObject);
        // Resend only opens the mail panel. Submitting goes through MailManager.CheckMail with the
        // mail input.
        mail.buttonResend = Btn(mail.gameObject, "ResendButton", () => mailPanel.SetActive(true));
        mail.buttonWallpaper = Btn(mail.gameObject, "WallpaperButton");
        mail.mailQuery = api;
        sorter.queryScores = api;
        menu.txt_PanelMail = Label(mailPanel, "txt_PanelMail");
        api.inputMail = Add<InputField>("MailInput", mailPanel);
        api.url = Server + "/registro";
        api.mailManager = mail;
        mail.animatorWrongMail = Add<Animator>("WrongMail", mailPanel);
        menu.text_WrongMail = Label(mail.animatorWrongMail.gameObject, "text_WrongMail");
        menu.txt_BtnSubmit = Label(Btn(mailPanel, "Submit", () => mail.CheckMail(api.inputMail)), "txt_BtnSubmit");
        menu.txt_BtnCanel = Label(Btn(mailPanel, "Cancel", () => mailPanel.SetActive(false)), "txt_BtnCanel");
        api.confirmPanel = Obj("ConfirmPanel", mailPanel);
        menu.txt_PanelMailConfirm_1 = Label(api.confirmPanel, "txt_PanelMailConfirm_1");
        menu.txt_PanelMailConfirm_2 = Label(api.confirmPanel, "txt_PanelMailConfirm_2");
        menu.text_BtnGetIt = Label(Btn(api.confirmPanel, "GetIt", () => mailPanel.SetActive(false)), "text_BtnGetIt");
        api.errorPanel = Obj("ErrorPanel", mailPanel);
        menu.text_Error = Label(api.errorPanel, "text_Error");
        // Confirm and error panels start hidden inside the hidden mail panel. ConsultasAPI opens
        // one of them when the POST comes back.
        api.confirmPanel.SetActive(false);
        api.errorPanel.SetActive(false);
        mailPanel.SetActive(false);

        var facebook = Obj("Facebook").AddComponent<FacebookManager>();
        Btn(m, "FacebookLogin", facebook.FacebookLogin);
        GameObject admin = Obj("Admin");
        admin.AddComponent<AdminCanvas>();
        Btn(admin, "Reset", facebook.ResetParameters);
        var wheel = Obj("Wheel").AddComponent<rotation>();
        wheel.zRotation = 1;
        // The mark sits at local x = 1, off the wheel's centre.
        Obj("WheelMark", wheel.gameObject, 1).AddComponent<MeshRenderer>();
        Btn(wheel.gameObject, "SpinOn", wheel.clickOn);
        Btn(wheel.gameObject, "SpinOff", wheel.clickOff);
        // Fill runs last, so it creates children only for MenuManagerScript fields that nothing
        // above has set.
        Fill(menu);
    }

    static void Game()
    {
        var ar = Obj("ARManager").AddComponent<ARManager>();
        var manager = Obj("Manager").AddComponent<Manager>();
        // The spawner sits at z = 20, ahead of the player at the origin. The destroyer is at z =
        // -5 behind the player, and Appear is at z = 15.
        var spawner = Obj("Spawner", null, 0, 0, 20).AddComponent<Spawner>();
        var player = Obj("Player").AddComponent<PlayerMoveControls>();
        var timer = Obj("Timer").AddComponent<Timer>();
        var lang = Obj("Lang").AddComponent<ARLangVerfier>();
        var ui = Obj("UIManager").AddComponent<UIManager>();
        Strings(lang);
        GameObject m = manager.gameObject;

        ar.manager = manager;
        ar.timer = timer;
        ar.spawner = spawner;
        ar.player = player;
        ar.audioSource = ar.gameObject.AddComponent<AudioSource>();
        ar.gameOverClip = new AudioClip { name = "GameOver" };
        manager.spawner = spawner.gameObject;
        // The destroyer's box is centred on its object and measures 6 wide, 6 high and 1 deep.
        manager.destroyer = Box(Obj("Destroyer", null, 0, 0, -5), 0, 6, 6, 1).gameObject;
        manager.destroyer.tag = "Destroyer";

        manager.CanvasInputName = Obj("CanvasInputName", m);
        lang.RUReady = Label(manager.CanvasInputName, "RUReady");
        manager.input = Add<InputField>("NameInput", manager.CanvasInputName).gameObject;
        // Start, Skip and the welcome screen's Start all share this action. On Start and Skip the
        // name is saved or skipped first, because that listener is added before this one.
        UnityAction startRound = () =>
        {
            manager.StartGame();
            spawner.stillPlayingToTrue();
            timer.startTimer();
            timer.startClock();
            manager.CanvasInputName.SetActive(false);
            manager.CanvasWelcome.SetActive(false);
        };
        lang.startButtonText = Label(Btn(manager.CanvasInputName, "Start", manager.SavePlayerName, startRound), "startButtonText");
        Btn(manager.CanvasInputName, "Skip", manager.PlayerSkippedName, startRound);
        manager.CanvasInputName.SetActive(false);
        // startRound reads manager.CanvasWelcome when it runs, not when it was defined, so this
        // later assignment is in place by the time any button fires.
        manager.CanvasWelcome = Obj("CanvasWelcome", m);
        manager.playernametext = Label(manager.CanvasWelcome, "playernametext").gameObject;
        Btn(manager.CanvasWelcome, "Start", startRound);
        manager.CanvasWelcome.SetActive(false);
        manager.CounterPanel = Obj("CounterPanel", m);
        manager.counter = Label(manager.CounterPanel, "counter");
        manager.CanvasGeneral = Obj("CanvasGeneral", m);
        manager.textNumber = Label(manager.CanvasGeneral, "textNumber");
        Btn(manager.CanvasGeneral, "Left", () => player.Move(false));
        Btn(manager.CanvasGeneral, "Right", () => player.Move(true));
        Btn(manager.CanvasGeneral, "Jump", player.MoveUp);
        Btn(manager.CanvasGeneral, "Pause", manager.ShowPausePanel);
        manager.CanvasGeneral.SetActive(false);
        manager.CanvasPause = Obj("CanvasPause", m);
        Btn(manager.CanvasPause, "Resume", manager.ResumeGame, () => manager.CanvasPause.SetActive(false));
        manager.CanvasPause.SetActive(false);
        UnityAction playAgain = () => ui.LoadScene(2);
        // Game adds no MusicManager, so Finish relies on MusicManager.Instance being set when it
        // is clicked.
        UnityAction finish = () => { MusicManager.Instance.changescreens(); MusicManager.Instance.PlayMenuMusic(); ui.LoadScene(1); };
        // The same object serves as ARManager's game-over panel and Manager's reset panel, so both
        // scripts show and hide one panel.
        ar.gameOverPanel = manager.ResetPanel = Obj("ResetPanel", m);
        lang.felicidadesText = Label(manager.ResetPanel, "felicidadesText");
        manager.finalScore = Label(manager.ResetPanel, "finalScore");
        lang.volverJugarButton = Label(Btn(manager.ResetPanel, "PlayAgain", playAgain), "volverJugarButton");
        lang.terminarButton = Label(Btn(manager.ResetPanel, "Finish", finish), "terminarButton");
        ar.timesUpPanel = Obj("TimesUpPanel", m);
        lang.timesupText = Label(ar.timesUpPanel, "timesupText");
        Btn(ar.timesUpPanel, "PlayAgain", playAgain);
        Btn(ar.timesUpPanel, "Finish", finish);
        ar.timesUpPanel.SetActive(false);
        Fill(manager);
        Fill(lang);

        // The ground box is centred at z = 5 and is 40 deep, so it spans z = -15 to 25. That
        // covers the destroyer at -5 and the spawner at 20.
        GameObject ground = Box(Obj("Ground", null, 0, -0.45f, 5), 0, 4, 1, 40).gameObject;
        ground.tag = "Ground";
        ground.AddComponent<MeshRenderer>();
        Box(Obj("Appear", null, 0, 0, 15), 0, 6, 6, 1).gameObject.AddComponent<AppearObstacles>();
        spawner.groundGO = ground;
        spawner.destroyer = manager.destroyer;
        spawner.Manager = ar;
        // The kind of tree stays empty until a cereal box button below calls receiveKindOfTree.
        spawner.kindOfTree = "";
        // The characters give the left, centre and right lanes in order. All three obstacles leave
        // the right lane empty.
        spawner.obstacles = new[] { Obstacles("RockTree", 'R', 'T', ' '), Obstacles("Tree", ' ', 'T', ' '), Obstacles("TreeRock", 'T', 'R', ' ') };
        spawner.startTimeObstacles = 2;
        spawner.decreaseTimeObstacles = 0.002f;
        spawner.minTImeBetweenObs = 1;
        spawner.timeInGame = 1;
        spawner.maxTimeGame = 1.5f;
        spawner.incrementInTimeGame = 0.01f;
        spawner.obstacleSpeed = 6;
        spawner.incrementObstacleSpeed = 0.5f;
        spawner.maxObstacleSpeed = 12;
        Fill(spawner);

        player.characterParent = Obj("Parent");
        player.characterParent.AddComponent<Parent>();
        // A lane marker of 0 puts carril1 and carril5 both at x = 0.
        Player(player, spawner, 0);
        // These lane x values match the obstacle lanes (lane - 1) and the three clock positions.
        Set(player, "xPositions", new float[] { -1, 0, 1 });

        GameObject clock = Host.Prefab(Box(Obj("Clock"), 0.3f, 0.6f, 0.6f).gameObject);
        clock.tag = "clock";
        var clockScript = clock.AddComponent<timerScript>();
        clockScript.value = 1;
        clockScript.FBX_Reloj = Obj("FBX_Reloj", clock);
        clockScript.FBX_Reloj.AddComponent<MeshRenderer>();
        clockScript.grabClockPS = Add<ParticleSystem>("ClockParticles", clock);
        // One clock prefab is shared by the spawner and the timer.
        spawner.clockPrefab = timer.clockPrefab = clock;
        timer.spawner = spawner;
        timer.aRManager = ar;
        timer.maxTime = 1;
        timer.speed = 0.04f;
        timer.resetTimerClocks = 15;
        timer.normal = new Color(0.2f, 0.8f, 0.2f);
        timer.half = new Color(1, 0.8f, 0);
        timer.low = new Color(1, 0.2f, 0.2f);
        timer.timer = Add<Slider>("TimeBar", timer.gameObject);
        timer.clockAnimator = Add<Animator>("Clock", timer.gameObject);
        timer.clockParent = Obj("Clocks");
        // The clocks sit at x = -1, 0 and 1, the same lanes as the obstacles, at the spawner's
        // depth of 20.
        timer.positions = new[] { Obj("ClockLeft", null, -1, 0, 20).transform, Obj("ClockCenter", null, 0, 0, 20).transform, Obj("ClockRight", null, 1, 0, 20).transform };
        timer.audioSource2 = Add<AudioSource>("TimerSound", timer.gameObject);
        // The clips are, by index: 0 tick, 1 times up, 2 grab.
        timer.clockClips = new[] { new AudioClip { name = "ClockTick" }, new AudioClip { name = "TimesUp" }, new AudioClip { name = "ClockGrab" } };
        Fill(timer);

        var scores = Obj("Scores").AddComponent<Scores>();
        scores.enableHighScores = true;
        scores.topScoreNumber = Label(scores.gameObject, "TopScore").gameObject;
        scores.playerNameGO = Label(scores.gameObject, "PlayerName").gameObject;
        scores.transformTextScore = Obj("ScoreList", scores.gameObject).transform;
        var row = Host.Prefab(Obj("PrefabScore")).AddComponent<PrefabScore>();
        row.gameObject.AddComponent<ScorePrefabScript>();
        row.textScore = Label(row.gameObject, "textScore");
        row.Cereal = Add<Image>("Cereal", row.gameObject);
        scores.prefabTextScore = row.gameObject;

        var notifications = Obj("Notifications").AddComponent<ScriptOneS>();
        notifications.id_app = "demo-app";
        // With GAME_SERVER unset this is the route that StubServer.Notify answers.
        notifications.notificationsUrl = Server + "/api/v1/notifications";

        var tunnel = Obj("Tunnel", null, 0, 0, 10);
        tunnel.AddComponent<MeshFilter>().sharedMesh = Quad("TunnelMesh");
        tunnel.AddComponent<MeshCollider>();
        tunnel.AddComponent<MeshRenderer>();
        tunnel.AddComponent<ReverseNormals>();

        // Each button sets the spawner's tree kind to its own name, then starts the sequence. A C#
        // foreach gives every pass its own box variable, so each lambda keeps its own name. A null
        // parent puts the button at the root.
        foreach (string box in new[] { "FrutiRolls_24", "ronis_24", "chocoglacs_24", "nubis_24", "glacs1_24" })
            Btn(null, box, () => spawner.receiveKindOfTree(box), manager.Startseq);
    }

    static void Keyboard()
    {
        // This builds only what the old controls and the timer need: a spawner with no obstacles,
        // and one ground object that serves as both ground and destroyer.
        var character = Obj("TestCharacter").AddComponent<TestSimpleControler>();
        character.moveto = Obj("Target", null, 0, 0, 5).transform;
        Add<Animator>("Model", character.gameObject).gameObject.AddComponent<MeshRenderer>();
        var ar = Obj("ARManager").AddComponent<ARManager>();
        ar.gameOverPanel = Obj("GameOverPanel", ar.gameObject);
        ar.gameOverPanel.SetActive(false);
        var spawner = Obj("Spawner", null, 0, 0, 20).AddComponent<Spawner>();
        GameObject ground = Box(Obj("Ground", null, 0, -0.45f, 5), 0, 4, 1, 40).gameObject;
        ground.tag = "Ground";
        spawner.groundGO = spawner.destroyer = ground;
        spawner.obstacles = new GameObject[0];
        var timer = Obj("Timer").AddComponent<Timer>();
        timer.spawner = spawner;
        timer.aRManager = ar;
        timer.maxTime = 1;
        ar.timer = timer;
        Fill(timer);
        var old = Obj("OldPlayer").AddComponent<PlayerMoveControls_old>();
        // A lane marker of 0.2 puts carril1 at x = 0.2 and carril5 at x = -0.2.
        Player(old, spawner, 0.2f);
    }

    /// <summary>The runner's body: Rigidbody, Animator, lanes, the two colliders and the stars.</summary>
    static void Player(MonoBehaviour controls, Spawner spawner, float laneMarker)
    {
        GameObject p = controls.gameObject;
        p.AddComponent<Rigidbody>();
        p.AddComponent<MeshRenderer>();
        // The fields are set by name, so PlayerMoveControls and PlayerMoveControls_old must both
        // declare them under these names.
        Set(controls, "animator", p.AddComponent<Animator>());
        Set(controls, "spawner", spawner.gameObject);
        Set(controls, "carril1", Obj("carril1", null, laneMarker));
        Set(controls, "carril5", Obj("carril5", null, -laneMarker));
        Set(controls, "speed", 0.2f);
        Set(controls, "angleToRotate", 20f);
        // The low box spans y = 0 to 0.5 and the upper box y = 1.2 to 1.8. lowCollider takes the
        // GameObject, upperCollider the BoxCollider.
        GameObject low = Box(Obj("LowCollider", p), 0.25f, 0.6f, 0.5f).gameObject;
        low.tag = "UnderCollider";
        Set(controls, "lowCollider", low);
        BoxCollider upper = Box(Obj("UpperCollider", p), 1.5f, 0.6f, 0.6f);
        upper.tag = "UpperCollider";
        Set(controls, "upperCollider", upper);
        GameObject stars = Obj("Stars", p, 0, 2);
        stars.AddComponent<randomParticleRotation>().z = true;
        stars.AddComponent<MeshRenderer>();
        Set(controls, "particlesStars", stars);
        // Fill runs last and only creates what the Set calls above left null.
        Fill(controls);
    }

    /// <summary>An obstacle prefab: per lane (left, centre, right) a Rock, a Tree with its five fruits, or nothing.</summary>
    static GameObject Obstacles(string name, params char[] lanes)
    {
        GameObject root = Host.Prefab(Obj(name));
        // Lane 0, 1 and 2 map to x = -1, 0 and 1. Fewer than three characters throws
        // IndexOutOfRangeException.
        for (int lane = 0; lane < 3; lane++)
        {
            if (lanes[lane] == ' ') continue;
            bool tree = lanes[lane] == 'T';
            // A tree's box spans y = 0 to 3 and a rock's y = 0 to 0.6. So a rock reaches only the
            // player's low box, and a tree reaches both.
            GameObject o = Box(Obj(tree ? "Tree" : "Rock", root, lane - 1), tree ? 1.5f : 0.3f, 0.8f, tree ? 3 : 0.6f).gameObject;
            o.tag = "Obstacle";
            o.AddComponent<MeshRenderer>();
            o.AddComponent<ObstacleScript>();
            if (!tree) continue;
            var arbol = o.AddComponent<ArbolScript>();
            // Each public field gets one hidden child named after it, 2.5 up on the tree. SetValue
            // throws if a field's type cannot hold a GameObject.
            foreach (FieldInfo f in typeof(ArbolScript).GetFields())
            {
                GameObject fruit = Obj(f.Name, o, 0, 2.5f);
                fruit.AddComponent<MeshRenderer>();
                fruit.SetActive(false);
                f.SetValue(arbol, fruit);
            }
        }
        return root;
    }

    static Mesh Quad(string name)
    {
        // Every normal points back, along -z. The two triangles share indices 0 and 2 to form one
        // quad.
        var mesh = new Mesh { name = name, normals = new[] { Vector3.back, Vector3.back, Vector3.back, Vector3.back } };
        mesh.SetTriangles(new[] { 0, 1, 2, 2, 3, 0 }, 0);
        return mesh;
    }

    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
    {
        var g = new GameObject(name);
        // Because worldPositionStays is false, the position below is relative to the parent, or in
        // world space when there is no parent.
        if (parent != null) g.transform.SetParent(parent.transform, false);
        g.transform.localPosition = new Vector3(x, y, z);
        return g;
    }

    static T Add<T>(string name, GameObject parent) where T : Component => Obj(name, parent).AddComponent<T>();

    /// <summary>
    /// Only the y of the centre can move. Depth defaults to 0.6.
    /// </summary>
    static BoxCollider Box(GameObject g, float centerY, float width, float height, float depth = 0.6f)
    {
        var box = g.AddComponent<BoxCollider>();
        box.center = new Vector3(0, centerY, 0);
        box.size = new Vector3(width, height, depth);
        return box;
    }

    /// <summary>A Text whose starting words, where the scene has any, come from scenes.json's "texts".</summary>
    static Text Label(GameObject parent, string name)
    {
        var text = Add<Text>(name, parent);
        // A missing "texts" object throws. A name absent from it leaves the Text as it is, and a
        // value that is not a string throws.
        if (data.GetProperty("texts").TryGetProperty(name, out JsonElement words)) text.text = words.GetString();
        return text;
    }

    static Text Label(Button button, string name) => Label(button.gameObject, name);

    /// <summary>
    /// Every button also gets an Image. A null parent leaves it at the root.
    /// </summary>
    static Button Btn(GameObject parent, string name, params UnityAction[] onClick)
    {
        GameObject g = Obj(name, parent);
        g.AddComponent<Image>();
        var button = g.AddComponent<Button>();
        foreach (var call in onClick) button.onClick.AddListener(call);
        return button;
    }

    static VideoClip Video(string name, double seconds) => new VideoClip { name = name, length = seconds };

    static void Set(object target, string field, object value)
    {
        // A field that is missing, or private on a base class, gives null here and then a
        // NullReferenceException.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }

    /// <summary>The script's English and Spanish inspector strings.</summary>
    static void Strings(MonoBehaviour script) => JsonUtility.FromJsonOverwrite(data.GetProperty(script.GetType().Name).GetRawText(), script);

    /// <summary>Every unset public object field of the script gets a new child (or blank asset) named after the field.</summary>
    static void Fill(MonoBehaviour script)
    {
        foreach (FieldInfo f in script.GetType().GetFields())
        {
            // Fill skips fields that are already set, fields that are not Unity objects, and
            // script types.
            if (f.GetValue(script) != null || !typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType) || typeof(MonoBehaviour).IsAssignableFrom(f.FieldType)) continue;
            object value;
            // A GameObject becomes a child, and a component becomes a child carrying that
            // component. Any other asset type, such as AudioClip, is built with its parameterless
            // constructor.
            if (f.FieldType == typeof(GameObject)) value = Obj(f.Name, script.gameObject);
            else if (typeof(Component).IsAssignableFrom(f.FieldType)) value = Obj(f.Name, script.gameObject).AddComponent(f.FieldType);
            else value = Activator.CreateInstance(f.FieldType);
            ((UnityEngine.Object)value).name = f.Name;
            // For example, an unset public AudioClip field named clip gets a new AudioClip named
            // "clip".
            f.SetValue(script, value);
        }
    }
}
