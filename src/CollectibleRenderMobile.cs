using UnityEngine;
using System.Collections;

/// <summary>
/// Class defines the behaviors of the spawnedcollectibles in the game.
/// </summary>
public class CollectibleRenderMobile : MonoBehaviour
{
    #region Private Attributes
    private GameManagerRenderMobile gameManager;
    private PlayerRenderMobile playerRender;
    private Player player;
    private bool starticle;
    private bool collecting;
    private ParticleSystem part;

    #endregion

    #region Public Attributes
    public AudioSource audioSrc;
    public AudioClip pickup;
    public AudioClip acquire;

    #endregion

    #region Monobehavior Methods
    /// <summary>
    /// Specifies proper AudioSource object.
    /// </summary>
    private void Awake()
    {
        audioSrc = GameObject.Find("AudioManager").GetComponent<AudioSource>();
    }

    /// <summary>
    /// Method initializes the starting variables for 
    /// corresponding gameObjects.
    /// </summary>
    private void Start()
    {
        gameManager = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameManagerRenderMobile>();
        playerRender = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerRenderMobile>();
        player = playerRender.player;
        part = gameObject.GetComponent<ParticleSystem>();
        audioSrc.clip = pickup;
        part.Play();
    }

    /// <summary>
    /// Method changes the volume of AudioSource object
    /// if object is not null.
    /// </summary>
    private void Update()
    {
        if (audioSrc != null)
        {
            audioSrc.volume = (GameManagerRenderMobile.Settings.SoundEffectsVolume * 0.25f);
        }
    }

    /// <summary>
    /// Method initialized collectible behavior upon contact
    /// with player.
    /// </summary>
    /// <param name="collider">Object being collided with.</param>
    private void OnTriggerEnter2D(Collider2D collider)
    {
        // Specifies which gameObject has been collided with, once per collection.
        if (collider.tag == "Player" && !collecting)
        {
            audioSrc.Play();
            gameManager.UpdateCollectibles();
            Collect();
            audioSrc.clip = acquire;
        }
    }

    #endregion

    #region Helper Methods
    /// <summary>
    /// Method destroys collectible models upon collision with player.
    /// </summary>
    private void Collect()
    {
        collecting = true;
        Animator anim = gameObject.GetComponent<Animator>();

        if (anim != null)
        {
            bool state = anim.GetBool("start");
            anim.SetBool("start", !state);
        }
    }

    /// <summary>
    /// Method finishes the collection process, finds UI respective
    /// to what colectible was gun. Destroyed gain object.
    /// </summary>
    private void FinishTransition()
    {
        StartCoroutine("PartDest");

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

        audioSrc.Play();
        Destroy(gameObject);
    }

    /// <summary>
    /// Method triggers a particle effect with gameObjects upon collection,
    /// then destroyes the object.
    /// </summary>
    /// <returns></returns>
    private IEnumerator PartDest()
    {
        gameObject.GetComponent<SpriteRenderer>().enabled = false;
        yield return new WaitForSeconds(1f);
        Destroy(gameObject);
    }

    #endregion
}
