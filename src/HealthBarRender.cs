using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// HealthBarRender class which controls the health bar icons.
/// </summary>
public class HealthBarRender : MonoBehaviour
{
    private List<GameObject> ActiveHealthIcons { get; set; } // all object holding the full health icon
    private float WidthOfIcon { get; set; } // width of the icon
    private float SpaceBetween { get; set; } // space between the heart icons

    [SerializeField, Tooltip("Reference to the placeholder health prefab.")]
    private GameObject placeholderHealthPrefab;

    [SerializeField, Tooltip("Reference to the active health prefab.")]
    private GameObject activeHealthPrefab;

    [SerializeField, Tooltip("Reference to the active player.")]
    public PlayerRender playerRender;

    /// <summary>
    /// Start is called when the scene loads.
    /// </summary>
    private void Awake()
    {
        ActiveHealthIcons = new List<GameObject>();
    }

    /// <summary>
    /// Start is called before the first frame update.
    /// </summary>
    void Start()
    {
        var placeholderScale = placeholderHealthPrefab.transform.localScale.x;
        var placeholderWidth = placeholderHealthPrefab.transform.GetComponent<RectTransform>().rect.width;

        Debug.Log("health");

        WidthOfIcon = placeholderScale * placeholderWidth;
        SpaceBetween = 10f;

        Player player = playerRender.Player;

        for (int i = 0; i < GlobalConstants.MaxHealth; i++)
        {
            float xPosition = (WidthOfIcon * i) + (SpaceBetween * i);

            Vector3 position = new Vector3(xPosition, 0, 0);

            GameObject PlaceholderHealthObject = Instantiate(placeholderHealthPrefab, position, Quaternion.identity, transform);
            GameObject ActiveHealthObject = Instantiate(activeHealthPrefab, position, Quaternion.identity, transform);

            PlaceholderHealthObject.transform.localPosition = position;
            ActiveHealthObject.transform.localPosition = position;

            ActiveHealthIcons.Add(ActiveHealthObject);
        }
    }

    /// <summary>
    /// Removes the latest ActiveHealth game object in the list.
    /// </summary>
    public void LoseHealth()
    {
        GameObject activeHealthObject = ActiveHealthIcons[ActiveHealthIcons.Count - 1];
        ActiveHealthIcons.RemoveAt(ActiveHealthIcons.Count - 1);
        
        Destroy(activeHealthObject);
    }
}
