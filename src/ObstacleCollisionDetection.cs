/*
 * Handles the player touching an obstacle, with the behaviour chosen by this object's own tag.
 * Spikes damage the player on collision. Bounce pads play their animation and push the player
 * sideways. As a trigger, a bounce pad also gives the player's collider a bouncy material until
 * the player leaves it. Update keeps the optional audio source's volume in line with the sound
 * effects setting.
 */
using UnityEngine;

public class ObstacleCollisionDetection : MonoBehaviour
{
    [SerializeField]
    //Reference to the bounce physics material.
    [Tooltip("Reference to the bounce physics material.")]
    private PhysicsMaterial2D bounceMaterial;

    [SerializeField]
    //The force with which the bounce platform moves the player.
    [Tooltip("The force with which the bounce platform moves the player.")]
    private float bounceForce = 0.01f;
    public AudioSource src;
    private Animator animator;
    
    private void Start()
    {
        this.animator = this.GetComponent<Animator>();
    }
    void Update()
    {
        if (src != null)
        {
            // Scales the setting by a quarter, so a setting of 4 gives full volume 1.0. A missing
            // audio source is skipped.
            this.src.volume = GameManagerRender.Settings.SoundEffectsVolume * 0.25f;
        }

    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.gameObject.CompareTag(GlobalConstants.TagPlayer) && gameObject.CompareTag(GlobalConstants.TagSpikes))
        {
            // Finds the player by object name rather than by tag, so this needs an object named
            // exactly Player to be in the scene.
            GameObject player = GameObject.Find(GlobalConstants.TagPlayer);
            player.GetComponent<PlayerRender>().TakeDamage();
        }

        if(collision.gameObject.CompareTag(GlobalConstants.TagPlayer) && gameObject.CompareTag(GlobalConstants.TagBounce))
        {
            animator.SetTrigger("Bounce");

            // The push keeps the player's current horizontal direction. A player standing still
            // counts as moving right and is pushed right with an impulse of 5.
            if(collision.gameObject.GetComponent<Rigidbody2D>().velocity.x >= 0F)
            {
                collision.gameObject.GetComponent<Rigidbody2D>().AddForce(Vector2.right * 5f, ForceMode2D.Impulse);
            } else if (collision.gameObject.GetComponent<Rigidbody2D>().velocity.x < 0F)
            {
                collision.gameObject.GetComponent<Rigidbody2D>().AddForce(Vector2.left * 5f, ForceMode2D.Impulse);
            }
        }
    }
    
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.CompareTag(GlobalConstants.TagPlayer) && gameObject.CompareTag(GlobalConstants.TagBounce))
        {
            this.animator.SetTrigger("Bounce"); //play animation
            // Sets the shared material on the player's BoxCollider2D, so a player without that
            // component throws here.
            AddBounce(collision.gameObject); //add bounciness

            // Uses the same sideways push as a solid bounce pad, so entering the trigger also
            // carries the player along in the direction they were moving.
            if(collision.gameObject.GetComponent<Rigidbody2D>().velocity.x >= 0F)
            {
                collision.gameObject.GetComponent<Rigidbody2D>().AddForce(Vector2.right * 5f, ForceMode2D.Impulse);
            } else if (collision.gameObject.GetComponent<Rigidbody2D>().velocity.x < 0F)
            {
                collision.gameObject.GetComponent<Rigidbody2D>().AddForce(Vector2.left * 5f, ForceMode2D.Impulse);
            }
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag(GlobalConstants.TagPlayer) && gameObject.CompareTag(GlobalConstants.TagBounce))
        {
            RemoveBounce(collision.gameObject); //bounce not active anymore
        }
    }

    //adds bounciness to the selected game object
    private void AddBounce (GameObject player)
    {
        player.GetComponent<BoxCollider2D>().sharedMaterial = this.bounceMaterial;
    }

    //removes bounciness from the selected game object
    private void RemoveBounce (GameObject player)
    {
        // Setting the material to null removes whatever material the collider had, not only the
        // bounce material.
        player.GetComponent<BoxCollider2D>().sharedMaterial = null;
    }

    private void PlaySound()
    {
        // Needs src to be assigned. Unlike Update, this call does not check for a missing audio
        // source.
        this.src.Play();
    }
}
