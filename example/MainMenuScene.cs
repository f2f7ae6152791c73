using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scene 0, "Main Menu", as the scene file holds it: the game controller, the music player and the menu
/// container whose children are the menus (Main, Settings, Difficulty, Pause, End Screen). Only the main
/// menu starts shown; the levels show the pause and end screen menus of this same container.
/// </summary>
public static class MainMenuScene
{
    public static void Build()
    {
        var collectibles = new List<GameObject>();
        foreach (string tag in new[] { "Soil", "Water", "Wind" })
        {
            GameObject prefab = GameObject.CreatePrefab(tag);
            prefab.tag = tag;
            prefab.Add<SpriteRenderer>("sprite", new Sprite(new Vector2(1, 1)));
            prefab.Add<BoxCollider2D>("isTrigger", true);
            prefab.AddComponent<Animator>();
            prefab.AddComponent<ParticleSystem>();
            prefab.Add<CollectibleRender>("pickup", new AudioClip("Pickup"));
            collectibles.Add(prefab);
        }
        Builder.Object("GameController", null, GlobalConstants.TagGameController)
            .Add<GameManagerRender>("collectiblePrefabs", collectibles.ToArray());

        GameObject zounds = Builder.Object("Zounds", null, GlobalConstants.TagMusicManager);
        zounds.AddComponent<AudioSource>();
        MusicManager music = zounds.Add<MusicManager>("menuMusic", new AudioClip("Menu Music"), "mainMusic", new AudioClip("Game Music"));

        GameObject container = Builder.Ui("Menu Container", null);
        var sound = container.Add<AudioSource>("clip", new AudioClip("Button"));
        var menu = container.AddComponent<MainMenuScript>();
        var menuContainer = container.AddComponent<MenuContainerRender>();
        var autoScroll = container.AddComponent<AutoScroll>();
        var palette = container.Add<ColorPalette>("menuContainer", container);
        Transform c = container.transform;
        GameObject main = Builder.Ui("Main Menu", c);
        GameObject settings = Builder.Ui("Settings Menu", c, null, false);
        GameObject difficulty = Builder.Ui("Difficulty Menu", c, null, false);
        GameObject pause = Builder.Ui("Pause Menu", c, null, false);
        GameObject end = Builder.Ui("End Screen Menu", c, GlobalConstants.TagEndScreenMenu, false);

        Builder.Text("Heading", main.transform, "Main Menu", true);
        GameObject profile = Builder.Image("Profile Settings", main.transform).gameObject;
        Builder.Button("Play", main.transform, () =>
        {
            main.SetActive(false);
            difficulty.SetActive(true);
        });
        Builder.Button("Multiplayer", main.transform, menu.Multiplayer);
        OpenSettings(main, settings, menu);
        Builder.Button("Quit", main.transform, menu.QuitGame);

        Transform s = settings.transform;
        Builder.Text("Heading", s, "Settings", true);
        GameObject autoScrollOption = Builder.Option("Auto Scroll", s, MenuOptionType.Toggle, MenuOptionName.AutoScroll);
        Builder.Text("Label", autoScrollOption.transform, "Auto Scroll", true);
        var group = Builder.Ui("Toggles", autoScrollOption.transform).AddComponent<ToggleGroup>();
        foreach (string name in new[] { "On", "Off" })
        {
            GameObject option = Builder.Option(name, group.transform, MenuOptionType.Toggle, MenuOptionName.None, false);
            Builder.Image("Point", option.transform.GetChild(0));
            Toggle toggle = CheckToggle(option, name == "On");
            toggle.group = group;
            toggle.onValueChanged.AddListener(on => menu.SetAutoScroll());
            toggle.onValueChanged.AddListener(on => menu.TogglePoint(toggle));
        }
        InputField scrollTime = Arrows("Scroll Time", s, menu.ChangeScrollTime);
        scrollTime.onValueChanged.AddListener(text => menu.OnScrollTimeEdit());
        GameObject keyRemap = Builder.Option("Key Remap", s, MenuOptionType.IncrementOrDecrement);
        Builder.Text("Label", keyRemap.transform, "Key Remap", true);
        Text interactionKey = KeyButton("Interaction Key", keyRemap.transform, menu, GlobalConstants.KeyNameInteract);
        Text menuKey = KeyButton("Menu Key", keyRemap.transform, menu, GlobalConstants.KeyNameMenu);
        GameObject scrollKeys = Builder.Ui("Scroll Keys", s, null, false);
        Slider musicVolume = Volume("Music Volume", s, MenuOptionName.MusicVolume, menu);
        Slider soundEffectsVolume = Volume("Sound Effects", s, MenuOptionName.SoundEffects, menu);
        InputField colorBlindMode = Arrows("Colour Blind Mode", s, menu.ChangeColorBlindMode);
        GameObject textToSpeechOption = Builder.Option("Text To Speech", s, MenuOptionType.Toggle, MenuOptionName.TextToSpeech);
        Builder.Text("Label", textToSpeechOption.transform, "Text To Speech", true);
        Toggle textToSpeech = CheckToggle(textToSpeechOption, false);
        textToSpeech.onValueChanged.AddListener(on => menu.SetTextToSpeech(textToSpeech));
        textToSpeech.onValueChanged.AddListener(on => menu.TogglePoint(textToSpeech));
        Builder.Button("Back", s, () =>
        {
            settings.SetActive(false);
            menu.BackFromSettingsMenu();
            menu.SaveData();
        }, MenuOptionType.BackButton);

        Builder.Text("Heading", difficulty.transform, "Choose A Planet", true);
        Planet("Easy", difficulty.transform, DifficultyLevel.Easy, menu);
        Planet("Medium", difficulty.transform, DifficultyLevel.Medium, menu);
        Planet("Hell", difficulty.transform, DifficultyLevel.Hell, menu);

        Builder.Text("Heading", pause.transform, "Paused", true);
        Builder.Button("Resume", pause.transform, () => menuContainer.ToggleMenu(false));
        OpenSettings(pause, settings, menu);
        Builder.Button("Main Menu", pause.transform, menu.ToMainMenu);
        Builder.Button("Quit", pause.transform, menu.QuitGame);

        Text heading = Builder.Text("Heading", end.transform, "Level Passed", true);
        Text score = Builder.Text("Score", end.transform, "0");
        var stars = new List<Image>();
        for (int i = 1; i <= 3; i++)
        {
            stars.Add(Builder.Image("Star " + i, end.transform));
        }
        end.Add<EndScreenMenu>("heading", heading, "score", score, "stars", stars);
        Builder.Button("Replay", end.transform, menu.Replay);
        Builder.Button("Main Menu", end.transform, menu.ToMainMenu);

        menu.Set("profileSettingsButton", profile, "buttonSound", sound, "colorPallete", palette, "zounds", music,
            "pauseMenu", pause, "mainMenu", main, "endScreenMenu", end, "autoScrollToggleGroup", group,
            "colorBlindModeInputField", colorBlindMode, "menuKeyButtonText", menuKey, "musicVolumeSlider", musicVolume,
            "interactionKeyButtonText", interactionKey, "scrollKeyDownButtonText", Builder.Text("Down", scrollKeys.transform, "DownArrow"),
            "scrollKeyUpButtonText", Builder.Text("Up", scrollKeys.transform, "UpArrow"), "scrollTimeInputField", scrollTime,
            "soundEffectsVolumeSlider", soundEffectsVolume, "textToSpeechToggle", textToSpeech,
            "colorBlindModeGameObject", colorBlindMode.transform.parent.gameObject,
            "keyRemapGameObject", keyRemap, "scrollKeyRemapGameObject", scrollKeys);
        menuContainer.Set("mainMenuScript", menu, "endScreenMenu", end);
        autoScroll.Set("mainMenu", main);
    }

