using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Class handles the overall state of the game world.
/// </summary>
public class GameManagerRenderMobile : MonoBehaviour
{
    #region Public Attributes
    public static GameManager Instance { get; set; }
    public static Settings Settings { get; set; }
    public static Level Level { get; set; }

    public GameObject[] collec;
    public int collecIndex;
    public static GameManagerRenderMobile gameManager;

    #endregion

    #region Private Attributes
    private PlayerRenderMobile playerRender;
    private Player player;
    private MapGenerator mapGenerator;
    private bool hasSpawned;
    private GameObject tempGO;

    #endregion

    #region Monobehavior Methods
    /// <summary>
    /// Method ensures a singular instance of the manager to persist between levels.
    /// </summary>
    private void Awake()
    {
        if (gameManager == null)
        {
            DontDestroyOnLoad(gameObject);
            gameManager = this;
        }
        else if (gameManager != this)
        {
            Destroy(gameObject);
        }
        
        Instance = new GameManager();
        if (gameManager == this)
        {
            Level = new Level(0);
        }

    }

    /// <summary>
    /// Method which sets the initial instances.
    /// </summary>
    void Start()
    {
        if (Settings == null)
        {
            Settings = new Settings();
        }

        ShuffleCollectibles();
        GetInstances();
    }

    #endregion

    #region Public Methods
    /// <summary>
    /// Method gets instances of relevant classes.
    /// </summary>
    private void GetPlayerRenderMobileInstance()
    {
        GameObject go = GameObject.FindGameObjectWithTag("Player");

        if (!playerRender && go)
        {
            playerRender = go.GetComponent<PlayerRenderMobile>();
            player = playerRender.player;
        }
    }

    /// <summary>
    /// Method gets the mapGenerator component of the gameObject with
    /// corresponding tag.
    /// </summary>
    private void GetMapGeneratorInstance()
    {
        GameObject go = GameObject.FindGameObjectWithTag("MapGenerator");

        if (!mapGenerator && go)
        {
            mapGenerator = go.GetComponent<MapGenerator>();
        }
    }

    /// <summary>
    /// Method delegates value assigments to respective gameObjects.
    /// </summary>
    public void GetInstances()
    {
        GetPlayerRenderMobileInstance();
        GetMapGeneratorInstance();

        if (mapGenerator)
        {
            mapGenerator.SpawnPlayer();
        }
    }

    /// <summary>
    /// Method update collectibles when the player accumulates
    /// collectibles.
    /// </summary>
    public void UpdateCollectibles()
    {
        GetPlayerRenderMobileInstance();
        player.Collectibles += 1;
    }

    /// <summary>
    /// Method initalizes randomized level collectibles
    /// in the situation of restarts.
    /// </summary>
    public void ShuffleCollectibles()
    {
        for (int i = 0; i < collec.Length; i++)
        {
            Debug.Log(collec[i]);
            int randomIndex = Random.Range(i, collec.Length);

            tempGO = collec[randomIndex];
            collec[randomIndex] = collec[i];
            collec[i] = tempGO;
        }
    }
    #endregion

    #region Static Methods
    // Method loads specified scene.
    public static void Play(int sceneIndex)
    {
        Level = new Level(sceneIndex);
        SceneManager.LoadScene(sceneIndex);
        gameManager.GetInstances();
    }
    #endregion

    #region Menus
    /// <summary>
    /// Method resets the menu after touch input.
    /// </summary>
    public void Replay()
    {
        
        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);

            // Declares reaction to screen touch.
            switch (touch.phase)
            {
                case TouchPhase.Began:
                    SceneManager.LoadScene(0);
                    break ;
            }
        }
    }
    #endregion
}
