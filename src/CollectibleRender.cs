using System.Collections;
using UnityEngine;

/// <summary>
/// CollectibleRender class which handles the collectibles, instantiating and collection behaviours.
/// </summary>
public class CollectibleRender : MonoBehaviour
{
    [SerializeField, Tooltip("Reference to the pick up sound.")]
    private AudioClip pickup;

    [SerializeField, Tooltip("Is the player collecting an item?")]
    public bool collecting = false;
    private GameManagerRender gameManager;
    private PlayerRender playerRender;
    private Player player;
    private ParticleSystem particleSystem;
    private AudioSource audioSource;

    private bool called = false;

    /// <summary>
    /// Start is called when the scene loads.
    /// </summary>
    private void Awake()
	{
        // get the audio source of the game manager
        audioSource = GameObject.Find("AudioManager").GetComponent<AudioSource>();
    }

    /// <summary>
    /// Start is called before the first frame update.
    /// </summary>
    private void Start()
    {
        // gets a reference to the game manager
        gameManager = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameManagerRender>();

        playerRender = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerRender>();
        player = playerRender.Player;

        // get the component and play the particles
        particleSystem = gameObject.GetComponent<ParticleSystem>();
        particleSystem.Play();

        audioSource.clip = pickup;
    }

    /// <summary>
    /// Update is called once per frame.
    /// </summary>
    private void Update()
    {
        if (audioSource != null)
        {
            audioSource.volume = GameManagerRender.Settings.SoundEffectsVolume * 0.25f;
        }

        called = false;
    }

    /// <summary>
    /// OnTriggerEnter2D is called when another object with a collider enters beside a collider
    /// attached to the object this class belongs to.
    /// </summary>
    /// <param name="collider">The collider of the colliding object.</param>
    private void OnTriggerEnter2D(Collider2D collider)
    {
        // if the method has been called, or the item is being collected, then stop
        if (called || collecting)
        {
            return;
        }

        // if the colliding object is the player
        if (collider.tag == "Player")
        {
            Debug.Log("AJSDBJASBDKASBNDLKASBNLDKASLDKSANLDKASNLDNASLDKASNDLKASNDLKASD");
            Collect();
            gameManager.UpdateCollectibles();

            if (player.Collectibles >= GlobalConstants.MaxAmountOfCollectibles)
            {
                BoxCollider2D nextRoomCollider = GameObject.FindGameObjectWithTag("NextRoom").GetComponent<BoxCollider2D>();
                SpriteRenderer closedGap = GameObject.FindGameObjectWithTag("ClosedGapTilemap").GetComponent<SpriteRenderer>();
                SpriteRenderer blockedSign = GameObject.FindGameObjectWithTag("BlockedSign").GetComponent<SpriteRenderer>();

                closedGap.enabled = false;
                blockedSign.enabled = false;
                nextRoomCollider.enabled = true;
            }

            audioSource.PlayOneShot(pickup, 0.2f);
        }

        called = true;
    }

    /// <summary>
    /// Performs the pick animation by setting the animator's bool
    /// value for "start" to the opposite value.
    /// </summary>
    private void Collect()
    {
        collecting = true;

        // gets the animation
        Animator animator = gameObject.GetComponent<Animator>();

        // checks if there is an animator attached to the collectible object
        if (animator != null)
        {
            bool start = animator.GetBool("start");
            animator.SetBool("start", !start);
        }
    }

    /// <summary>
    /// Be called at the end of the animation.
    /// NOTE: called from the animator.
    /// </summary>
    public void FinishTransition()
    {
        StartCoroutine("PartDest");

        collecting = false;

        switch (gameObject.tag)
        {
            case "Soil":
                GameObject.Find("Main UI Canvas/UI Collectibles/Out2/Fill2").gameObject.SetActive(true);
                break;
            case "Water":
                GameObject.Find("Main UI Canvas/UI Collectibles/Out3/Fill3").gameObject.SetActive(true);
                break;
            case "Wind":
                GameObject.Find("Main UI Canvas/UI Collectibles/Out4/Fill4").gameObject.SetActive(true);
                break;
        }

        // destroys this instance of the collectible
        Destroy(gameObject);
    }

    /// <summary>
    /// Hides the collectible's sprite, waits a second and then destroys it.
    /// </summary>
    /// <returns>Nothing.</returns>
    private IEnumerator PartDest()
    {
        gameObject.GetComponent<SpriteRenderer>().enabled = false;

        yield return new WaitForSeconds(1f);

        collecting = false;
        Destroy(gameObject);
    }
}
