/*
 * Spawns one background prefab when the scene starts, picking it from the color blind mode stored
 * in the shared game settings. Each of the three serialized references stands for one mode.
 */
using UnityEngine;

public class BackgroundSelector : MonoBehaviour
{
    [SerializeField]
    [Tooltip("Reference to the deuteranopia and protonopia background prefab.")]
    private BackgroundColorBlindMode protonopiaDeuteranopiaBackground;

    [SerializeField]
    [Tooltip("Reference to the tritanopia background prefab.")]
    private BackgroundColorBlindMode tritanopiaBackground;

    [SerializeField]
    [Tooltip("Reference to the tritanopia background prefab.")]
    private BackgroundColorBlindMode normalBackground;

    private void Start()
    {
        // Each case clones the matching prefab at its own saved position. A mode value with no
        // case spawns no background.
        switch (GameManagerRender.Settings.ColorBlindMode)
        {
            case ColorBlindMode.None:
                // Used when no color blind mode is set.
                Instantiate(this.normalBackground);
                break;
            case ColorBlindMode.Protonopia_Deuteranopia:
                Instantiate(this.protonopiaDeuteranopiaBackground);
                break;
            case ColorBlindMode.Tritanopia:
                Instantiate(this.tritanopiaBackground);
                break;
        }
    }
}
