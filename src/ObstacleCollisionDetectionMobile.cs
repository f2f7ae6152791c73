using UnityEngine;

/// <summary>
/// Class defines the behaviors for the platform collision detection.
/// </summary>
public class ObstacleCollisionDetectionMobile : MonoBehaviour
{
    #region Public Attriutes
    [SerializeField]
    [Tooltip("Reference to the bounce physics material.")]
    private PhysicsMaterial2D bounceMaterial;

    #endregion

    #region Public Attributes
    [SerializeField]
    [Tooltip("The force with which the bounce platform moves the player.")]
    private float bounceForce = 0.01f;

    #endregion

    #region Monobehavior Functions
    /// <summary>
    /// Function detects whenever the player is await from any platforms.
    /// </summary>
    /// <param name="collision">Reference to the detected objects.</param>
    private void OnCollisionEnter2D(Collision2D collision)
    {
        Debug.Log(collision.gameObject.tag);
        // If the collision has been detected with the object tagged
        //  as the player and this object is tagged as a spike, apply damage
        //  to the player. Else if the collision has been detected with the player
        //  and platform tagged as bounce, push the player away.
        if (collision.gameObject.CompareTag("Player") && gameObject.CompareTag("Spikes"))
        {
            collision.gameObject.GetComponent<PlayerRenderMobile>().TakeDamage();
        }
        if (collision.gameObject.CompareTag("Player") && gameObject.CompareTag("Bounce"))
        {
            if (collision.gameObject.GetComponent<Rigidbody2D>().velocity.x >= 0)
            {
                collision.gameObject.GetComponent<Rigidbody2D>().AddForce(Vector2.right * 5, ForceMode2D.Impulse);
            }
            else if (collision.gameObject.GetComponent<Rigidbody2D>().velocity.x < 0)
            {
                collision.gameObject.GetComponent<Rigidbody2D>().AddForce(Vector2.left * 5, ForceMode2D.Impulse);
            }
        }
    }

    /// <summary>
    /// Function works in conjunction with the BounceEnter function in order
    /// to appropriatly bounce the player and remove it when no longer
    /// in contact.
    /// </summary>
    /// <param name="collision">Reference to the collided object</param>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // If the collision has been detected with the player and platform tagged
        //  as bouncem push the player away.
        if (collision.gameObject.CompareTag("Player") && gameObject.CompareTag("Bounce"))
        {
            AddBounce(collision.gameObject);
            if (collision.gameObject.GetComponent<Rigidbody2D>().velocity.x >= 0)
            {
                collision.gameObject.GetComponent<Rigidbody2D>().AddForce(Vector2.right * 5, ForceMode2D.Impulse);
            }
            else if (collision.gameObject.GetComponent<Rigidbody2D>().velocity.x < 0)
            {
                collision.gameObject.GetComponent<Rigidbody2D>().AddForce(Vector2.left * 5, ForceMode2D.Impulse);
            }
        }
    }

    /// <summary>
    /// Function works in conjunction with the BounceEnter function in order
    /// to appropriatly bounce the player and remove it when no longer in contact.
    /// </summary>
    /// <param name="collision">Reference to the collided object</param>
    private void OnTriggerExit2D(Collider2D collision)
    {
        // If the collision has been detected with the player and platform tagged
        //  as bouncem push the player away.
        if (collision.gameObject.CompareTag("Player") && gameObject.CompareTag("Bounce"))
        {
            RemoveBounce(collision.gameObject);
        }
    }

    #endregion

    #region Private Helper Functions
    /// <summary>
    /// Function tells the BounceEnter function to add the bouncy material
    /// for bounce physics.
    /// </summary>
    /// <param name="player">Is a reference to the player game object.</param>
    private void AddBounce (GameObject player)
	{
        player.GetComponent<BoxCollider2D>().sharedMaterial = bounceMaterial;
	}

    /// <summary>
    /// Function tells the BounceExit function to remove the bouncy material
    /// for bounce physics.
    /// </summary>
    /// <param name="player">Is a reference to the player game object.</param>
    private void RemoveBounce(GameObject player)
    {
        player.GetComponent<BoxCollider2D>().sharedMaterial = null;
    }

    #endregion
}