    // The Settings button of the main or pause menu.
    private static void OpenSettings(GameObject from, GameObject settings, MainMenuScript menu)
    {
        Builder.Button("Settings", from.transform, () =>
        {
            menu.ToggleSettings();
            settings.SetActive(true);
            from.SetActive(false);
        });
    }

    // A toggle whose graphic is a check mark with a point that shows its state.
    private static Toggle CheckToggle(GameObject option, bool on)
    {
        Image check = Builder.Image("Check", option.transform);
        Builder.Image("Point", check.transform, null, on);
        return option.Add<Toggle>("graphic", check, "on", on);
    }

    // An option with a value field between a decreasing and an increasing arrow.
    private static InputField Arrows(string name, Transform parent, System.Action<bool> change)
    {
        Transform option = Builder.Option(name, parent, MenuOptionType.IncrementOrDecrement).transform;
        Builder.Text("Label", option, name, true);
        Builder.Button("Less", option, () => change(false), MenuOptionType.IncrementOrDecrement, false, GlobalConstants.TagArrowButton);
        var field = Builder.Ui("Field", option).AddComponent<InputField>();
        Builder.Button("More", option, () => change(true), MenuOptionType.IncrementOrDecrement, false, GlobalConstants.TagArrowButton);
        return field;
    }

