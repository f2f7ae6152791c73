/*
 * Holds shared constants: the limits for health and collectibles, the tag, scene and PlayerPrefs
 * key strings, and the defaults and ranges for each setting. Each tag string must match a tag
 * defined in the Unity project, because FindGameObjectWithTag throws on an unknown tag. Each key
 * string is where the matching setting is saved, so renaming a key makes saved values unreachable.
 */
using System.Collections.Generic;

public class GlobalConstants
{
    public const int MaxHealth = 3;
    /// <summary>
    /// EscapePoint and MapGenerator compare the player's collectibles against this value to open
    /// the final room and the exit.
    /// </summary>
    public const int MaxAmountOfCollectibles = 3;
    public const int scoreMultiplier = 50;

    public const string TagGameController = "GameController";
    public const string TagGround = "Ground";
    public const string TagPlayer = "Player";
    public const string TagDust = "Dust";
    public const string TagTrajectory = "Trajectory";
    public const string TagMapGenerator = "MapGenerator";
    public const string TagPreviousRoom = "PreviousRoom";
    public const string TagNextRoom = "NextRoom";
    public const string TagFadeAnimation = "FadeAnimation";
    public const string TagEscapePoint = "EscapePoint";
    public const string TagClosedGapTilemap = "ClosedGapTilemap";
    public const string TagBlockedSign = "BlockedSign";
    public const string TagSpikes = "Spikes";
    public const string TagBounce = "Bounce";
    public const string TagHighlighting = "Highlighting";
    public const string TagHeading = "Heading";
    public const string TagMenuOption = "MenuOption";
    public const string TagArrowButton = "ArrowButton";
    public const string TagEndScreenMenu = "EndScreenMenu";
    public const string TagMovingPlatform = "MovingPlatform";

    /// <summary>
    /// Scene names passed to SceneManager.LoadScene. They must match the scene names in the build
    /// settings.
    /// </summary>
    public const string SceneEndScreen = "End Screen";
    public const string DifficultyMenu = "Difficulty Menu";

    public const string KeyNameInteract = "interactionKey";
    public const string KeyNameMenu = "menuKey";

    /// <summary>
    /// The time in seconds that MapGenerator waits for each half of a fade, both on room switches
    /// and on respawns.
    /// </summary>
    public const float AnimationRoomSwitchingDuration = 1.0f;
    public const string DifficultySelectionAnimationParameter = "isHighlighted";

    public const bool AutoScrollDefault = true;
    public const string AutoScrollOnName = "On";
    public const string AutoScrollPlayerPrefsString = "AutoScroll";

    public const ColorBlindMode ColorBlindModeDefault = ColorBlindMode.None;
    public const string ColorBlindModePlayerPrefsString = "ColorBlindMode";

    public const string InteractionKeyDefault = "Space";
    public const string InteractionKeyPlayerPrefsString = "InteractionKey";

    public const string MenuKeyDefault = "Escape";
    public const string MenuKeyPlayerPrefsString = "MenuKey";

    public const string ScrollKeyDownDefault = "DownArrow";
    public const string ScrollKeyDownPlayerPrefsString = "ScrollKeyDown";

    public const string ScrollKeyUpDefault = "UpArrow";
    public const string ScrollKeyUpPlayerPrefsString = "ScrollKeyUp";

    /// <summary>
    /// The allowed range and the starting value for the scroll time setting.
    /// </summary>
    public const float ScrollTimeMin = 0.5f;
    public const float ScrollTimeMax = 60.0f;
    public const float ScrollTimeDefault = 2.0f;
    public const string ScrollTimePlayerPrefsString = "ScrollTime";

    /// <summary>
    /// The highest volume step. Sound code scales a volume setting by 0.25, so a step of 4 gives
    /// full volume 1.0.
    /// </summary>
    public const int SoundMaxVolume = 4;
    public const string MusicVolumePlayerPrefsString = "MusicVolume";
    public const string SoundEffectsVolumePlayerPrefsString = "SoundEffects";
    public const string TagMusicManager = "Zounds";

    public const bool TextToSpeechDefault = false;
    public const string TextToSpeechPlayerPrefsString = "TextToSpeech";

    public const int HighScoreDefault = 0;
    public const string HighScorePlayerPrefsString = "HighScore";

    /// <summary>
    /// Point thresholds for each difficulty. EscapePoint adds 1 to 3 points to the high score each
    /// time a level is passed.
    /// </summary>
    public const int EasyPointsToUnlock = 0;
    public const int MediumPointsToUnlock = 25;
    public const int HellPointsToUnlock = 50;

    /// <summary>
    /// Lists the enum names in this order, so a list index maps back to the enum only while this
    /// order matches the enum's.
    /// </summary>
    public static List<string> ColorBlindModes = new List<string>{
        ColorBlindMode.None.ToString(),
        ColorBlindMode.Protonopia_Deuteranopia.ToString(),
        ColorBlindMode.Tritanopia.ToString(),
    };
}
