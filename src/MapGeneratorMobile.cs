using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MapGeneratorMobile : MonoBehaviour
{
    // List of rooms
    [SerializeField]
    [Tooltip("List of all rooms that need to be generated.")]
    private List<Room> rooms;
    
    // Reference to the player data
    [SerializeField]
    [Tooltip("Reference to the player render script.")]
    private PlayerRenderMobile playerRender;

    [SerializeField]
    [Tooltip("Reference to the fade panel.")]
    private GameObject fadePanel;
    [SerializeField]
    [Tooltip("Reference to the animator of the fade panel.")]
    private Animator fadePanelAnimator;
    
    // Chosen room variants
    public List<RoomVariant> selectedRoomVariants;

    private RoomVariant previousChosenRoomVariant;

    public RoomVariant currentRoom;
    public int currentRoomIndex;
    private bool hasSpawned;
    // Set while a SwitchRoom started by Update runs, so that a fade is not started again every frame.
    private bool isSwitching;
    
    public Player2Controller player2Render;
    
    private void Awake()
    {
        selectedRoomVariants = new List<RoomVariant>();
    }
    
    // Start is called before the first frame update
    void Start()
    {
        rooms.ForEach(r =>
        {
            var roomVariant = ChooseRoomVariant(r);
            selectedRoomVariants.Add(roomVariant);
        });
    }

    // Update is called once per frame
    void Update()
    {
        if (!isSwitching)
        {
            isSwitching = true;
            StartCoroutine(SwitchRoom(currentRoomIndex));
        }
    }

    /// <summary>
    /// Choose a room variant.
    /// </summary>
    /// <param name="room">Room that a room variant is selected from.</param>
    /// <returns>Room variant that has been chosen (not by fate).</returns>
    private RoomVariant ChooseRoomVariant(Room room)
    {
        // Make a copy of the list storing the variants.
        var variants = new List<RoomVariant>(room.variants);

        // Choose a variant.
        var index = 0;

        RoomVariant roomVariant;

        while (true)
        {
            // Receive a random number.
            index = Random.Range(0, variants.Count);

            roomVariant = variants[index];
            
            if (!previousChosenRoomVariant || previousChosenRoomVariant.doesFitAllVariants || !previousChosenRoomVariant.variantsThatDoNotFit.Contains(roomVariant))
            {
                break;
            }
            
            variants.Remove(roomVariant);
        }

        previousChosenRoomVariant = roomVariant;
        
        return previousChosenRoomVariant;
    }

    /// <summary>
    /// Switch room variant by searching in the list of selected variants.
    /// </summary>
    /// <param name="index">Index to search for in the list.</param>
    /// <returns>Nothing when certain conditions are met and the room can be switched.</returns>
    public IEnumerator SwitchRoom(int index)
    {
        if (selectedRoomVariants.Count > 0)
        {
            // Test whether the index is within the bounds of the selectedRoomVariants list.
            if (index != currentRoomIndex && index >= 0 && index < selectedRoomVariants.Count) {
                currentRoomIndex = index;
            }

            // Get the room variant at the index position.
            var currentRoomBasedOnIndex = selectedRoomVariants[currentRoomIndex];

            if (currentRoom != currentRoomBasedOnIndex)
            {   
                // Disable user input, so the player can not move when portal is being used
                GameManagerRenderMobile.Instance.CanInput = false;

                // Hide the player.
                playerRender.gameObject.SetActive(false);
                
                if (player2Render != null)
                {
                    player2Render.gameObject.SetActive(false);
                }
                
                hasSpawned = false;
                
                // Hide all currently active rooms.
                selectedRoomVariants.ForEach(r => r.gameObject.SetActive(false));

                // If the new room index is not the starting room.
                if (currentRoomBasedOnIndex != selectedRoomVariants[0])
                {
                    fadePanel.SetActive(true);
                    yield return new WaitForSeconds(GlobalConstants.AnimationRoomSwitchingDuration);
                }
                
                // Assign the current room.
                currentRoom = currentRoomBasedOnIndex;
                
                // Show the only currently active room.
                currentRoom.gameObject.SetActive(true);

                // Spawn the player on the chosen spawn position.
                SpawnPlayer();
                
                // Start fade in animation
                fadePanelAnimator.Play("FadeIn");
                yield return new WaitForSeconds(GlobalConstants.AnimationRoomSwitchingDuration);
                fadePanel.SetActive(false);
                
                // Enable so the player can move
                GameManagerRenderMobile.Instance.CanInput = true;
            }
        }
        isSwitching = false;
    }

    /// <summary>
    /// Spawns the player to the currently active room's position.
    /// </summary>
    public void SpawnPlayer()
    {
        // Test whether the player is disabled.
        if (!hasSpawned && currentRoom)
        {
            // Get the spawn point.
            var spawnPoint = currentRoom.spawnPoint.gameObject;
            
            // Set the player object's position and rotation.
            playerRender.transform.position = spawnPoint.transform.position;
            playerRender.transform.rotation = spawnPoint.transform.rotation;
            
            // Set the player active.
            playerRender.gameObject.SetActive(true);

            if (player2Render != null)
            {
                player2Render.transform.position = spawnPoint.transform.position;
                player2Render.transform.rotation = spawnPoint.transform.rotation;
                player2Render.gameObject.SetActive(true);
                
            }

            hasSpawned = true;
        }
    }
    
    /// <summary>
    /// Delays the respawn process and hides the player until the next room variant with a transition gets displayed.
    /// </summary>
    public IEnumerator RespawnRoutine() {
        GameManagerRenderMobile.Instance.CanInput = false;
        playerRender.GetComponent<Rigidbody2D>().gravityScale = 0f;
        playerRender.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        
        if (player2Render != null)
        {
                player2Render.gameObject.SetActive(false);
        }
        
        fadePanel.SetActive(true);
        yield return new WaitForSeconds(GlobalConstants.AnimationRoomSwitchingDuration);
        
        var spawnPoint = currentRoom.spawnPoint.gameObject;
        
        playerRender.transform.position = spawnPoint.transform.position;
        playerRender.transform.rotation = spawnPoint.transform.rotation;
        playerRender.GetComponent<Rigidbody2D>().gravityScale = 1f;
        
        if (player2Render != null)
        {
            player2Render.transform.position = spawnPoint.transform.position;
            player2Render.transform.rotation = spawnPoint.transform.rotation;
            
            player2Render.gameObject.SetActive(true);
        }
        
        fadePanelAnimator.Play("FadeIn");
        yield return new WaitForSeconds(GlobalConstants.AnimationRoomSwitchingDuration);
        fadePanel.SetActive(false);

        GameManagerRenderMobile.Instance.CanInput = true;
    }

    /// <summary>
    /// Respawns the player at the starting position of the currently active room.
    /// </summary>
    public void RespawnPlayer() {
        // Respawn the player.
        StartCoroutine(nameof(RespawnRoutine));
    }
}
