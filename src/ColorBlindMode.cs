/// <summary>
/// The colour-blind modes; None is 0, the enum's default value.
/// </summary>
public enum ColorBlindMode
{
    None,
    Protonopia_Deuteranopia,
    Tritanopia
}
