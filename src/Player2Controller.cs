using UnityEngine;

/// <summary>
/// Player2Controller class which handles all functionality adn movement for player 2.
/// </summary>
public class Player2Controller : MonoBehaviour
{
    [SerializeField, Tooltip("The speed at which the player moves.")]
    public float speed = 10f;
    [SerializeField, Tooltip("The layer name of the obstacles in the game.")]
    private LayerMask obstacleLayer;
    [Header("Ground"), SerializeField, Tooltip("Reference to the ground checking transform.")]
    private Transform GroundCheck;
    [SerializeField, Tooltip("The layer name in which the ground is placed.")]
    public LayerMask groundLayer;

    private bool isGrabbing = false;
    private bool isMoving = false;
    private Animator animator;
    private Transform parent;
    private Transform grabbed;
    [SerializeField] PlayerRender player1;
    private int direction = 1; // facing right


    /// <summary>
    /// Start is called before the first frame update.
    /// </summary>
    void Start()
    {
        // gets the animator
        animator = GetComponent<Animator>();
    }

    /// <summary>
    /// Update is called once per frame.
    /// </summary>
    void Update()
    {
        // update the animator
        animator.SetBool("holding", isGrabbing);
        animator.SetBool("moving", isMoving);

        if (!isGrabbing)
        {
            transform.Translate(Vector2.right * Input.GetAxisRaw("Horizontal") * Time.deltaTime * speed);
        } 
        else
        {
            transform.Translate(Vector2.right * Input.GetAxisRaw("Horizontal") * Time.deltaTime * speed / 1.5f);
        }

        isMoving = System.Math.Abs(Input.GetAxisRaw("Horizontal")) > 0;

        // Check if both players are on the ground before
        // Allowing either player to use an ability
        if (Input.GetAxisRaw("Horizontal") == 0)
        {
            GameManagerRender.Instance.TimeStop = player1.isGrounded;
        }
        else
        {
            GameManagerRender.Instance.TimeStop = false;
        }

        // if the user is moving right and facing left
        if (Input.GetAxisRaw("Horizontal") > 0 && direction == -1)
        {
            FlipSprite();
        }
        // if the user is moving left and facing right
        else if (Input.GetAxisRaw("Horizontal") < 0 && direction == 1)
        {
            FlipSprite();
        }

        RaycastHit2D hit = Physics2D.Raycast(transform.position, Vector2.right * transform.localScale.x, 1f, obstacleLayer);

        if (hit && !isGrabbing)
        {
            parent = hit.transform.parent;
        }

        if (Input.GetButtonDown("Grab") && hit)
        {
            isGrabbing = true;
            Debug.Log("Grab");
            grabbed = hit.transform;
            grabbed.parent = gameObject.transform;
        }
        else if (Input.GetButtonUp("Grab") && isGrabbing)
        {
            grabbed.parent = parent;
            isGrabbing = false;
        }
    }

    /// <summary>
    /// Flip localscale x of the gameObject Player the sprite
    /// </summary>
    private void FlipSprite()
    {
        if (isGrabbing)
        {
            return;
        }

        direction *= -1;
        var scaleX = transform.localScale.x;
        scaleX *= -1;

        transform.localScale = new Vector3(scaleX, transform.localScale.y, transform.localScale.z);
    }


    /// <summary>
    /// OnCollisionEnter2D is called when this object's collider(s) enter
    /// a collider attached to another object.
    /// </summary>
    /// <param name="collision">The other object's collider.</param>
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("MovingPlatform"))
        {
            transform.SetParent(collision.collider.transform);
        }
    }

    /// <summary>
    /// OnCollisionExit2D is called when this object's collider(s) exit
    /// the collider attached to another object.
    /// </summary>
    /// <param name="collision">The other object's collider.</param>
    private void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("MovingPlatform"))
        {
            transform.SetParent(null);
        }
    }
}
