/*
 * Moves a platform up and down between two offsets from its start position, using the same rules
 * as the horizontal platform. It waits until SwitchCount equals Switches, then keeps moving.
 * OnValidate passes the vertical limits to the border-drawing component and zeroes the horizontal
 * ones.
 */
using UnityEngine;

public class MovingPlatformVertical : MonoBehaviour
{
    [SerializeField]
    //The top limit to which the enemy can move.
    [Tooltip("The top limit to which the enemy can move.")]
    public float topLimit = 2.5f;

    [SerializeField]
    //The bottom limit to which the enemy can move.
    [Tooltip("The bottom limit to which the enemy can move.")]
    public float bottomLimit = 1;

    [SerializeField]
    //Set # of switches.
    [Tooltip("Set # of switches.")]
    public int Switches;

    [SerializeField]
    //Don't fuck with this value.
    [Tooltip("Don't fuck with this value.")]
    public int SwitchCount;

    [SerializeField]
    //The speed at which the sprite moves.
    [Tooltip("The speed at which the sprite moves.")]
    public float speed = 2;

    private int direction = 1;
    private Vector3 initialPosition;
    private GameManagerRender gameManager;
    /// <summary>
    /// A one-way latch with canMove. Once the counts have matched, movement never switches off
    /// again.
    /// </summary>
    private bool isOff = true;
    private bool canMove;

    private void OnValidate()
    {
        DrawMovementPositionBorders drawMovementPositionBorders = GetComponent<DrawMovementPositionBorders>();
        
        if (drawMovementPositionBorders)
        {
            drawMovementPositionBorders.TopBorder = this.topLimit;
            drawMovementPositionBorders.BottomBorder = this.bottomLimit;
            drawMovementPositionBorders.RightBorder = 0;
            drawMovementPositionBorders.LeftBorder = 0;
        } 
    }

    private void Awake()
    {
        this.initialPosition = this.transform.position;
        this.gameManager = GameObject.FindGameObjectWithTag(GlobalConstants.TagGameController).GetComponent<GameManagerRender>();
        
        DrawMovementPositionBorders drawMovementPositionBorders = GetComponent<DrawMovementPositionBorders>();

        if (drawMovementPositionBorders)
        {
            drawMovementPositionBorders.SetInitialPosition(this.initialPosition);
        }
    }

    private void Update()
    {
        // With both counts at their default of 0, the platform moves from the first frame.
        if (SwitchCount == Switches && isOff)
        {
            canMove = true;
            isOff = false;
        }

        // Sets the direction outright, so a platform that overshoots a limit turns back once and
        // does not jitter. With the defaults and a start at y = 0, it first rises to y = 1 and
        // then cycles between y = 1 and y = 2.5.
        if (this.transform.position.y > (this.initialPosition.y + this.topLimit))
        {
            this.direction = -1;
        }
        else if (this.transform.position.y < (this.initialPosition.y + this.bottomLimit))
        {
            this.direction = 1;
        }

        // Speed is in units per second. The direction is still updated while time is stopped, so
        // it is correct when movement resumes.
        Vector2 moveAmount = Vector2.up * this.direction * this.speed * Time.deltaTime;
        if (!GameManagerRender.Instance.TimeStop && canMove)
        {
            this.transform.Translate(moveAmount);
        } else
        {
            this.transform.Translate(Vector2.zero);
        }
    }
}
