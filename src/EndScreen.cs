using UnityEngine;
using TMPro;

/// <summary>
/// EndScreen class which shows up when the player wins or loses the game.
/// </summary>
public class EndScreen : MonoBehaviour
{
    [SerializeField, Tooltip("Reference to the end state text.")] 
    private TextMeshProUGUI endStateText;

    /// <summary>
    /// Start is called before the first frame update.
    /// </summary>
    void Start()
	{
        var endState = GameManagerRender.Level.GameStatus;

        string text = "";

        switch (endState)
		{
            case GameStatus.LevelPassed:
                text = "Congratulations! Level Passed!";
                break;

            case GameStatus.LevelFailed:
                text = "Game Over!";
                break;
		}

        endStateText.text = text;

        MenuContainerRender.Menu.Type = MenuType.End;

        MenuContainerRender.MenuContainer.ToggleMenu(true);
	}
}
