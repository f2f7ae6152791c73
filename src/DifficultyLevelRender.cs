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
                scoreToUnlockThisLevel = GlobalConstants.EasyPointsToUnlock;
                break;

            case DifficultyLevel.Medium:
                scoreToUnlockThisLevel = GlobalConstants.MediumPointsToUnlock;
                break;

            default:
                scoreToUnlockThisLevel = GlobalConstants.HellPointsToUnlock;
                break;
        }

        GetComponent<PlanetSelectionRender>().UpdatePlanetData();
    }
}
