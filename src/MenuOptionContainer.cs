using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This script is used for saving states on the MenuOptions quickly while they are changed.
/// It updates the menu option's background so the user can see what has been selected. It's
/// necessary in cases, where the menu option is of type slider.
/// </summary>
public class MenuOptionContainer : MonoBehaviour {

    /// <summary>
    /// Called before the first frame update.
    /// </summary>
    void Start() {
        ToggleBackgroundColor();
    }

    /// <summary>
    /// Called once per frame.
    /// </summary>
    void Update() {
        ToggleBackgroundColor();
    }

    /// <summary>
    /// Toggles the background color of the menu option.
    /// </summary>
    void ToggleBackgroundColor() {
        // Test whether the requested component exists.
        var image = GetComponent<Image>();
        if (image) {
            // Switch between pressed and not pressed state.
            if (IsPressed()) {
                image.color = ColorPalette.Instance.ChangeColor(ColorPalette.Instance.CurrentColorPalette["MenuOption_Pressed"], 1f);
            }
            else {
                image.color = ColorPalette.Instance.ChangeColor(ColorPalette.Instance.CurrentColorPalette["MenuOption_Normal"], 1f);
            }
        }
    }

    /// <summary>
    /// Gets the state of the pressed flag of the MenuOption script.
    /// </summary>
    /// <returns>Flag, indicating whether the menu option has been pressed.</returns>
    bool IsPressed() {
        return GetComponent<MenuOption>().hasBeenPressed;
    }
}
