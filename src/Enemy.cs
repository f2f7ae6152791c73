/*
 * Moves an enemy sprite back and forth along the x axis between two offsets measured from where it
 * starts, and damages the player when it touches them. Update moves the enemy each frame,
 * FixedUpdate turns it around at the limits, and OnValidate mirrors the limits into a
 * border-drawing component on the same object. Movement pauses while the game manager reports
 * stopped time.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{
    [SerializeField]
    //The right limit to which the enemy can move.
    [Tooltip("The right limit to which the enemy can move.")]
    private float rightLimit = 2.5f;

    [SerializeField]
    //The left limit to which the enemy can move.
    [Tooltip("The left limit to which the enemy can move.")]
    private float leftLimit = 1;

    [SerializeField]
    //The speed at which the sprite moves.
    [Tooltip("The speed at which the sprite moves.")]
    private float speed = 2;

    /// <summary>
    /// Is either 1 (moving right) or -1 (moving left). FlipHorizontally is the only code that
    /// changes it.
    /// </summary>
    private int direction = 1;
    private Vector3 initialPosition;
    private SpriteRenderer sprite;
    private GameManagerRender gameManager;

    /// <summary>
    /// Runs in the editor when a value is changed, so the border helper shows the current limits.
    /// Vertical borders are zeroed because the enemy moves only sideways.
    /// </summary>
    private void OnValidate()
    {
        DrawMovementPositionBorders drawMovementPositionBorders = GetComponent<DrawMovementPositionBorders>();
        if (!drawMovementPositionBorders)
        {
            return;
        }

        drawMovementPositionBorders.RightBorder = this.rightLimit;
        drawMovementPositionBorders.LeftBorder = this.leftLimit;
        drawMovementPositionBorders.TopBorder = 0;
        drawMovementPositionBorders.BottomBorder = 0;
    }

    private void Awake()
    {
        // The limits are offsets from this position. With the default limits and a start at x = 0,
        // the enemy moves right from 0 and then patrols between x = 1 and x = 2.5.
        this.initialPosition = this.transform.position;
        this.gameManager = GameObject.FindGameObjectWithTag(GlobalConstants.TagGameController).GetComponent<GameManagerRender>();

        DrawMovementPositionBorders drawMovementPositionBorders = GetComponent<DrawMovementPositionBorders>();
        if (drawMovementPositionBorders)
        {
            drawMovementPositionBorders.SetInitialPosition(this.initialPosition);
        }

        // Expects the sprite on the first child. An enemy with no children throws here.
        this.sprite = this.transform.GetChild(0).GetComponent<SpriteRenderer>();
    }

    private void Update()
    {
        bool isTimeStopped = GameManagerRender.Instance.TimeStop;

        // Uses Time.deltaTime, so the speed is in units per second whatever the frame rate.
        Vector2 moveAmount = Vector2.right * this.direction * this.speed * Time.deltaTime;
        this.transform.Translate(isTimeStopped ? Vector2.zero : moveAmount);
    }

    private void FixedUpdate()
    {
        // Checking the direction as well as the position makes the enemy flip only once per limit.
        // Without it, the enemy would flip again each physics step while it is still past the
        // limit, because the check runs less often than the movement and the enemy can overshoot.
        if (this.transform.position.x > (this.initialPosition.x + this.rightLimit) && this.direction == 1)
        {
            this.FlipHorizontally();
        }
        else if (this.transform.position.x < (this.initialPosition.x + this.leftLimit) && this.direction == -1)
        {
            this.FlipHorizontally();
        }
    }

    private void FlipHorizontally()
    {
        // Mirrors the whole transform on x, child sprite included, so the enemy faces the way it
        // moves.
        this.direction *= -1;
        Vector3 scaleVector = this.transform.localScale;
        scaleVector.x *= -1;
        this.transform.localScale = scaleVector;
    }

    //Damages the player on collision.
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == GlobalConstants.TagPlayer)
        {
            collision.gameObject.GetComponent<PlayerRender>().TakeDamage();
        }
    }
}
