/*
 * Builds a level by choosing one variant for each room, then shows one room at a time with a fade
 * between them. Start fills SelectedRoomVariants in room order. Update keeps running SwitchRoom,
 * which acts only when CurrentRoomIndex points at a variant other than the one shown, so changing
 * CurrentRoomIndex is enough to switch rooms. SwitchRoom and RespawnRoutine both block input, hide
 * the player behind a fade, place the players at the room's spawn points and then fade back in.
 * RoomsForCalculatingMoves and the static move counter feed EscapePoint's star rating.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MapGenerator : MonoBehaviour
{
    [SerializeField]
    //List of all rooms that need to be generated.
    [Tooltip("List of all rooms that need to be generated.")]
    private List<Room> rooms;

    [SerializeField]
    //Reference to the player render script.
    [Tooltip("Reference to the player render script.")]
    private PlayerRender playerRender;

    [SerializeField]
    //Reference to the fade panel.
    [Tooltip("Reference to the fade panel.")]
    private GameObject fadePanel;

    [SerializeField]
    //Reference to the animator of the fade panel.
    [Tooltip("Reference to the animator of the fade panel.")]
    private Animator fadePanelAnimator;

    [SerializeField]
    //Reference to the second player controller script.
    [Tooltip("Reference to the second player controller script.")]
    public Player2Controller player2Render;

    [SerializeField]
    //Reference to the closed gap tilemap.
    [Tooltip("Reference to the closed gap tilemap.")]
    private GameObject closedGapTilemap;

    [SerializeField]
    //Reference to the blocked end sign.
    [Tooltip("Reference to the blocked end sign.")]
    public GameObject blockedEndSign;

    /// <summary>
    /// One chosen variant for each entry in rooms, in the same order. CurrentRoomIndex indexes into
    /// this list.
    /// </summary>
    public List<RoomVariant> SelectedRoomVariants { get; set; }
    /// <summary>
    /// The selected variants without the first and last room, so only the rooms in between count
    /// toward the expected number of moves.
    /// </summary>
    public List<RoomVariant> RoomsForCalculatingMoves { get; set; }

    public int CurrentRoomIndex { get; set; }

    /// <summary>
    /// The variant chosen for the previous room. ChooseRoomVariant uses it to check that
    /// neighbouring rooms fit together.
    /// </summary>
    private RoomVariant previousChosenRoomVariant;
    private bool hasSpawned;
    private RoomVariant currentRoom;
    // Set while a SwitchRoom started by Update runs, so that a fade is not started again every frame.
    private bool isSwitching;

    /// <summary>
    /// Static, so the count belongs to no single generator and survives the scene load into the end
    /// screen, where EscapePoint reads it.
    /// </summary>
    public static int amountOfMoves = 0;

    public bool canShowMap = false;

    private void Awake()
    {
        // Created in Awake so that the list exists before any Start method runs, including this
        // one.
        this.SelectedRoomVariants = new List<RoomVariant>();
    }

    private void Start()
    {
        this.rooms.ForEach(r =>
        {
            RoomVariant chosenVariant = this.ChooseRoomVariant(r);
            this.SelectedRoomVariants.Add(chosenVariant);
        });
        // Needs at least two rooms. With only one room, the second RemoveAt gets index -1 and
        // throws. For example, five rooms leave three rooms here, from index 1 to index 3.
        this.RoomsForCalculatingMoves = new List<RoomVariant>(this.SelectedRoomVariants);
        this.RoomsForCalculatingMoves.RemoveAt(0);
        this.RoomsForCalculatingMoves.RemoveAt(this.RoomsForCalculatingMoves.Count - 1);
    }

    private void Update()
    {
        // The coroutine runs at once up to its first wait. When nothing has changed it finishes in
        // the same call and clears isSwitching, so a new check starts every frame. While a fade is
        // running, the flag stops further fades from starting.
        if (!this.isSwitching)
        {
            this.isSwitching = true;
            StartCoroutine(this.SwitchRoom(this.CurrentRoomIndex));
        }
    }

    /// <summary>
    /// Picks a random variant that fits after the previous room's variant. A candidate is accepted
    /// if no variant has been chosen yet, if the previous variant fits all variants, or if the
    /// previous variant's list of misfits does not contain it. A rejected candidate is removed and
    /// the draw is repeated. At least one variant must fit: if every candidate is removed,
    /// Random.Range(0, 0) returns 0 and indexing the empty list throws.
    /// </summary>
    private RoomVariant ChooseRoomVariant(Room room)
    {
        List<RoomVariant> variants = new List<RoomVariant>(room.variants);
        int randomIndex;
        RoomVariant chosenVariant;
        while (true)
        {
            randomIndex = Random.Range(0, variants.Count);
            chosenVariant = variants[randomIndex];
            if (!this.previousChosenRoomVariant ||
                (this.previousChosenRoomVariant && this.previousChosenRoomVariant.doesFitAllVariants) ||
                (this.previousChosenRoomVariant && !this.previousChosenRoomVariant.variantsThatDoNotFit.Contains(chosenVariant))
                )
            {
                break;
            }
            variants.Remove(chosenVariant);
        }
        // Stored so that the next room is checked against this choice.
        this.previousChosenRoomVariant = chosenVariant;

        return this.previousChosenRoomVariant;
    }

    public IEnumerator SwitchRoom(int index)
    {
        // Completes any collectible transition still in progress before the room can change, so
        // the collectible is not left half finished while its room is being hidden.
        CollectibleRender[] collectibles = FindObjectsOfType(typeof(CollectibleRender)) as CollectibleRender[];

        foreach(CollectibleRender collectible in collectibles)
        {
            if (collectible.collecting)
            {
                collectible.FinishTransition();
            }
        }

        if (this.SelectedRoomVariants.Count > 0)
        {
            // An index out of range is ignored and the current room stays. Update always passes
            // CurrentRoomIndex, so only other callers change the room through this argument.
            if (index != this.CurrentRoomIndex && index >= 0 && index < this.SelectedRoomVariants.Count)
            {
                this.CurrentRoomIndex = index;
            }

            RoomVariant currentRoomBasedOnIndex = this.SelectedRoomVariants[this.CurrentRoomIndex];

            if (this.currentRoom != currentRoomBasedOnIndex)
            {
                // Input stays blocked from here until the fade-in ends. Input is allowed again
                // only when canShowMap is true.
                GameManagerRender.Instance.CanInput = false;
                this.playerRender.gameObject.SetActive(false);
                if (this.player2Render != null)
                {
                    this.player2Render.gameObject.SetActive(false);
                }
                this.hasSpawned = false;
                // Every variant is hidden first, so that only the new room is active once the fade
                // ends.
                this.SelectedRoomVariants.ForEach(r => r.gameObject.SetActive(false));

                // Skips the fade-out only for the very first display of room 0, when no room has
                // been shown yet. The level then opens without waiting. A later return to room 0
                // fades as usual.
                if (currentRoomBasedOnIndex != this.SelectedRoomVariants[0] ||
                    (currentRoomBasedOnIndex == this.SelectedRoomVariants[0] && this.currentRoom != null))
                {
                    this.fadePanel.SetActive(true);
                    yield return new WaitForSeconds(GlobalConstants.AnimationRoomSwitchingDuration);
                }

                this.currentRoom = currentRoomBasedOnIndex;
                this.currentRoom.gameObject.SetActive(true);
                SpawnPlayer();

                // The second-to-last room leads to the final room. Until the player holds the
                // maximum number of collectibles, the gap stays closed, the sign is shown and the
                // next-room trigger is disabled.
                if(this.CurrentRoomIndex == this.SelectedRoomVariants.Count-2)
                {
                    BoxCollider2D nextRoomCollider = GameObject.FindGameObjectWithTag(GlobalConstants.TagNextRoom).GetComponent<BoxCollider2D>();
                    if(playerRender.Player.Collectibles < GlobalConstants.MaxAmountOfCollectibles)
                    {
                        closedGapTilemap.GetComponent<SpriteRenderer>().enabled = true;
                        blockedEndSign.GetComponent<SpriteRenderer>().enabled = true;
                        nextRoomCollider.enabled = false;
                    }
                    else
                    {
                        closedGapTilemap.GetComponent<SpriteRenderer>().enabled = false;
                        blockedEndSign.GetComponent<SpriteRenderer>().enabled = false;
                        nextRoomCollider.enabled = true;
                    } 
                }

                this.fadePanelAnimator.Play("FadeIn");
                yield return new WaitForSeconds(GlobalConstants.AnimationRoomSwitchingDuration);
                this.fadePanel.SetActive(false);

                // With a second player present, canShowMap becomes true here, so input always
                // returns after the fade.
                if (this.player2Render != null)
                {
                    this.canShowMap = true;
                }

                if (this.canShowMap)
                {
                    GameManagerRender.Instance.CanInput = true;
                }
            }
        }
        // Reached on every path through the coroutine, so Update can start the next check.
        this.isSwitching = false;
    }

    public void SpawnPlayer()
    {
        // Guarded by hasSpawned, so repeated calls place the players only once for each room
        // switch. SwitchRoom clears the flag before it calls this method.
        if (!this.hasSpawned && this.currentRoom)
        {
            GameObject spawnPoint = this.currentRoom.spawnPoint.gameObject;
            this.playerRender.transform.position = spawnPoint.transform.position;
            this.playerRender.transform.rotation = spawnPoint.transform.rotation;
            this.playerRender.gameObject.SetActive(true);
            if (this.player2Render != null)
            {
                // The second player uses the room's separate spawn point.
                GameObject spawnPointMP = this.currentRoom.spawnPointMP.gameObject;
                this.player2Render.transform.position = spawnPointMP.transform.position;
                this.player2Render.transform.rotation = spawnPointMP.transform.rotation;
                this.player2Render.gameObject.SetActive(true);
            }

            this.hasSpawned = true;
        }
    }

    public IEnumerator RespawnRoutine()
    {
        GameManagerRender.Instance.CanInput = false;
        // Zero gravity and velocity hold the player still while the screen fades out.
        this.playerRender.GetComponent<Rigidbody2D>().gravityScale = 0;
        this.playerRender.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        if (this.player2Render != null)
        {
            this.player2Render.gameObject.SetActive(false);
            this.player2Render.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        }

        this.fadePanel.SetActive(true);
        yield return new WaitForSeconds(GlobalConstants.AnimationRoomSwitchingDuration);

        GameObject spawnPoint = this.currentRoom.spawnPoint.gameObject;
        this.playerRender.transform.position = spawnPoint.transform.position;
        this.playerRender.transform.rotation = spawnPoint.transform.rotation;
        // Sets gravity back to 1, not to any value held before the respawn.
        this.playerRender.GetComponent<Rigidbody2D>().gravityScale = 1;
        // Flips the damage flag rather than setting it, so the result depends on its value when
        // the respawn starts.
        this.playerRender.canTakeDamage = !this.playerRender.canTakeDamage;
        if (this.player2Render != null)
        {
            GameObject spawnPointMP = this.currentRoom.spawnPointMP.gameObject;
            this.player2Render.transform.position = spawnPointMP.transform.position;
            this.player2Render.transform.rotation = spawnPointMP.transform.rotation;
            this.player2Render.gameObject.SetActive(true);
        }
        this.fadePanelAnimator.Play("FadeIn");
        yield return new WaitForSeconds(GlobalConstants.AnimationRoomSwitchingDuration);
        this.fadePanel.SetActive(false);
        GameManagerRender.Instance.CanInput = true;
    }

    /// <summary>
    /// Runs the respawn as a coroutine on this component, so the fade timing continues across
    /// frames.
    /// </summary>
    public void RespawnPlayer()
    {
        StartCoroutine(this.RespawnRoutine());
    }

    public void UpdateAmountOfMoves()
    {
        // Moves made in the last room are not counted.
        if (this.CurrentRoomIndex < this.SelectedRoomVariants.Count-1)
        {
            amountOfMoves++;
        }
    }
}