    // A key remapping button, an inner choice of the Key Remap option; its label shows the key.
    private static Text KeyButton(string name, Transform parent, MainMenuScript menu, string keyName)
    {
        Text label = null;
        Button button = Builder.Button(name, parent, () =>
        {
            menu.SendText(label);
            menu.StartAssignment(keyName);
        }, MenuOptionType.IncrementOrDecrement, false, GlobalConstants.TagArrowButton);
        label = button.transform.Find("Label").GetComponent<Text>();
        return label;
    }

    // A volume option: its slider (0-4) holds the background first and the pips last.
    private static Slider Volume(string name, Transform parent, MenuOptionName optionName, MainMenuScript menu)
    {
        GameObject option = Builder.Option(name, parent, MenuOptionType.Slider, optionName);
        option.AddComponent<MenuOptionContainer>();
        Builder.Text("Label", option.transform, name, true);
        GameObject slider = Builder.Ui("Slider", option.transform);
        Builder.Image("Background", slider.transform);
        Transform pips = Builder.Ui("Pips", slider.transform).transform;
        for (int i = 0; i <= GlobalConstants.SoundMaxVolume; i++)
        {
            Builder.Option("Pip " + i, pips, MenuOptionType.Slider, MenuOptionName.None, false);
        }
        var component = slider.AddComponent<Slider>();
        component.maxValue = GlobalConstants.SoundMaxVolume;
        component.onValueChanged.AddListener(value => menu.OnSliderValueChange(component));
        return component;
    }

    // A planet of the difficulty menu: its button starts that level.
    private static void Planet(string name, Transform parent, DifficultyLevel level, MainMenuScript menu)
    {
        DifficultyLevelRender render = null;
        GameObject planet = Builder.Button(name, parent, () => menu.Singleplayer(render), MenuOptionType.DifficultyLevel).gameObject;
        Transform t = planet.transform;
        Image rings = Builder.Image("Rings", t);
        rings.gameObject.AddComponent<Animator>();
        Image body = Builder.Image("Planet", t);
        body.gameObject.AddComponent<Animator>();
        render = planet.Add<DifficultyLevelRender>("difficultyLevel", level);
        planet.Add<PlanetSelectionRender>("label", t.Find("Label").GetComponent<Text>(), "rings", rings, "planet", body,
            "amountOfStars", Builder.Text("Stars", t, "0"), "star", Builder.Image("Star", t), "locker", Builder.Image("Lock", t));
    }
}
