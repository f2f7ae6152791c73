using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This script holds the type and name of a menu option.
/// It also contains the states of pressed (UI feedback for a pressed toggle or a slider on the audio values).
/// </summary>
public class MenuOption : MonoBehaviour {
    #region Field(s)

    /// <summary>
    /// Type of the menu option.
    /// </summary>
    [Tooltip("The type of the menu option.")]
    public MenuOptionType type;
    
    /// <summary>
    /// Name of the menu option.
    /// </summary>
    [Tooltip("The name of the menu option (music, sound effects, etc.).")]
    public MenuOptionName name;
    
    /// <summary>
    /// Flag, indicating whether the menu option has been pressed.
    /// This is only necessary, if the menu option is of type toggle or slider.
    /// </summary>
    [HideInInspector]
    public bool hasBeenPressed;
    
    #endregion
    
    #region Methods
    
    /// <summary>
    /// Toggles, whether the menu option has been pressed or not.
    /// </summary>
    /// <param name="toggle">Toggle object which determines whether the option has been pressed. Gets passed in (from the editor dialog).</param>
    public void ToggleHasBeenPressed(Toggle toggle) {
        hasBeenPressed = toggle.isOn;
    }
    #endregion
}
