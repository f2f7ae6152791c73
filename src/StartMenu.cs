using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This long-headedly named script shows the amount of moves needed to finish the game level and
/// prepares to start the cutscene.
/// </summary>
public class StartMenu : MonoBehaviour {
    // Flags.
    private bool hasPressedInteractKey;
    private bool hasCalculatedAmountOfMovesNeeded;
    
    // Object references.
    private MapGenerator mapGenerator;
    
    // UI references.
    [Tooltip("Reference to the background image.")]
    [SerializeField]
    private Image backgroundImage;
    [Tooltip("Reference to the amount of moves needed text.")]
    [SerializeField]
    private Text amountOfMovesNeededText;
    [Tooltip("Reference to the play button.")]
    [SerializeField]
    private Button playButton;
    
    // Miscellaneous references.
    [Tooltip("Reference to the sound script.")]
    [SerializeField]
    private MusicManager zounds;
    [Tooltip("Reference to the animator for cutscene.")]
    [SerializeField]
    private Animator startAnim;

    private void Awake() {
        // Disable user input, so the player can not move.
        GameManagerRender.Instance.CanInput = false;
    }

    #region Methods
    
    /// <summary>
    /// Called before the first frame update.
    /// </summary>
    void Start() {
        // Just getting the references from the hierarchy.
        mapGenerator = GameObject.FindGameObjectWithTag("MapGenerator").GetComponent<MapGenerator>();
        zounds = GameObject.FindGameObjectWithTag("Zounds").GetComponent<MusicManager>();
    }

    /// <summary>
    /// Called once per frame while the game is running, so no key press is missed.
    /// </summary>
    void Update() {
        // Calculate the amount of moves needed.
        if (mapGenerator.RoomsForCalculatingMoves.Count > 0 && !hasCalculatedAmountOfMovesNeeded) {
            var amountOfMovesNeeded = 0;
            mapGenerator.RoomsForCalculatingMoves.ForEach(r => amountOfMovesNeeded += r.averageAmountOfMoves);
            amountOfMovesNeededText.text = $"{amountOfMovesNeeded}";
        }

        // Pressing your interaction key triggers the on click event of the play button only once.
        if (!hasPressedInteractKey && Input.GetKeyDown(GameManagerRender.Settings.InteractionKey)) {
            playButton.onClick.Invoke();
            hasPressedInteractKey = true;
        }
    }
    
    /// <summary>
    /// Starts the level by hiding the background, start button and trigger the corresponding event on
    /// the animator (to start the cutscene).
    /// </summary>
    public void StartGame() {
        // Set up the level playing track.
        zounds.PlayMusic(true);

        // Hide the background so the game is visible.
        backgroundImage.enabled = false;
        
        // Deactivate the start button.
        gameObject.SetActive(false);

        // Start cutscene.
        startAnim.SetBool("Begin", true);
        mapGenerator.canShowMap = true;
        
        // Input can be changed now.
        // This must be here, for it would be too late for the Awake method. The Awake method gets
        // triggered after the cutscene has been loaded.
        GameManagerRender.Instance.CanInput = true;
    }
    #endregion
}
