/// <summary>
/// Named menu options; None is 0, the enum's default value.
/// </summary>
public enum MenuOptionName
{
    None,
    MusicVolume,
    SoundEffects,
    TextToSpeech,
    AutoScroll
}
