using UnityEngine;

/// <summary>
/// Player2Manager class which handles the actions of player 2. 
/// </summary>
public class Player2Manager : MonoBehaviour
{
    [SerializeField, Tooltip("The speed at which the player moves.")]
    private float speed = 10f;
    [SerializeField, Tooltip("The force at which the player jumps.")]
    private float jumpForce;

    private float jumpTime;
    private bool isGrounded;

    private Rigidbody2D rigidbody;

    /// <summary>
    /// Start is called before the first frame update.
    /// </summary>
    void Start()
    {
        rigidbody = GetComponent<Rigidbody2D>();
    }

    /// <summary>
    /// Update is called once per frame.
    /// </summary>
    void Update()
    {
        if (Input.GetButtonDown("Jump") && isGrounded)
        {
            rigidbody.AddForce(transform.up * jumpForce, ForceMode2D.Impulse);
        }

        float translation = Input.GetAxis("Horizontal") * speed * Time.deltaTime;

        transform.Translate(translation, 0, 0);
    }

    /// <summary>
    /// OnCollisionStay2D is called when a collider is still colliding
    /// with the ground.
    /// NOTE: called once per frame.
    /// </summary>
    /// <param name="collision">The collider player 2 is in contact with.</param>
    private void OnCollisionStay2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Ground"))
        {
            isGrounded = true;
        }
    }

    /// <summary>
    /// OnCollisionExit2D is called when player 2 exits the current collider
    /// it is in contact with.
    /// </summary>
    /// <param name="collision">The collider that the player was previously in contact with.</param>
    private void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Ground"))
        {
            isGrounded = false;
        }
    }
}
