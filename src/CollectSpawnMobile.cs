using UnityEngine;

/// <summary>
/// Spawns the next collectible at this position and removes the spawner.
/// </summary>
public class CollectSpawnMobile : MonoBehaviour
{

    GameManagerRenderMobile management;
    
    // Reference to map
    MapGeneratorMobile map;

    // Start is called before the first frame update
    void Start()
    {
        map = GameObject.Find("Map").GetComponent<MapGeneratorMobile>();
        management = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameManagerRenderMobile>();
        if (management.collecIndex < GlobalConstants.MaxAmountOfCollectibles)
        {
            GameObject prefab = management.collec[management.collecIndex];
            management.collecIndex += 1;
            GameObject collectible = Instantiate(prefab, transform.position, Quaternion.identity);
            collectible.transform.parent = map.selectedRoomVariants[map.currentRoomIndex].transform;
        }
        Destroy(gameObject);
    }
}
