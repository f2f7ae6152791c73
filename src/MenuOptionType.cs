/// <summary>
/// The kinds of menu option; Button is 0, the enum's default value.
/// </summary>
public enum MenuOptionType
{
    Button,
    BackButton,
    Toggle,
    Slider,
    IncrementOrDecrement,
    DifficultyLevel
}
