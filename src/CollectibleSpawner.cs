using UnityEngine;

/// <summary>
/// CollectibleSpawner class which controls the spawning of collectible items.
/// </summary>
public class CollectibleSpawner : MonoBehaviour
{
    private GameManagerRender gameManager;
    private MapGenerator mapGenerator;

    /// <summary>
    /// Start is called before the first frame update.
    /// </summary>
    void Start()
    {
        mapGenerator = GameObject.FindGameObjectWithTag("MapGenerator").GetComponent<MapGenerator>();
        gameManager = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameManagerRender>();

        if (gameManager.collectibleIndex < GlobalConstants.MaxAmountOfCollectibles)
        {
            GameObject prefab = gameManager.collectiblePrefabs[gameManager.collectibleIndex];

            gameManager.collectibleIndex++;

            // instantiates the prefab and give it the position of this instance
            GameObject roomInstance = Instantiate(prefab, transform.position, Quaternion.identity); 

            // makes the instantiated prefab a child of the room
            roomInstance.transform.parent = mapGenerator.SelectedRoomVariants[mapGenerator.CurrentRoomIndex].transform; 
        }

        Destroy(gameObject);
    }
}
