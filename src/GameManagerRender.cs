using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

/// <summary>
/// GameManagerRender class is a Singleton class which is responsible for handling collectible
/// shuffling, scene jumping, and death transitions.
/// </summary>
public class GameManagerRender : MonoBehaviour
{
    /// <summary>
    /// Gets and sets the instance of the core game manager.
    /// </summary>
    public static GameManager Instance { get; set; }

    /// <summary>
    /// Gets and sets the instance of the settings.
    /// </summary>
    public static Settings Settings { get; set; }

    #region Level Data

    /// <summary>
    /// Gets and sets the instance of the current level.
    /// </summary>
    public static Level Level { get; set; }

    #endregion
    /// <summary>
    /// Gets and sets the instance of the high score.
    /// </summary>
    public static HighScore HighScore { get; set; }

    private PlayerRender playerRender;
    private Player player;

    private MapGenerator mapGenerator;

    /// <summary>
    /// Collectible game objects in order.
    /// </summary>
    public GameObject[] collectiblePrefabs;

    /// <summary>
    /// Index of latest collectible spawned.
    /// </summary>
    public int collectibleIndex;

    public static GameManagerRender gameManager;
    public static MusicManager Tunes;

    private void Awake()
    {
        if (gameManager == null)
        {
            // gives the GameManager instance a reference to this object
            DontDestroyOnLoad(gameObject);
            gameManager = this;
        }  
        else if (gameManager != this)
        {
            // destroys extra GameManager instances
            Destroy(gameObject);
        }

        Instance = new GameManager();
        HighScore = new HighScore();

        Debug.Log($"HighScore: {HighScore.Score}");
    }

    /// <summary>
    /// Start is called before the first frame update.
    /// </summary>
    private void Start()
    {
        if (Settings == null)
        {
            Settings = new Settings();
        }

        // shuffles collectibles to change order of spawn
        ShuffleCollectibles();
        GetInstances();
    }

    /// <summary>
    /// Update is called once per frame.
    /// </summary>
    private void Update()
    {
        GameObject playerGameObject = GameObject.FindGameObjectWithTag("Player");

        if (playerGameObject != null && playerGameObject.activeInHierarchy)
        {
            playerRender = playerGameObject.GetComponent<PlayerRender>();

            if (playerRender)
            {
                player = playerRender.Player;
            }
        }
    }

    /// <summary>
    /// Coroutine which continues looking for the player until found.
    /// </summary>
    /// <returns>Nothing.</returns>
    private IEnumerator GetPlayerRenderInstance()
    {
        GameObject playerGameObject = null;
        // The scene that Play loads is there from the next frame on.
        yield return null;

        while (!playerGameObject)
        {
            playerGameObject = GameObject.FindGameObjectWithTag("Player");

            if (!playerRender && playerGameObject)
            {
                playerRender = playerGameObject.GetComponent<PlayerRender>();

                if (playerRender != null)
                {
                    player = playerRender.Player;
                }
            }

            yield return null;
        }
    }

    /// <summary>
    /// Coroutine which continues looking for the map generator until found.
    /// </summary>
    /// <returns>Nothing.</returns>
    private IEnumerator GetMapGeneratorInstance()
    {
        GameObject mapGeneratorGameObject = null;
        yield return null;

        while (!mapGeneratorGameObject)
        {
            mapGeneratorGameObject = GameObject.FindGameObjectWithTag("MapGenerator");

            if (!mapGenerator && mapGeneratorGameObject)
            {
                mapGenerator = mapGeneratorGameObject.GetComponent<MapGenerator>();
                mapGenerator.SpawnPlayer();
            }

            yield return null;
        }
    }

    /// <summary>
    /// Gets the player and map generator instancnes in the scene.
    /// </summary>
    public void GetInstances()
    {
        StartCoroutine(GetPlayerRenderInstance());
        StartCoroutine(GetMapGeneratorInstance());
    }

    /// <summary>
    /// Increments the player's collectibles count by one.
    /// </summary>
    public void UpdateCollectibles()
    {
        player.Collectibles++;
    }

    /// <summary>
    /// Shuffles the collectibles.
    /// </summary>
    public void ShuffleCollectibles()
    {
        collectibleIndex = 0;

        int collectiblePrefabsLength = collectiblePrefabs.Length;

        for (int i = 0; i < collectiblePrefabsLength; i++)
        {
            // gets random position within the collectible prefab array
            int rand = Random.Range(i, collectiblePrefabsLength);

            // creates a temporary reference to the collectible prefab at the random index
            var go = collectiblePrefabs[rand];

            // assigns the prefab at the random index to the collectible prefab in the loop
            collectiblePrefabs[rand] = collectiblePrefabs[i];

            // assigns the prefab in the loop to the collectible prefab at the random index
            collectiblePrefabs[i] = go;
        }
    }
    
    /// <summary>
    /// Loads the scene.
    /// </summary>
    /// <param name="sceneIndex"></param>
    public static void Play(int sceneIndex)
    {
        Level = new Level(sceneIndex);

        gameManager.ShuffleCollectibles();
        SceneManager.LoadScene(sceneIndex);
        gameManager.GetInstances();
    }
}
