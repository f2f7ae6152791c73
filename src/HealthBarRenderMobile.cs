using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Class handles the behaviors of the UI health bar
/// that is displayed to the player.
/// </summary>
public class HealthBarRenderMobile : MonoBehaviour
{
    #region Public Attributes
    [SerializeField]
    [Tooltip("Reference to the placeholder health prefab.")]
    private GameObject placeholderHealthPrefab;

    [SerializeField]
    [Tooltip("Reference to the active health prefab.")]
    private GameObject activeHealthPrefab;

    #endregion

    #region Private Attributes
    private List<GameObject> ActiveHealthIcons { get; set; }
    private float WidthOfIcon { get; set; }
    private float SpaceBetween { get; set; }
    #endregion

    #region Monobehavior Methods
    /// <summary>
    /// Method which instantiates data structure
    /// with active health icons.
    /// </summary>
    private void Awake()
    {
        ActiveHealthIcons = new List<GameObject>();
    }

    /// <summary>
    /// Method which calculates the icons' size and instantiates them.
    /// </summary>
    void Start()
    {
        // Calculate the dimensions of the icon.
        float scaleFactor = placeholderHealthPrefab.transform.localScale.x;
        float iconWidth = placeholderHealthPrefab.transform.GetComponent<RectTransform>().rect.width;
        WidthOfIcon = scaleFactor * iconWidth;
        SpaceBetween = 10.0f;

        // Get the player instance.
        Player player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerRenderMobile>().player;

        // Instantiate the placeholder and active health icons.
        for (int i = 0; i < player.Health; i++)
        {
            float xOffset = (WidthOfIcon * i) + (SpaceBetween * i);
            Vector3 iconPosition = new Vector3 (xOffset, 0, 0);
            GameObject placeholder = Instantiate(placeholderHealthPrefab, iconPosition, Quaternion.identity, transform);
            GameObject healthIcon = Instantiate(activeHealthPrefab, iconPosition, Quaternion.identity, transform);

            placeholder.transform.localPosition = iconPosition;
            healthIcon.transform.localPosition = iconPosition;
            ActiveHealthIcons.Add(healthIcon);
        }
    }
    #endregion

    #region Public Methods
    /// <summary>
    /// Method upon losing health which cleans up an active health icon.
    /// </summary>
    public void LoseHealth()
    {
        GameObject icon = ActiveHealthIcons[ActiveHealthIcons.Count - 1];
        ActiveHealthIcons.RemoveAt(ActiveHealthIcons.Count - 1);
        Destroy(icon);
    }
    #endregion
}
