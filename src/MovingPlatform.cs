/*
 * Moves a platform back and forth along the x axis between two offsets from its start position.
 * The platform stays still until SwitchCount equals Switches. OnValidate mirrors the limits into a
 * border-drawing component so they appear in the editor, and movement pauses while the game
 * manager reports stopped time.
 */
using UnityEngine;

public class MovingPlatform : MonoBehaviour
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
    //Set # of switches.
    [Tooltip("Set # of switches.")]
    public int Switches;

    /// <summary>
    /// Other code is expected to raise SwitchCount. Once it matches Switches, the platform starts
    /// moving.
    /// </summary>
    [SerializeField]
    //Don't fuck with this value.
    [Tooltip("Don't fuck with this value.")]
    public int SwitchCount;

    [SerializeField]
    //The speed at which the sprite moves.
    [Tooltip("The speed at which the sprite moves.")]
    private float speed = 2;

    private int direction = 1;
    private Vector3 initialPosition;
    private GameManagerRender gameManager;
    /// <summary>
    /// Together with canMove, this works as a one-way latch. After the counts match once, the
    /// platform keeps moving even if SwitchCount changes later.
    /// </summary>
    private bool isOff = true;
    private bool canMove;

    private void OnValidate()
    {
        DrawMovementPositionBorders drawMovementPositionBorders = GetComponent<DrawMovementPositionBorders>();
        
        if (drawMovementPositionBorders)
        {
            drawMovementPositionBorders.RightBorder = this.rightLimit;
            drawMovementPositionBorders.LeftBorder = this.leftLimit;
            drawMovementPositionBorders.TopBorder = 0;
            drawMovementPositionBorders.BottomBorder = 0;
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
        // With both counts left at 0, they match on the first frame and the platform moves
        // straight away.
        if (SwitchCount == Switches && isOff)
        {
            canMove = true;
            isOff = false;
        }

        // The direction is set rather than flipped, so staying past a limit for several frames
        // cannot make it turn back and forth. With the defaults and a start at x = 0, the position
        // is below 1 at first, so the platform heads right and then travels between x = 1 and x =
        // 2.5.
        if (this.transform.position.x > (this.initialPosition.x + this.rightLimit))
        {
            this.direction = -1;
        }
        else if (this.transform.position.x < (this.initialPosition.x + this.leftLimit))
        {
            this.direction = 1;
        }

        // Scaled by Time.deltaTime, so the speed is in units per second.
        Vector2 moveAmount = Vector2.right * this.direction * this.speed * Time.deltaTime;
        // The direction is still updated while the platform is paused, so it carries on the right
        // way when movement resumes.
        if (!GameManagerRender.Instance.TimeStop && canMove)
        {
            this.transform.Translate(moveAmount);
        } else
        {
            this.transform.Translate(Vector2.zero);
        }
    }
}
