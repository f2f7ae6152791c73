/*
 * Recolours the menu widgets under menuContainer with one of three fixed palettes, chosen by the
 * colour-blind mode in GameManagerRender.Settings. Awake keeps a single surviving instance across
 * scene loads and builds the palettes as maps from a widget role name to an HTML hex colour
 * string. A caller invokes Switch, which records the current mode and palette and hands that
 * palette to SwitchTo. SwitchTo walks the Text and MenuOption components, including inactive ones,
 * and picks palette keys by tag, option name and option type. Each string becomes a Color through
 * ChangeColor, which can also override the alpha.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// menuContainer must be assigned in the Inspector, because SwitchTo searches only that container's
/// hierarchy.
/// </summary>
public class ColorPalette : MonoBehaviour
{
    /// <summary>
    /// The root that SwitchTo searches; GetComponentsInChildren also returns components on this
    /// object itself.
    /// </summary>
    [Tooltip("Reference to the menu container game object.")]
    [SerializeField]
    private GameObject menuContainer;
    // Getter/Setter property for the possible instance of the ColorPalette.
    public static ColorPalette Instance
    {
        // Static, so all instances share it. It is null until the first Awake claims it, and later
        // copies compare against it to destroy themselves.
        get;
        set;
    }
    // Protonopia/Deutrenopia - Color Blind mode to assist color switching.
    public Dictionary<string, string> ProtonopiaDeuteranopia
    {
        // Filled in Awake; the private setter stops callers from replacing the dictionary but not
        // from editing its entries.
        get;
        private set;
    }
    // Tritanopia - Color Blind mode to assist color switching.
    public Dictionary<string, string> Tritanopia
    {
        get;
        private set;
    }
    // Normal - Color normal standard for game. Standard can be changed.
    public Dictionary<string, string> Normal
    {
        get;
        private set;
    }
    // The colir palette to use for the current setting that the player
    // chose. Getter/Setter for the player.
    public Dictionary<string, string> CurrentColorPalette
    {
        // Stays null until Switch meets one of the three handled modes. It refers to one of the
        // three dictionaries, not to a copy.
        get;
        private set;
    }
    // Color Blind mode to assist color switching. If used with enum
    // determines the the proper mode that the player has chosen.
    private ColorBlindMode CurrentColorBlindMode
    {
        // Switch writes this before it calls SwitchTo, and SwitchTo reads it for the Text To
        // Speech highlight: full alpha under Tritanopia, 0.3 otherwise. A mode outside the three
        // handled values updates this but leaves the palette and the widgets unchanged.
        get;
        set;
    }
    #region PRIVATE METHODS
    // Awake is called when this instance is loaded.
    private void Awake()
    {
        // If an instance does not exist of ColorPallete exists.
        if (Instance == null)
        {
            // Move on between scenes; do not destroy the current game object
            // beloved between the resource transition of the scenes.
            DontDestroyOnLoad(this.gameObject);
            // 'This' is asking to self-reference the current instance.
            Instance = this;
        }
        // Otherwise, if another instance already exists then destroy
        // this one.
        else if (Instance != this)
        {
            // Otherwise, destroy the current instance of the game object.
            Destroy(this.gameObject);
        }
        // All three palettes are rebuilt on every Awake, also on a copy just marked for
        // destruction, because Destroy takes effect only after the current frame's update.
        ProtonopiaDeuteranopia = new Dictionary<string, string>();
        // Add throws ArgumentException on a repeated key, so each role name may appear only once
        // per palette. The values are #RRGGBB strings that ChangeColor parses later.
        ProtonopiaDeuteranopia.Add("Heading", "#5e7bbd");
        ProtonopiaDeuteranopia.Add("MenuOption_Normal", "#5e7bbd");
        ProtonopiaDeuteranopia.Add("MenuOption_Highlighted", "#1d3d6b");
        ProtonopiaDeuteranopia.Add("MenuOption_Pressed", "#1d3d6b");
        // Every palette must define each key that SwitchTo reads: Heading, MenuOption_Normal,
        // MenuOption_Highlighted, Slider_Point, Slider_Background, Toggle, Toggle_Point and both
        // TextToSpeech keys. A missing one throws KeyNotFoundException when that widget is
        // recoloured.
        ProtonopiaDeuteranopia.Add("Slider_Background", "#363736");
        ProtonopiaDeuteranopia.Add("Slider_Point", "#e5c829");
        ProtonopiaDeuteranopia.Add("Caret", "#e5c829");
        ProtonopiaDeuteranopia.Add("TextToSpeech_Disabled", "#1d3d6b");
        ProtonopiaDeuteranopia.Add("TextToSpeech_Enabled", "#1d3d6b");
        ProtonopiaDeuteranopia.Add("Toggle", "#e5c829");
        ProtonopiaDeuteranopia.Add("Toggle_Point", "#363736");

        // Uses the same eleven keys as the palette above; only the colour values differ.
        Tritanopia = new Dictionary<string, string>();
        Tritanopia.Add("Heading", "#195263");
        Tritanopia.Add("MenuOption_Normal", "#195263");
        Tritanopia.Add("MenuOption_Highlighted", "#55c9ef");
        Tritanopia.Add("MenuOption_Pressed", "#55c9ef");
        Tritanopia.Add("Slider_Background", "#ae5471");
        Tritanopia.Add("Slider_Point", "#ec1f61");
        Tritanopia.Add("Caret", "#ec1f61");
        Tritanopia.Add("TextToSpeech_Disabled", "#195263");
        Tritanopia.Add("TextToSpeech_Enabled", "#55c9ef");
        Tritanopia.Add("Toggle", "#ec1f61");
        Tritanopia.Add("Toggle_Point", "#ae5471");

        // Chosen when the mode is ColorBlindMode.None, the default in a new Settings.
        Normal = new Dictionary<string, string>();
        Normal.Add("Heading", "#1fab8f");
        Normal.Add("MenuOption_Normal", "#1fab8f");
        Normal.Add("MenuOption_Highlighted", "#058168");
        Normal.Add("MenuOption_Pressed", "#058168");
        Normal.Add("Slider_Background", "#363736");
        Normal.Add("Slider_Point", "#058168");
        Normal.Add("Caret", "#058168");
        Normal.Add("TextToSpeech_Disabled", "#058168");
        Normal.Add("TextToSpeech_Enabled", "#058168");
        Normal.Add("Toggle", "#058168");
        Normal.Add("Toggle_Point", "#363736");
    }
    #endregion
    #region PUBLIC METHODS
    // Method for switching the color theme to according to the player's GameManagerRender setting in game.
    public void Switch()
    {
        // Get the color blind mode from the game manager's setting
        // of the color blind mode. It could be normal.
        CurrentColorBlindMode = GameManagerRender.Settings.ColorBlindMode;

        // If the current color blind mode is Protonopia/Deuteranopia then switch color to protonopia.
        if (CurrentColorBlindMode == ColorBlindMode.Protonopia_Deuteranopia)
        {
            // Assign the color palette of the Dictionary instance for clarity
            // of what color is being switched to.
            CurrentColorPalette = ProtonopiaDeuteranopia;

            // Calls the method to switch the desired color blind protonopia.
            SwitchTo(ProtonopiaDeuteranopia);
        }
        // Else if the color blind mode is tritanopia then switch the colors to the desired
        // use of colors.
        else if (CurrentColorBlindMode == ColorBlindMode.Tritanopia)
        {
            // Assign the color palette of the Dictionary instance for clarity
            // of what color is being switched to.
            CurrentColorPalette = Tritanopia;

            // Calls the method to switch the desired color blind tritanopia.
            SwitchTo(Tritanopia);
        }
        // Lastly, if the color blind mode is normal, switch to desired color normal.
        else if (CurrentColorBlindMode == ColorBlindMode.None)
        {
            // Assign the color palette of the Dictionary instance for clarity
            // of what color is being switched to.
            CurrentColorPalette = Normal;

            // Calls the method to switch the desired color blind normal.
            SwitchTo(Normal);
        }
    }
    #endregion
    #region PRIVATE METHODS
    // Method for switching the color theme to according to appropriate self-assigned
    // color scheme palette.
    private void SwitchTo(Dictionary<string, string> colorPalette)
    {
        // Change headings (e.g. Select Resolution, Music Volume)
        Text[] texts = menuContainer.GetComponentsInChildren<Text>(true);

        // Iterate through found text objects.
        foreach (Text text in texts)
        {
            // If text compares to the tag "Heading" then set the tint color to the desired color
            // blindness heading as needed.
            if (text.CompareTag("Heading"))
            {
                // Change heading to the desired color blindness that the player chose.
                text.color = ChangeColor(colorPalette["Heading"]);
            }
        }

        // Change menu options (e.g. Music Volume, Apply, Back, etc.)
        MenuOption[] menuOptions = menuContainer.GetComponentsInChildren<MenuOption>(true);

        // Iterate through the app menu options.
        foreach (MenuOption menuOption in menuOptions)
        {
            // Set a temporary game object for the game object that the menu option name
            // is referring to.
            GameObject obj = menuOption.gameObject;
            // Check if the tag of the game object is menu option tag.
            if (obj.CompareTag("MenuOption"))
            {
                // Change the color of the menu option.
                Image image = obj.GetComponent<Image>();
                // If an image exists then set its color to the appropriate image
                // color based ojn the player chosen color setting.
                if (image)
                {
                    // Only options tagged MenuOption take this branch. Their children tagged
                    // Highlighting then get the highlighted colour, other children keep their
                    // colours, and the Text To Speech option also has its toggle recoloured.
                    image.color = ChangeColor(colorPalette["MenuOption_Normal"]);
                }
                // Iterate through the game object's transform's children.
                for (var i = 0; i < obj.transform.childCount; i++)
                {
                    // Set a temporaty transform to the current assigned
                    // game object.
                    Transform child = obj.transform.GetChild(i);
                    // If the child indication is marked with the tag highlight.
                    if (child.CompareTag("Highlighting"))
                    {
                        // Set the image of the child to the appropriate color
                        // based on the player chosen color blind option.
                        child.GetComponent<Image>().color =
                        ChangeColor(colorPalette["MenuOption_Highlighted"]);
                    }
                }
                // Special menu option case for Text To Speech menu option
                // because the color palette keys are different for it when
                // compared to the rest of the menu options. Otherwise this
                // section is skipped.
                if (menuOption.name == MenuOptionName.TextToSpeech)
                {
                    // Change text to speech toggle colors
                    Toggle toggle = menuOption.GetComponent<Toggle>();
                    // Set the image of the toggle graphic.
                    Image toggleImage = toggle.graphic.GetComponent<Image>();
                    // Set an Image component object to the transform
                    // of the toggle's first child.
                    Image toggleHighlightImage = toggle.transform.GetChild(0).GetComponent<Image>();
                    // Check if the player has opted for the tritanopia color
                    // blind switch.
                    if (CurrentColorBlindMode == ColorBlindMode.Tritanopia)
                    {
                        // Change toggle highlight color to normal text color as
                        // needed based on the player's color blindness preferences.
                        toggleHighlightImage.color = ChangeColor(colorPalette["TextToSpeech_Disabled"]);
                    }
                    else
                    {
                        // Otherwise, change color of teh toggle highlight using the current color
                        // palette (where the color values are equal).
                        toggleHighlightImage.color =
                        ChangeColor(colorPalette["TextToSpeech_Disabled"], ColorConstants.HoverAlpha);
                    }
                    // Change the enabled color of te toggle to the appropriate color
                    // based on the palette given above.
                    toggleImage.color = ChangeColor(colorPalette["TextToSpeech_Enabled"]);
                }
            }
            else
            {
                // Change the switch case based on the MenuOptionType given
                // in the MenuOption found above.
                switch (menuOption.type)
                {
                    // If the general case scenario is met (that the menu options are for
                    // Music/Sound Effects).
                    case MenuOptionType.Slider:
                        // Slider point set by special style.
                        menuOption.GetComponent<Image>().color = ChangeColor(colorPalette["Slider_Point"]);
                        // Slider background set by special style.
                        menuOption.transform.parent.parent.gameObject.transform.GetChild(0).GetComponent<Image>().color = ChangeColor(colorPalette["Slider_Background"]);
                        // The slider background is found by climbing two parents from the option
                        // and taking that ancestor's first child. A different nesting either
                        // recolours the wrong object or throws.
                        break;
                    // If the general case scenario is met (that the menu options are for
                    // Scroll Time).
                    case MenuOptionType.IncrementOrDecrement:
                        // Get the image component for the caret.
                        Image image = menuOption.GetComponent<Image>();
                        // Using the provided 'white' placeholder for changing into the desired
                        // color for the caret based on the color palette.
                        image.color = ChangeColor(colorPalette["Slider_Point"]);
                        // Carets reuse the Slider_Point colour, so they always match the slider
                        // points in every palette.
                        break;
                    // If meets the scenario for the Toggle or Help image size changes.
                    case MenuOptionType.Toggle:
                        // Get a reference to the Toggle component.
                        Toggle toggle = menuOption.GetComponent<Toggle>();
                        // Get reference to toggle's image.
                        Image mark = toggle.graphic.GetComponent<Image>();
                        // Set the image of the mark's first child.
                        Image markHighlight = mark.transform.GetChild(0).GetComponent<Image>();
                        // Set colors to image and mark highlight.
                        mark.color = ChangeColor(colorPalette["Toggle"]);
                        // The mark's first child gets Toggle_Point at full alpha, so a toggle
                        // whose graphic has no child throws here.
                        markHighlight.color = ChangeColor(colorPalette["Toggle_Point"]);
                        // Iterate through all of the game object's children (the Toggle has).
                        for (var i = 0; i < toggle.transform.childCount; i++)
                        {
                            // Set temporary game object to a child of the Toggle parent object
                            // amidst all of those children.
                            GameObject child = toggle.transform.GetChild(i).gameObject;
                            // If the child has the tag of highlighing set it to the images
                            // and the values provided.
                            if (child.CompareTag("Highlighting"))
                            {
                                // Each Highlighting child must carry an Image and have a first
                                // child that also carries an Image.
                                Image childImage = child.GetComponent<Image>();
                                Image markColor = child.transform.GetChild(0).GetComponent<Image>();
                                // Alpha 0.3 makes the highlight a faded copy of the toggle
                                // colours. ChangeColor applies the alpha only when the hex string
                                // parses, keeping the parsed RGB at 30% opacity.
                                childImage.color = ChangeColor(colorPalette["Toggle"], ColorConstants.HoverAlpha);
                                markColor.color = ChangeColor(colorPalette["Toggle_Point"], ColorConstants.HoverAlpha);
                            }
                        }
                        break;
                    // Option types other than Slider, IncrementOrDecrement and Toggle are left
                    // unchanged in this pass.
                    default:
                        break;
                }
            }
        }
    }
    #endregion
    #region CUSTOM METHODS
    // Change color so that it assists with one of the three popular color
    // blindness occurrences.
    public Color ChangeColor(string color, float alpha = 1.0f)
    {
        // Initialize Color because it has not been declared yet.
        // Parse the string into engine color readable to Unity engine.
        if (ColorUtility.TryParseHtmlString(color, out Color c))
            // Change the alpha value of color.
            c.a = alpha;
        // Return the newly changed color to the method calling it.
        return c;
    }
    #endregion
}
