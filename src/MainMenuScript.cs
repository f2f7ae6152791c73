using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenuScript : MonoBehaviour {
    // Object references.
    [Tooltip("Reference to the profile settings button.")]
    [SerializeField]
    private GameObject profileSettingsButton;
    
    // Audio references.
    [Tooltip("Reference to the audio file for a button sound.")]
    [SerializeField]
    private AudioSource buttonSound;
    
    // Palette references.
    [Tooltip("Reference to the color palette script.")]
    [SerializeField]
    private ColorPalette colorPallete;
    
    // Sound references.
    [Tooltip("Reference to the sound script.")]
    [SerializeField]
    private MusicManager zounds;

    #region Menus UI elements

    [Header("Menus")]
    [Tooltip("Reference to the pause menu game object.")]
    [SerializeField]
    private GameObject pauseMenu;
    
    [Tooltip("Reference to the main menu game object.")]
    [SerializeField]
    private GameObject mainMenu;
    
    [Tooltip("Reference to the end screen menu game object.")]
    [SerializeField]
    private GameObject endScreenMenu;
    
    #endregion

    #region Settings UI elements

    [Header("Settings UI elements")]
    [Tooltip("Reference to the auto scroll toggle group.")]
    [SerializeField]
    private ToggleGroup autoScrollToggleGroup;
    
    [Tooltip("Reference to the color blind mode input field.")]
    [SerializeField]
    private InputField colorBlindModeInputField;
    
    [Tooltip("Reference to the menu key button text.")]
    [SerializeField]
    private Text menuKeyButtonText;
    
    [Tooltip("Reference to the music volume slider.")]
    [SerializeField]
    private Slider musicVolumeSlider;
    
    [Tooltip("Reference to the interaction key button text.")]
    [SerializeField]
    private Text interactionKeyButtonText;
    
    [Tooltip("Reference to the scroll key down button text.")]
    [SerializeField]
    private Text scrollKeyDownButtonText;
    
    [Tooltip("Reference to the scroll key up button text.")]
    [SerializeField]
    private Text scrollKeyUpButtonText;
    
    [Tooltip("Reference to the scroll time input field.")]
    [SerializeField]
    private InputField scrollTimeInputField;
    
    [Tooltip("Reference to the sound effects volume slider.")]
    [SerializeField]
    private Slider soundEffectsVolumeSlider;
    
    [Tooltip("Reference to the text to speech toggle.")]
    [SerializeField]
    private Toggle textToSpeechToggle;
    
    #endregion

    #region Menu Options

    [Header("Settings Menu Options")]
    [Tooltip("Reference to the color blind mode menu option.")]
    [SerializeField]
    private GameObject colorBlindModeGameObject;
    
    [Tooltip("Reference to the key remap button.")]
    [SerializeField]
    private GameObject keyRemapGameObject;
    
    [Tooltip("Reference to the scroll key remap menu option.")]
    [SerializeField]
    private GameObject scrollKeyRemapGameObject;
    
    #endregion
    
    // Misc.
    private Event keyEvent;
    private Text buttonText;
    private KeyCode newKey;
    private bool waitingforKey;
    private bool didSetAutoScroll;
    private int colorBlindModeIndex = GlobalConstants.ColorBlindModes.IndexOf(ColorBlindMode.None.ToString());
    
    void Awake() {
        // Load the settings saved on this device.
        LoadData();
    }
    
    void Start() {
        // Update the UI.
        UpdateUI();
        
        // Switch to and play the main menu track.
        zounds.SwitchTrack(0);
        zounds.PlayMusic(true);
    }

    private void OnApplicationQuit() {
        // Save the changed settings on this device.
        SaveData();
    }

    void OnGUI() {
        keyEvent = Event.current;

        //Executes if a button gets pressed and the user presses a key
        if (keyEvent.isKey && waitingforKey) {
            newKey = keyEvent.keyCode; //Assigns newKey to the key user presses
            waitingforKey = false;
        }
    }
    
    void Update() {
        // Update the volume level for the button sound.
        if (buttonSound != null) {
            buttonSound.volume = GameManagerRender.Settings.SoundEffectsVolume * 0.25f;
        }
    }

    IEnumerator WaitForKey() { //Executes if user presses a key
        while (waitingforKey) {
            yield return null;
        }
    }
    
    /// <summary>
    /// Prepare in-game menu by changing the game manager data.
    /// Toggle menu and stop game. 
    /// </summary>
    void SetInGameMenu() {
        // Set the menu manager's type.
        MenuContainerRender.Menu.Type = MenuType.Pause;
        
        // Hide the profile settings button.
        profileSettingsButton.SetActive(false);
        
        // Toggle the current menu.
        MenuContainerRender.MenuContainer.ToggleMenu(false);
    }

    /// <summary>
    /// Removes the background of any pressed MenuOption.
    /// </summary>
    void RemoveAllPressedOptions() {
        foreach (MenuOption menuOption in GetComponentsInChildren<MenuOption>(true)) {
            if (menuOption.CompareTag("MenuOption")) {
                // Set pressed state to deactivated.
                menuOption.hasBeenPressed = false;

                // Count the amount of children for the MenuOption.
                var childCount = menuOption.transform.childCount;

                // Go through all its children and find the one with the "Highlighting" tag.
                for (var i = 0; i < childCount; i++) {
                    var childGameObject = menuOption.transform.GetChild(i).gameObject;
                    if (childGameObject.CompareTag("Highlighting")) {
                        // When the highlight gets found, deactivate it.
                        childGameObject.SetActive(false);
                    }
                }
            }
        }
    }

    #region Settings-related methods

    /// <summary>
    /// Loads the changed settings set by the user in the settings menu.
    /// If no settings are saved, assign default values.
    /// </summary>
    void LoadData() {
        // Auto scroll.
        var autoScroll = bool.Parse(PlayerPrefs.GetString("AutoScroll", true.ToString()));
        
        // Scroll time.
        var scrollTime = PlayerPrefs.GetFloat("ScrollTime", GlobalConstants.ScrollTimeDefault);
        
        // Interaction key.
        var interactionKey = (KeyCode) Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("InteractionKey", KeyCode.Space.ToString()));
        
        // Menu key.
        var menuKey = (KeyCode) Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("MenuKey", KeyCode.Escape.ToString()));
        
        // Scroll key down.
        var scrollKeyDown = (KeyCode) Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("ScrollKeyDown", KeyCode.DownArrow.ToString()));
        
        // Scroll key up.
        var scrollKeyUp = (KeyCode) Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("ScrollKeyUp", KeyCode.UpArrow.ToString()));
        
        // Music volume level.
        var musicVolume = PlayerPrefs.GetInt("MusicVolume", GlobalConstants.SoundMaxVolume);
        
        // Sound effects volume level.
        var soundEffectsVolume = PlayerPrefs.GetInt("SoundEffects", GlobalConstants.SoundMaxVolume);
        
        // Color blind mode.
        var colorBlindMode = (ColorBlindMode)Enum.Parse(typeof(ColorBlindMode), PlayerPrefs.GetString("ColorBlindMode", ColorBlindMode.None.ToString()));
        
        // Text to speech.
        var textToSpeech = bool.Parse(PlayerPrefs.GetString("TextToSpeech", false.ToString()));
        
        // Set the settings.
        GameManagerRender.Settings = new Settings(autoScroll, colorBlindMode, interactionKey, menuKey, musicVolume, scrollKeyDown, scrollKeyUp, scrollTime, soundEffectsVolume, textToSpeech);
        colorBlindModeIndex = GlobalConstants.ColorBlindModes.IndexOf(colorBlindMode.ToString());
    }

    /// <summary>
    /// Updates the UI of the settings selected by the user. Call it everytime the menu gets toggled.
    /// </summary>
    void UpdateUI() {
        // Scroll time.
        scrollTimeInputField.text = GameManagerRender.Settings.ScrollTime.ToString();
        
        if (!didSetAutoScroll) {
            // Get all toggles of the auto scroll toggle group.
            Toggle[] autoScrollToggles = autoScrollToggleGroup.GetComponentsInChildren<Toggle>(true);

            if (autoScrollToggles.Length > 0) {
                var autoScroll = GameManagerRender.Settings.AutoScroll;
                
                // Initialize auto scroll toggle based on saved data.
                foreach (var autoScrollToggle in autoScrollToggles) {
                    if (autoScroll) {
                        if (autoScrollToggle.name == "On") {
                            autoScrollToggle.isOn = true;
                        }
                        else {
                            autoScrollToggle.isOn = false;
                        }
                    }
                    else {
                        if (autoScrollToggle.name == "On") {
                            autoScrollToggle.isOn = false;
                        }
                        else {
                            autoScrollToggle.isOn = true;
                        }
                    }
                }

                didSetAutoScroll = true;
            }
        }
        
        // Change the background color of the HUD icons.
        SwitchColorScheme();
        
        // Key remapping.
        interactionKeyButtonText.text = GameManagerRender.Settings.InteractionKey.ToString();
        menuKeyButtonText.text = GameManagerRender.Settings.MenuKey.ToString();
        scrollKeyDownButtonText.text = GameManagerRender.Settings.ScrollKeyDown.ToString();
        scrollKeyUpButtonText.text = GameManagerRender.Settings.ScrollKeyUp.ToString();
        
        // Audio.
        musicVolumeSlider.value = GameManagerRender.Settings.MusicVolume;
        soundEffectsVolumeSlider.value = GameManagerRender.Settings.SoundEffectsVolume;
        
        // Color blind mode.
        if (GameManagerRender.Settings.ColorBlindMode == ColorBlindMode.Protonopia_Deuteranopia) {
            var splitString = GameManagerRender.Settings.ColorBlindMode.ToString().Split('_');
            colorBlindModeInputField.text = string.Join(" & ", splitString);
        }
        else {
            colorBlindModeInputField.text = GameManagerRender.Settings.ColorBlindMode.ToString();
        }

        // Change the background color of the HUD icons.
        SwitchColorScheme();
        
        // Switch menu options.
        foreach (MenuOption menuOption in GetComponentsInChildren<MenuOption>(true)) {
            // Text to speech.
            if (menuOption.name == MenuOptionName.TextToSpeech) {
                menuOption.GetComponent<Toggle>().isOn = GameManagerRender.Settings.TextToSpeech;
            }
        }
    }
    
    /// <summary>
    /// Saves the changed settings on the device.
    /// </summary>
    public void SaveData() {
        // Auto scroll.
        PlayerPrefs.SetString("AutoScroll", GameManagerRender.Settings.AutoScroll.ToString());
        
        // Scroll time.
        PlayerPrefs.SetFloat("ScrollTime", GameManagerRender.Settings.ScrollTime);
        
        // Interaction key.
        PlayerPrefs.SetString("InteractionKey", GameManagerRender.Settings.InteractionKey.ToString());
        
        // Menu key.
        PlayerPrefs.SetString("MenuKey", GameManagerRender.Settings.MenuKey.ToString());
        
        // Scroll key down.
        PlayerPrefs.SetString("ScrollKeyDown", GameManagerRender.Settings.ScrollKeyDown.ToString());
        
        // Scroll key up.
        PlayerPrefs.SetString("ScrollKeyUp", GameManagerRender.Settings.ScrollKeyUp.ToString());
        
        // Music volume level.
        PlayerPrefs.SetInt("MusicVolume", GameManagerRender.Settings.MusicVolume);
        
        // Sound effects volume level.
        PlayerPrefs.SetInt("SoundEffects", GameManagerRender.Settings.SoundEffectsVolume);
        
        // Color blind mode.
        PlayerPrefs.SetString("ColorBlindMode", GameManagerRender.Settings.ColorBlindMode.ToString());
        
        // Text to speech.
        PlayerPrefs.SetString("TextToSpeech", GameManagerRender.Settings.TextToSpeech.ToString());
    }

    /// <summary>
    /// Sets the desired auto scroll state.
    /// </summary>
    public void SetAutoScroll() {
        if (didSetAutoScroll) {
            // Get the active toggle.
            var autoScrollActiveToggle = autoScrollToggleGroup.ActiveToggles().FirstOrDefault();

            // Only when toggle.
            if (AutoScroll.SelectedOption.GetComponent<MenuOption>().type == MenuOptionType.Toggle) {
                // Check if the "On" toggle is the activated one.
                if (autoScrollActiveToggle.name == "On") {
                    // Set auto scroll accordingly.
                    GameManagerRender.Settings.AutoScroll = true;
                }
                else {
                    //Set auto scroll accordingly.
                    GameManagerRender.Settings.AutoScroll = false;
                }
            }
        }
    }

    /// <summary>
    /// Sets the desired text to speech state.
    /// </summary>
    /// <param name="toggle">Requested toggle value.</param>
    public void SetTextToSpeech(Toggle toggle) {
        // Set text to speech accordingly.
        GameManagerRender.Settings.TextToSpeech = toggle.isOn;

        // Switch menu options.
        foreach (MenuOption menuOption in GetComponentsInChildren<MenuOption>(true)) {
            // Text to speech.
            if (menuOption.name == MenuOptionName.TextToSpeech) {
                menuOption.GetComponent<Toggle>().isOn = GameManagerRender.Settings.TextToSpeech;
            }
        }
    }

    /// <summary>
    /// Changes the desired color blind mode.
    /// </summary>
    /// <param name="nextColorBlindMode">Indicates, whether to switch forwards or backwards.</param>
    public void ChangeColorBlindMode(bool nextColorBlindMode) {
        // Increment or decrement the index of the list holding all color blind modes.
        if (nextColorBlindMode) {
            colorBlindModeIndex++;
        }
        else {
            colorBlindModeIndex--;
        }

        // Set the index and set the string representing the next or previous color blind mode.
        if (colorBlindModeIndex >= GlobalConstants.ColorBlindModes.Count) {
            // Assign the first element.
            colorBlindModeIndex = 0;
        }
        else if (colorBlindModeIndex < 0) {
            // Assign the last element.
            colorBlindModeIndex = GlobalConstants.ColorBlindModes.Count - 1;
        }
        
        var colorBlindMode = (ColorBlindMode) Enum.Parse(typeof(ColorBlindMode), GlobalConstants.ColorBlindModes[colorBlindModeIndex]);

        if (colorBlindMode == ColorBlindMode.Protonopia_Deuteranopia) {
            var splitString = colorBlindMode.ToString().Split('_');
            colorBlindModeInputField.text = string.Join(" & ", splitString);
        }
        else {
            colorBlindModeInputField.text = colorBlindMode.ToString();
        }

        // Set color blind mode.
        GameManagerRender.Settings.ColorBlindMode = colorBlindMode;

        // Change the background color of the HUD icons.
        SwitchColorScheme();
    }

    /// <summary>
    /// Increments or decrements the desired scroll time by an interval of 0.5 seconds.
    /// </summary>
    /// <param name="incrementScrollTime">Flag indicating whether to increment or decrement the scroll time.</param>
    public void ChangeScrollTime(bool incrementScrollTime) {
        if (GameManagerRender.Settings.ScrollTime > 0) {
            // Check what to do with the scroll time.
            if (incrementScrollTime) {
                // Check whether to set it to 5 or increment it.
                if (GameManagerRender.Settings.ScrollTime < 5f) {
                    GameManagerRender.Settings.ScrollTime += 0.5f;
                }
                else {
                    GameManagerRender.Settings.ScrollTime = 5f;
                }
            }
            else {
                GameManagerRender.Settings.ScrollTime -= 0.5f;
            }
        }
        
        // Update the scroll time input field.
        scrollTimeInputField.text = GameManagerRender.Settings.ScrollTime.ToString();
    }

    /// <summary>
    /// Gets called every time something has been typed into the scroll time input field.
    /// </summary>
    public void OnScrollTimeEdit() {
        // Check if the input field has changed and whether it's active.
        if (scrollTimeInputField.IsActive()) {
            // Update the scroll time, if the input is a valid number.
            if (float.TryParse(scrollTimeInputField.text, out var scrollTime)) {
                GameManagerRender.Settings.ScrollTime = scrollTime;
            }
            
            // Visually update the scroll time input field.
            scrollTimeInputField.text = GameManagerRender.Settings.ScrollTime.ToString();
        }
    }

    /// <summary>
    /// Gets called every time a slider value changes. You can, e.g. type into a value, if you've double-clicked
    /// on a slider.
    /// </summary>
    /// <param name="slider">Reference to the changed slider GameObject.</param>
    public void OnSliderValueChange(Slider slider) {
        // Get the MenuOption script from the parent transform.
        var menuOption = slider.transform.parent.GetComponent<MenuOption>();
        
        // Get a reference to the pips container, the last child.
        var pips = slider.transform.GetChild(slider.transform.childCount - 1);
        
        // Get the amount of pips.
        var pipsCount = pips.childCount;

        for (var i = 0; i < pipsCount; i++) {
            // Get the child and turn it into a GameObject.
            var childMenuOption = pips.GetChild(i).gameObject;

            // Get the first child of the GameObject.
            var childGameObject = childMenuOption.transform.GetChild(0).gameObject;

            // Only highlight them, when the tag matches.
            if (childGameObject.CompareTag("Highlighting")) {
                childGameObject.SetActive(true);
            }
            
            // From 0 to the slider's value, set the pressed state of a child's MenuOption script to true.
            // From (slider value + 1) through 10, disable all pips.
            if (i == slider.value) {
                childMenuOption.GetComponent<MenuOption>().hasBeenPressed = true;
            }
            else if (i > slider.value) {
                childGameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Gets called every time a value on the music volume slider changes and sets the music volume accordingly.
    /// </summary>
    /// <param name="slider">Reference to the changed slider GameObject.</param>
    public void UpdateMusicVolume(Slider slider) {
        GameManagerRender.Settings.MusicVolume = Mathf.RoundToInt(slider.value);
    }

    /// <summary>
    /// Gets called every time a value on the sound effect volume slider changes.
    /// </summary>
    /// <param name="slider">Reference to the changed slider GameObject.</param>
    public void UpdateSoundEffectsVolume(Slider slider) {
        GameManagerRender.Settings.SoundEffectsVolume = Mathf.RoundToInt(slider.value);
    }

    /// <summary>
    /// Takes care of switching the color scheme between normal mode and high contrast mode.
    /// </summary>
    public void SwitchColorScheme() {
        ColorPalette.Instance.Switch();
    }

    /// <summary>
    /// Start remapping a key on the keyboard.
    /// </summary>
    /// <param name="keyName">Name of the key that gets remapped.</param>
    public void StartAssignment(string keyName) {
        // Coroutines can only be started if they are not active (=reentrant).
        // Otherwise, when the user is spamming the keys, new coroutines get started, namely infinitely many.
        if (!waitingforKey) {
            StartCoroutine(AssignKey(keyName));
        }
    }

    /// <summary>
    /// Sends a reference to the Text object of the clicked button.
    /// </summary>
    /// <param name="text">Reference to the Text object of the clicked button.</param>
    public void SendText(Text text) {
        buttonText = text;
    }

    /// <summary>
    /// Remaps a key on the keyboard.
    /// </summary>
    /// <param name="keyName">Name of the key that gets remapped.</param>
    public IEnumerator AssignKey(string keyName) {
        // Let the key that picked the button pass first.
        yield return null;
        waitingforKey = true;
        
        // Wait until the user presses a key.
        yield return WaitForKey();

        // Switch key name and remap it.
        switch (keyName) {
            case "interactionKey":
                GameManagerRender.Settings.InteractionKey = newKey;
                buttonText.text = GameManagerRender.Settings.InteractionKey.ToString();
                break;
            case "menuKey":
                GameManagerRender.Settings.MenuKey = newKey;
                buttonText.text = GameManagerRender.Settings.MenuKey.ToString();
                break;
        }
    }

    /// <summary>
    /// Toggles the visibility of the menus dependent on the current menu type.
    /// </summary>
    public void ToggleMenus() {
        // Hide all menus first.
        pauseMenu.SetActive(false);
        mainMenu.SetActive(false);
        endScreenMenu.SetActive(false);
        
        // Show the current one.
        switch (MenuContainerRender.Menu.Type) {
            case MenuType.Pause:
                pauseMenu.SetActive(true);
                break;
            case MenuType.Main:
                mainMenu.SetActive(true);
                break;
            case MenuType.End:
                endScreenMenu.SetActive(true);
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }
    
    /// <summary>
    /// Toggles the visibility of the settings dependent on the current menu type.
    /// </summary>
    public void ToggleSettings() {
        if (MenuContainerRender.Menu.Type == MenuType.Pause) {
            // Hide key remapping and color blind mode settings.
            keyRemapGameObject.SetActive(false);
            colorBlindModeGameObject.SetActive(false);
        }
        else {
            // Show key remapping and color blind mode settings.
            keyRemapGameObject.SetActive(true);
            colorBlindModeGameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Goes back from the settings menu to the main menu, if previous menu type is "Main".
    /// </summary>
    public void BackFromSettingsMenu() {
        if (MenuContainerRender.Menu.Type == MenuType.Pause) {
            // Back to the pause menu.
            pauseMenu.SetActive(true);
        }
        else {
            // Back to the main menu.
            mainMenu.SetActive(true);
        }
    }
    #endregion
    
    #region Main menu-related methods

    /// <summary>
    /// Play the game in singleplayer. Load next scene.
    /// </summary>
    /// <param name="difficultyLevelRenderScript">Reference to the script holding the chosen difficulty level.</param>
    public void Singleplayer(DifficultyLevelRender difficultyLevelRenderScript) {
        // Play the sound.
        buttonSound.Play();
        
        // Deselect all MenuOptions and hide their background highlighting.
        RemoveAllPressedOptions();

        // Prepare in-game menu.
        SetInGameMenu();

        // Get the difficulty level.
        var difficultyLevel = difficultyLevelRenderScript.difficultyLevel;
        
        // Get the build index.
        var sceneIndex = SceneManager.GetActiveScene().buildIndex + (int) difficultyLevel;
        
        // Switch the track.
        zounds.SwitchTrack(1);
        
        // Start playing the music.
        zounds.PlayMusic(false);

        GameManagerRender.Play(sceneIndex);
    }

    public void Multiplayer() {
        // Play the sound.
        buttonSound.Play();
        
        // Deselect all MenuOptions and hide their background highlighting.
        RemoveAllPressedOptions();
        
        // Prepare in-game menu.
        SetInGameMenu();
        
        // Get the build index.
        var sceneIndex = SceneManager.GetActiveScene().buildIndex + 4;
        
        // Switch the track.
        zounds.SwitchTrack(1);
        
        // Start playing the music.
        zounds.PlayMusic(false);
        
        GameManagerRender.Play(sceneIndex);
    }

    public void Replay() {
        // Assign amount of moves needed to 0.
        MapGenerator.amountOfMoves = 0;
        
        // Prepare the in-game menu.
        SetInGameMenu();

        GameManagerRender.Play(GameManagerRender.Level.SceneIndex);
    }

    public void ToMainMenu() {
        // Switch the track.
        zounds.SwitchTrack(0);
        
        // Start playing the music.
        zounds.PlayMusic(true);
        
        // Show the profile settings button.
        profileSettingsButton.SetActive(true);
        
        // Assign amount of moves needed to 0.
        MapGenerator.amountOfMoves = 0;
        
        // Load the main menu.
        SceneManager.LoadScene(0);
        MenuContainerRender.Menu.Type = MenuType.Main;
        MenuContainerRender.MenuContainer.ToggleMenu(true);
    }

    public void QuitGame() {
        // Play button sound.
        buttonSound.Play();
        
        // Quit the application.
        Application.Quit();
    }

    /// <summary>
    /// Toggles the point highlight GameObject.
    /// </summary>
    /// <param name="toggle">Reference to the toggle GameObject.</param>
    public void TogglePoint(Toggle toggle) {
        var childGameObject = toggle.graphic.transform.GetChild(0).gameObject;
        childGameObject.SetActive(toggle.isOn);
    }
    #endregion
}
