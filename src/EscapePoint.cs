/*
 * Ends the level when the player reaches this point holding enough collectibles, and turns the
 * move count into a star rating and a score. Start caches the map generator's list of rooms used
 * for scoring, and the player data, so it must run before the player can trigger the point. The
 * rating compares the static move counter on MapGenerator with the sum of each scored room's
 * average moves.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class EscapePoint : MonoBehaviour
{
    private List<RoomVariant> selectedRoomVariants = new List<RoomVariant>();
    private MapGenerator mapGenerator;
    private Player player;

    private void Start()
    {
        GameObject mapGeneratorObject = GameObject.FindGameObjectWithTag(GlobalConstants.TagMapGenerator);
        this.mapGenerator = mapGeneratorObject.GetComponent<MapGenerator>();
        this.selectedRoomVariants = this.mapGenerator.RoomsForCalculatingMoves;

        GameObject playerObject = GameObject.FindGameObjectWithTag(GlobalConstants.TagPlayer);
        var playerRender = playerObject.GetComponent<PlayerRender>();
        this.player = playerRender.Player;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // A player who has fewer collectibles than the maximum can pass through without anything
        // happening.
        if (collision.CompareTag(GlobalConstants.TagPlayer) && this.player.Collectibles >= GlobalConstants.MaxAmountOfCollectibles)
        {
            GameManagerRender.Level.GameStatus = GameStatus.LevelPassed;
            int totalAverageAmountOfMoves = 0;
            int amountOfMoves = MapGenerator.amountOfMoves;
            this.selectedRoomVariants.ForEach(r => totalAverageAmountOfMoves += r.averageAmountOfMoves);
            // This is the number of moves above the expected total. For example, 12 moves against
            // averages summing to 10 gives 2, which earns 2 stars.
            int difference = amountOfMoves - totalAverageAmountOfMoves;
            // Runs that used fewer moves than expected give a negative difference, which also
            // falls here and earns 3 stars.
            if (difference < 2)
            {
                GameManagerRender.HighScore.Score += 3;
                EndScreenMenu.amountOfStarsToDisplay = 3;
            }
            else if (difference >= 2 && difference <= 5)
            {
                GameManagerRender.HighScore.Score += 2;
                EndScreenMenu.amountOfStarsToDisplay = 2;
            }
            else if (difference > 5)
            {
                GameManagerRender.HighScore.Score += 1;
                EndScreenMenu.amountOfStarsToDisplay = 1;
            }

            // The scene name must match a scene added to the build for LoadScene to find it.
            SceneManager.LoadScene(GlobalConstants.SceneEndScreen);
        }
    }
}
