using UnityEngine;

/// <summary>
/// DifficultyLevelRender class which handles the difficulty level functionality.
/// </summary>
public class DifficultyLevelRender : MonoBehaviour
{
    public DifficultyLevel difficultyLevel;

    [HideInInspector] public int scoreToUnlockThisLevel;

    /// <summary>
    /// Awake method is called before start.
    /// </summary>
    private void Awake()
    {
        switch (difficultyLevel)
        {
            case DifficultyLevel.Easy:
                scoreToUnlockThisLevel = 0;
                break;

            case DifficultyLevel.Medium:
                scoreToUnlockThisLevel = 25;
                break;

            default:
                scoreToUnlockThisLevel = 50;
                break;
        }

        GetComponent<PlanetSelectionRender>().UpdatePlanetData();
    }
}
