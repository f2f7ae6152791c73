/// <summary>
/// Holds the hex color strings for the menu elements, one group per element. Each group has a name
/// string followed by one color for each color blind mode: protanopia and deuteranopia together,
/// tritanopia, and no mode. Code that recolors an element can pick the color by combining the
/// element's name with the active mode. The values are HTML-style hex strings that carry no alpha
/// component.
/// </summary>
public class ColorConstants
{
    /// <summary>
    /// A separate alpha value, kept apart from the hex strings because none of them carry one.
    /// </summary>
    public const float HoverAlpha = 0.3f;

    /// <summary>
    /// Every group below follows the same pattern: the element name first, then one color per mode.
    /// A new element needs all four constants, or one of the modes is left without a color.
    /// </summary>
    public const string Heading_Name = "Heading";
    public const string ProtonopiaDeuteranopia_Heading_Color = "#5e7bbd";
    public const string Tritanopia_Heading_Color = "#195263";
    public const string Normal_Heading_Color = "#1fab8f";

    public const string MenuOption_Normal_Name = "MenuOption_Normal";
    public const string ProtonopiaDeuteranopia_MenuOption_Normal_Color = "#5e7bbd";
    public const string Tritanopia_MenuOption_Normal_Color = "#195263";
    public const string Normal_MenuOption_Normal_Color = "#1fab8f";

    /// <summary>
    /// The highlighted and pressed groups hold the same three values, so a menu option does not
    /// change color between hover and press.
    /// </summary>
    public const string MenuOption_Highlighted_Name = "MenuOption_Highlighted";
    public const string ProtonopiaDeuteranopia_MenuOption_Highlighted_Color = "#1d3d6b";
    public const string Tritanopia_MenuOption_Highlighted_Color = "#55c9ef";
    public const string Normal_MenuOption_Highlighted_Color = "#058168";

    public const string MenuOption_Pressed_Name = "MenuOption_Pressed";
    public const string ProtonopiaDeuteranopia_MenuOption_Pressed_Color = "#1d3d6b";
    public const string Tritanopia_MenuOption_Pressed_Color = "#55c9ef";
    public const string Normal_MenuOption_Pressed_Color = "#058168";

    /// <summary>
    /// Only the tritanopia value differs here. The other two modes share the same string.
    /// </summary>
    public const string Slider_Background_Name = "Slider_Background";
    public const string ProtonopiaDeuteranopia_Slider_Background_Color = "#363736";
    public const string Tritanopia_Slider_Background_Color = "#ae5471";
    public const string Normal_Slider_Background_Color = "#363736";

    public const string Slider_Point_Name = "Slider_Point";
    public const string ProtonopiaDeuteranopia_Slider_Point_Color = "#e5c829";
    public const string Tritanopia_Slider_Point_Color = "#ec1f61";
    public const string Normal_Slider_Point_Color = "#058168";

    public const string Caret_Name = "Caret";
    public const string ProtonopiaDeuteranopia_Caret_Color = "#e5c829";
    public const string Tritanopia_Caret_Color = "#ec1f61";
    public const string Normal_Caret_Color = "#058168";

    public const string TextToSpeech_Disabled_Name = "TextToSpeech_Disabled";
    public const string ProtonopiaDeuteranopia_TextToSpeech_Disabled_Color = "#1d3d6b";
    public const string Tritanopia_TextToSpeech_Disabled_Color = "#195263";
    public const string Normal_TextToSpeech_Disabled_Color = "#058168";

    public const string TextToSpeech_Enabled_Name = "TextToSpeech_Enabled";
    public const string ProtonopiaDeuteranopia_TextToSpeech_Enabled_Color = "#1d3d6b";
    public const string Tritanopia_TextToSpeech_Enabled_Color = "#55c9ef";
    public const string Normal_TextToSpeech_Enabled_Color = "#058168";

    public const string Toggle_Name = "Toggle";
    public const string ProtonopiaDeuteranopia_Toggle_Color = "#e5c829";
    public const string Tritanopia_Toggle_Color = "#ec1f61";
    public const string Normal_Toggle_Color = "#058168";

    /// <summary>
    /// These values match the slider background group, one value for each mode.
    /// </summary>
    public const string Toggle_Point_Name = "Toggle_Point";
    public const string ProtonopiaDeuteranopia_Toggle_Point_Color = "#363736";
    public const string Tritanopia_Toggle_Point_Color = "#ae5471";
    public const string Normal_Toggle_Point_Color = "#363736";
}
