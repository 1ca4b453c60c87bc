/*
 * Builds in code the prefabs and both scenes that Program drives. Register makes the car, bot car,
 * particle and escape-canvas prefabs, which Host keeps out of the scene. It also hooks
 * SceneManager.sceneLoaded so that each load calls BuildMainMenu or BuildLevel, and objects made
 * there get their Awake only after the handler returns. The helpers New, Child, NewButton,
 * NewSlider and Control each make one GameObject with the components a scene file would hold.
 * BuildMainMenu stores the play button in playButton for Program to press.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects in code, as Unity's scene files would, and wires the UI events
/// that the inspector wires. Blank sprites stand where the art would be.
/// </summary>
public static class Scenes
{
    public const string MainMenu = "MainMenu";
    public const string Level = "Level1";
    public const int CheckPointCount = 8;

    /// <summary>
    /// Filled once by Register and handed to each newly built menu's CarSelectionManager as
    /// availableCars and availableBotCars.
    /// </summary>
    public static GameObject[] cars;
    public static GameObject[] botCars;
    public static GameObject escapeCanvas;
    /// <summary>
    /// Set anew each time the menu is built; Program presses it to load the chosen level.
    /// </summary>
    public static Button playButton;

    public static void Register()
    {
        // One particle prefab serves every car for its checkpoint, lap and race-end effects.
        GameObject particles = Host.Prefab("Particles");
        particles.AddComponent<ParticleSystem>();
        cars = new[]
        {
            Car("Racer", 2.5f, 60, 17, 3500, false, particles),
            Car("Drifter", 2.8f, 75, 6, 2000, false, particles),
            Car("Truck", 2.2f, 40, 28, 6500, false, particles)
        };
        // GameManager gives bot i (counting from 0) availableBotCars[i % 2], so bots alternate:
        // bots 0 and 2 drive Bot, bot 1 drives Bot Truck.
        botCars = new[] { Car("Bot", 2.5f, 60, 17, 3500, true, particles), Car("Bot Truck", 2.2f, 45, 25, 6000, true, particles) };
        escapeCanvas = Host.Prefab("EscapeCanvas");
        Child(escapeCanvas, "Close").AddComponent<DestroyObjectButton>().objectToDestroy = escapeCanvas;
        // Host raises sceneLoaded after clearing the old scene's objects and before any Awake, so
        // each handler builds a fresh scene.
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            if (scene.name == MainMenu) BuildMainMenu(); else BuildLevel();
        };
    }

    /// <summary>
    /// The Racer, Drifter and Truck rows in Register differ only in these four numbers, and bot
    /// cars also get CarBotControl.
    /// </summary>
    static GameObject Car(string carName, float speed, float steering, float drift, float weight, bool bot, GameObject particles)
    {
        GameObject car = Host.Prefab(carName);
        car.tag = "Player";
        car.AddComponent<SpriteRenderer>().sprite = new Sprite();
        // The collider is 0.6 by 0.3 units before scaling and turning; the physics stub turns it
        // into an axis-aligned box for trigger checks.
        car.AddComponent<BoxCollider2D>().size = new Vector2(0.6f, 0.3f);
        CarMovement movement = car.AddComponent<CarMovement>();
        movement.carName = carName;
        movement.maxSpeed = speed;
        movement.steering = steering;
        movement.antiDriftFactor = drift;
        movement.weight = weight;
        car.AddComponent<CarID>();
        GameObject outline = Child(car, "Outline");
        outline.AddComponent<SpriteRenderer>().sprite = new Sprite();
        // The outline child starts inactive; Program reads the colour of its SpriteRenderer to
        // tell bots from players.
        outline.SetActive(false);
        car.AddComponent<CarOutlineHandler>().outlineObject = outline;
        CarCheckPointChecker checker = car.AddComponent<CarCheckPointChecker>();
        checker.rankTextMesh = Child(car, "Rank").AddComponent<TextMeshPro>();
        checker.rankTextMesh.gameObject.AddComponent<Animator>();
        checker.checkPointParticles = checker.lapParticles = checker.raceEndParticles = particles;
        if (bot)
        {
            car.AddComponent<CarBotControl>();
        }
        return car;
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        return child;
    }

    /// <summary>
    /// Makes a scene object, not a prefab, holding only T.
    /// </summary>
    static T New<T>(string name) where T : Component
    {
        return new GameObject(name).AddComponent<T>();
    }

    /// <summary>
    /// A null onClick gives a button with no listener, for callers that add their own component or
    /// listener afterwards.
    /// </summary>
    static Button NewButton(string name, UnityAction onClick)
    {
        Image image = New<Image>(name);
        Button button = image.gameObject.AddComponent<Button>();
        if (onClick != null)
        {
            button.onClick.AddListener(onClick);
        }
        return button;
    }

    static Slider NewSlider(string name, float min, float max)
    {
        Slider slider = New<Slider>(name);
        slider.minValue = min;
        slider.maxValue = max;
        GameObject fill = Child(slider.gameObject, "Fill");
        slider.fillRect = fill.AddComponent<RectTransform>();
        fill.AddComponent<Image>();
        return slider;
    }

    static void Camera(bool adjust)
    {
        // Tagged MainCamera so that Camera.main, which looks the tag up, finds it. At z = -10 it
        // stands in front of the z = 0 plane.
        Camera camera = New<Camera>("Main Camera");
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 0, -10);
        if (adjust)
        {
            camera.gameObject.AddComponent<AdjustCameraSize>();
        }
    }

    static void BuildMainMenu()
    {
        Camera(false);
        New<ColorManager>("ColorManager");
        New<PlayerCountManager>("PlayerCountManager");
        CarSelectionManager carSelection = New<CarSelectionManager>("CarSelectionManager");
        carSelection.availableCars = cars;
        carSelection.availableBotCars = botCars;
        New<ControlSettingsManager>("ControlSettingsManager");
        LevelManager levelManager = New<LevelManager>("LevelManager");
        // The level name converts to a SceneObject through its implicit operator.
        levelManager.availableGameLevels = new SceneObject[] { Level };
        levelManager.escapeCanvasPrefab = escapeCanvas;
        New<LevelSelectionManager>("LevelSelectionManager");

        PlayerSelection selection = New<PlayerSelection>("PlayerSelection");
        selection.playerTextMesh = New<TextMeshProUGUI>("PlayerCountText");
        selection.decreaseButton = NewButton("DecreasePlayers", selection.DecreasePlayers);
        selection.increaseButton = NewButton("IncreasePlayers", selection.IncreasePlayers);
        selection.carPoints = new Transform[10];
        for (int i = 0; i < 10; i++)
        {
            selection.carPoints[i] = new GameObject("CarPoint" + i).transform;
            // Ten menu car points 2 units apart along y = -2: i = 0 is at x = -9 and i = 9 at x =
            // 9.
            selection.carPoints[i].position = new Vector3(-9 + 2 * i, -2, 0);
        }

        BotSelection bots = New<BotSelection>("BotSelection");
        bots.myToggle = New<Toggle>("BotToggle");
        bots.myToggle.isOn = true;
        bots.myToggle.onValueChanged.AddListener(on => bots.HandleToggleSwitch());
        bots.mySlider = NewSlider("BotSlider", 2, 10);
        bots.mySlider.onValueChanged.AddListener(value => bots.HandleSliderValueChanged());
        bots.infoTextMesh = New<TextMeshProUGUI>("BotText");

        // One car display and one pick button for each player ID 0 to 9; Program finds the pick
        // button with playerID 1.
        for (int i = 0; i < 10; i++)
        {
            CarSelectionUIDisplay display = New<CarSelectionUIDisplay>("CarDisplay" + i);
            display.playerID = i;
            display.carTextMesh = New<TextMeshProUGUI>("CarName" + i);
            display.carImage = New<Image>("CarImage" + i);
            display.carOutlineImage = New<Image>("CarOutline" + i);
            display.speedSlider = NewSlider("Speed" + i, 0, 1);
            display.handlingSlider = NewSlider("Handling" + i, 0, 1);
            display.driftSlider = NewSlider("Drift" + i, 0, 1);
            display.weightSlider = NewSlider("Weight" + i, 0, 1);
            NewButton("CarPick" + i, null).gameObject.AddComponent<CarSelectionUIButton>().playerID = i;
        }

        PlayerCustomizationScript customization = New<PlayerCustomizationScript>("PlayerCustomization");
        customization.colorPicker = customization.gameObject.AddComponent<ColorPicker>();
        customization.myBodyImages = new[] { New<Image>("Body"), New<Image>("BodyPreview") };

        ApplyColorsToPlayerSelection playerImages = New<ApplyColorsToPlayerSelection>("PlayerImages");
        playerImages.players = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {
            playerImages.players[i] = New<Image>("PlayerImage" + i).gameObject;
        }
        New<Image>("PlayerBadge").gameObject.AddComponent<PlayerImageColor>().playerID = 0;

        ControlSettingsMenu controls = New<ControlSettingsMenu>("ControlSettingsMenu");
        // All four control toggles share one ToggleGroup, and any change calls HandleToggleChange.
        ToggleGroup group = controls.gameObject.AddComponent<ToggleGroup>();
        controls.myToggles = new Toggle[4];
        for (int i = 0; i < 4; i++)
        {
            controls.myToggles[i] = New<Toggle>("ControlToggle" + i);
            controls.myToggles[i].group = group;
            controls.myToggles[i].onValueChanged.AddListener(on => controls.HandleToggleChange());
        }

        SoundOnOffMixerSlider sound = New<SoundOnOffMixerSlider>("SoundSlider");
        sound.myMixer = new AudioMixer();
        sound.mySlider = sound.gameObject.AddComponent<Slider>();
        sound.mySlider.onValueChanged.AddListener(value => sound.ChangeSoundVolumeWithSlider());

        // The level button gets no listener from NewButton, so SelectMyLevel is added next. The
        // play button calls the same component's LoadCurrentlySelectedLevel, and Program clicks
        // this button before playButton.
        LevelSelectionButton levelButton = NewButton("Level1Button", null).gameObject.AddComponent<LevelSelectionButton>();
        levelButton.myLevel = Level;
        levelButton.GetComponent<Button>().onClick.AddListener(levelButton.SelectMyLevel);
        playButton = NewButton("PlayButton", levelButton.LoadCurrentlySelectedLevel);
    }

    static void BuildLevel()
    {
        // The level camera gets AdjustCameraSize, and BorderController is pointed at it by finding
        // the one Camera in the new scene.
        Camera(true);
        BorderController borders = New<BorderController>("Borders");
        borders.myCamera = Object.FindObjectOfType<Camera>();
        borders.topBorder = New<BoxCollider2D>("TopBorder").gameObject;
        borders.bottomBorder = New<BoxCollider2D>("BottomBorder").gameObject;
        borders.leftBorder = New<BoxCollider2D>("LeftBorder").gameObject;
        borders.rightBorder = New<BoxCollider2D>("RightBorder").gameObject;

        // Checkpoints round an ellipse, counter-clockwise from its right end.
        CheckPointPath path = New<CheckPointPath>("CheckPointPath");
        for (int i = 0; i < CheckPointCount; i++)
        {
            // Angle steps of 45 degrees: i = 0 gives (8, 0), i = 2 about (0, 4) and i = 4 (-8, 0),
            // on an ellipse 16 wide and 8 high.
            float angle = i * 2 * System.MathF.PI / CheckPointCount;
            GameObject checkPoint = Child(path.gameObject, "CheckPoint" + i);
            checkPoint.transform.position = new Vector3(8 * System.MathF.Cos(angle), 4 * System.MathF.Sin(angle), 0);
            // Each checkpoint is a faint sprite (alpha 0.2) with a 2.5 by 2.5 trigger, which the
            // physics stub reports to both objects on first overlap.
            checkPoint.AddComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.2f);
            BoxCollider2D box = checkPoint.AddComponent<BoxCollider2D>();
            box.isTrigger = true;
            box.size = new Vector2(2.5f, 2.5f);
            checkPoint.AddComponent<CheckPoint>();
        }

        // Ten places in two rows below the first checkpoint, facing up the track.
        GameManager gameManager = New<GameManager>("GameManager");
        // GameManager uses startPositions[i] for each car it spawns, so the total car count must
        // stay at ten or below.
        gameManager.startPositions = new Transform[10];
        for (int i = 0; i < 10; i++)
        {
            gameManager.startPositions[i] = new GameObject("StartPosition" + i).transform;
            // Even i take the left column at x = 7.4 and odd i the right at 8.6, each pair 0.6
            // lower: i = 0 at (7.4, -2), i = 3 at (8.6, -2.6), i = 9 at (8.6, -4.4).
            gameManager.startPositions[i].position = new Vector3(7.4f + 1.2f * (i % 2), -2f - 0.6f * (i / 2), 0);
            gameManager.startPositions[i].rotation = Quaternion.Euler(0, 0, 90);
        }
        New<RankManager>("RankManager");

        BoxCollider2D boost = New<BoxCollider2D>("SpeedBoost");
        boost.isTrigger = true;
        // The boost is a 1 by 1 trigger at (-7, 1.5), between checkpoint 3 at about (-5.7, 2.8)
        // and checkpoint 4 at (-8, 0).
        boost.transform.position = new Vector3(-7, 1.5f, 0);
        boost.gameObject.AddComponent<SpeedBoostPickup>();

        // Each player's controls of every scheme; only the chosen scheme stays shown.
        GameObject[] schemes = new GameObject[4];
        for (int s = 0; s < 4; s++)
        {
            schemes[s] = new GameObject("Controls" + (ControlSettingsManager.ControlSettingsEnum)s);
            schemes[s].AddComponent<ControlSettingsSelector>().myControlType = (ControlSettingsManager.ControlSettingsEnum)s;
        }
        for (int p = 0; p < 10; p++)
        {
            // Scheme 0 gives each player a left and a right PlayerControlButton. The left one
            // keeps the component's default goLeftOnPointerDown, which Program relies on to find
            // it.
            PlayerControlButton left = Control<PlayerControlButton>(schemes[0], "Left" + p);
            left.controlID = p;
            PlayerControlButton right = Control<PlayerControlButton>(schemes[0], "Right" + p);
            right.controlID = p;
            right.goLeftOnPointerDown = false;
            // Schemes 1 and 2 give one tap or switch button per player, and scheme 3 a joystick
            // with a Background child holding a RectTransform and an Image.
            Control<PlayerControlTapButton>(schemes[1], "Tap" + p).controlID = p;
            Control<PlayerControlSwitchButton>(schemes[2], "Switch" + p).controlID = p;
            PlayerCarControlJoystick joystick = Control<PlayerCarControlJoystick>(schemes[3], "Joystick" + p);
            joystick.controlID = p;
            GameObject background = Child(joystick.gameObject, "Background");
            background.AddComponent<RectTransform>();
            background.AddComponent<Image>();
            joystick.backgroundTransform = background.transform;
        }
    }

    static T Control<T>(GameObject scheme, string name) where T : Component
    {
        GameObject control = Child(scheme, name);
        control.AddComponent<Image>();
        control.AddComponent<Button>();
        return control.AddComponent<T>();
    }
}
