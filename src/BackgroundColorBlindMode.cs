/*
 * Marks a background prefab with the color blind mode it is drawn for.
 */
using UnityEngine;

public class BackgroundColorBlindMode : MonoBehaviour
{
    [Tooltip("The color blind mode the background is made for.")]
    public ColorBlindMode colorBlindMode;
}
