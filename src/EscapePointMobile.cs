using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// This script gets applied to the hub, where the space ship is located.
/// </summary>
public class EscapePointMobile : MonoBehaviour {
    // Reference to the player 
    private PlayerRenderMobile playerRender;
    
    // Reference to player data
    private Player player;

    // Start is called before the first frame update
    void Start() {
        GameObject playerObject = GameObject.FindGameObjectWithTag("Player");
        playerRender = playerObject.GetComponent<PlayerRenderMobile>();

        player = playerRender.player;
    }

    void OnTriggerEnter2D(Collider2D collision) {
        if (collision.CompareTag("Player")) {
            Debug.Log($"{player.Health} {player.Collectibles}");
            if (player.Collectibles == GlobalConstants.MaxAmountOfCollectibles) {
                GameManagerRenderMobile.Level.GameStatus = GameStatus.LevelPassed;
                SceneManager.LoadScene("End Screen");
                GameManagerRenderMobile.gameManager.ShuffleCollectibles();
                GameManagerRenderMobile.gameManager.collecIndex = 0;
            }
        }
    }
}
