/*
 * Holds the player's options, with defaults and range limits. The parameterless constructor turns
 * auto scroll on, sets no colour-blind mode, and uses Space and Escape as the interaction and menu
 * keys. It also sets both volumes to 4, the arrow keys for scrolling, a 2-second scroll time and
 * text-to-speech off. The full constructor takes every value from its arguments but still routes
 * them through the property setters. Other code reads these through GameManagerRender.Settings, as
 * MusicManager and ColorPalette do.
 */
using UnityEngine;

public class Settings
{
    #region PRIVATE INSTANCE VARIABLES
    private bool autoScroll;
    private ColorBlindMode colorBlindMode;
    private KeyCode interactionKey;
    private KeyCode menuKey;
    private int musicVolume;
    private KeyCode scrollKeyDown;
    private KeyCode scrollKeyUp;
    private float scrollTime;
    private int soundEffectsVolume;
    private bool textToSpeech; 
    #endregion

    #region CONSTRUCTORS
    // Empty constructor that determines the game mechanics.
    public Settings()
    {
        // Value instances for the AutoScroll.
        AutoScroll = true;

        // Value for the color blind accessibility in game.
        ColorBlindMode = ColorBlindMode.None;

        // Set the input key for the game to utilize for well movements & text scrolls.
        InteractionKey = KeyCode.Space;

        // Set the input key for the usage of the pause menu in game.
        MenuKey = KeyCode.Escape;

        // Set a volume level value for the background music in game.
        MusicVolume = GlobalConstants.SoundMaxVolume;

        // Set a Key code within the game in order to allow downward
        // auto scroll for dialogue.
        ScrollKeyDown = KeyCode.DownArrow;

        // Set a Key code within the game in order to allow upward
        // auto scroll for dialogue.
        ScrollKeyUp = KeyCode.UpArrow;

        // Set a dialogue scrolling time value; used as a value when not
        // using auto scroll; otherwise the value is not used.
        ScrollTime = GlobalConstants.ScrollTimeDefault;

        // Set a value in the settings for the sound effects volume.
        SoundEffectsVolume = GlobalConstants.SoundMaxVolume;

        // Set a boolean within game that returns as false in order to not
        // have text read out dialogue. This is extra in terms of auditory nature.
        TextToSpeech = false;
    }
    // Set a constructor that takes all the parameters presented in order to
    // have values framed to the player's choice of gameplay with key codes, etc.
    public Settings(bool autoScroll, ColorBlindMode colorBlindMode, KeyCode interactionKey, KeyCode menuKey, int musicVolume, KeyCode scrollKeyDown, KeyCode scrollKeyUp, float scrollTime, int soundEffectsVolume, bool textToSpeech)
    {
        // Using keyword this to self-reference current class
        // to set the various values given.
        this.AutoScroll = autoScroll;
        // ColorBlindMode has no range check; any enum value is accepted.
        this.ColorBlindMode = colorBlindMode;
        InteractionKey = interactionKey;
        MenuKey = menuKey;
        // A musicVolume argument of 7 is stored as 4, and -2 as 0, because the setter clamps.
        MusicVolume = musicVolume;
        ScrollKeyDown = scrollKeyDown;
        ScrollKeyUp = scrollKeyUp;
        // A scrollTime of 0.1 becomes 0.5, and 90 becomes 60.
        ScrollTime = scrollTime;
        // Clamped to 0–4, like the music volume.
        SoundEffectsVolume = soundEffectsVolume;
        TextToSpeech = textToSpeech;
    }
    #endregion

    #region PUBLIC METHODS
    // Boolean getter/setter for the Auto Scroll feature.
    public bool AutoScroll
    {
        get;
        set;
    }

    // The clor blind accessibility features to the player; emulate the player's ability.
    public ColorBlindMode ColorBlindMode
    {
        // Defaults to None, which ColorPalette.Switch maps to its Normal palette.
        get;
        set;
    }

    // Interaction key that uses the enum structure of KeyCodes; allows for a
    // more extensive use within the game from player preference; getter/setter.
    public KeyCode InteractionKey
    {
        // Defaults to Space.
        get;
        set;
    }

    // The menu key that allows the player preference of the desired input to utilize
    // the pause menu within the game.
    public KeyCode MenuKey
    {
        // Defaults to Escape.
        get;
        set;
    }

    // An integer value for the management of background music with regards to the
    // audio source on the Zounds game object within the game instance in Unity.
    public int MusicVolume
    {
        // Returns the clamped value, so it never lies outside 0–4.
        get
        {
            // Return the music volume value.
            return musicVolume;
        }
        // Clamping keeps the stored value within 0–4 whatever is assigned, so 9 becomes 4.
        // MusicManager multiplies it by 0.25 each frame for the AudioSource volume, so 3 plays at
        // 0.75.
        set
        {
            // Clamp the value of the music volume to an integer bound between 0 and
            // 4 in Mathf engine.
            musicVolume = Mathf.Clamp(value, 0, GlobalConstants.SoundMaxVolume);
        }
    }

    // Utilizes the enum structure KeyCode to determine the player's Key for the
    // possible downwared scroll of dialogue.
    public KeyCode ScrollKeyDown
    {
        get;
        set;
    }

    // Utilizes the enum structure KeyCode to determine the player's Key for the
    // possible upward scroll of dialogue.
    public KeyCode ScrollKeyUp
    {
        get;
        set;
    }

    // A float value that determines the amount of time for scrolling of the dialogue
    // choice presented to the player - default is at 2f - can be 0.5f through 60f in game.
    public float ScrollTime
    {
        // Always within 0.5–60, since the setter clamps every write, including the constructors'
        // writes.
        get
        {
            // Return the scroll time value.
            return scrollTime;
        }
        // This uses the float overload of Mathf.Clamp: 0.2 becomes 0.5, 75.5 becomes 60, and an
        // in-range value such as 2.5 passes unchanged.
        set
        {
            // Clamp the value of the scroll time to an integer bound between 0.5f and
            // 60f in Mathf engine.
            scrollTime = Mathf.Clamp(value, GlobalConstants.ScrollTimeMin, GlobalConstants.ScrollTimeMax);
        }
    }

    // An integer value for the management of sound efects with regards to the
    // audio source on where the sound happens within the game instance in Unity.
    public int SoundEffectsVolume
    {
        get
        {
            // Return the sound fx volume value.
            return soundEffectsVolume;
        }
        // The same 0–4 clamp as MusicVolume, so -1 becomes 0.
        set
        {
            // Clamp the value of the sound fx volume to an integer bound between 0
            // and 4 in Mathf engine. 
            soundEffectsVolume = Mathf.Clamp(value, 0, GlobalConstants.SoundMaxVolume);
        }
    }

    // Boolean getter/setter that determines if the possibility of text reading
    // the desired player's settings by the player's preference.
    public bool TextToSpeech
    {
        get;
        set;
    }
    #endregion
}
