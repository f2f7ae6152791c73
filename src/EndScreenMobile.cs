using TMPro;
using UnityEngine;

/// <summary>
/// Class defines the overall logic for assuring the end state of the scene.
/// </summary>
public class EndScreenMobile : MonoBehaviour
{
    #region Public Attributes
    [SerializeField]
    [Tooltip("Reference to the end state text.")]
    private TextMeshProUGUI endStateText;

    #endregion

    #region Monobehavior Method
    /// <summary>
    /// Method which checks the update the end state text.
    /// </summary>
    private void Start()
    {
        string text = "";
        switch (GameManagerRenderMobile.Level.GameStatus)
        {
            case GameStatus.LevelPassed:
                text = "Congratulations! Level Passed!";
                break;
            case GameStatus.LevelFailed:
                text = "Game Over!";
                break;
        }

        endStateText.text = text;
    }
    #endregion
}
