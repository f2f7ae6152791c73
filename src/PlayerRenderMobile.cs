using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


/// <summary>
/// Class that handles the overall rendering the player object.
/// </summary>
public class PlayerRenderMobile : MonoBehaviour
{
    #region Public Attributes
    [Header("For Mobile")]
    [SerializeField]
    [Tooltip("The maximum amount of force applicable to the player.")]
    private float maxForce = 10.0f;

    [SerializeField]
    [Tooltip("The minimum angle at which the player can be shot.")]
    private float minAngle = 15.00f;

    [SerializeField]
    [Tooltip("The maximum distance between the start and end point of shooting.")]
    private float maxAimDistance = 3.0f;

    #endregion

    #region Private Attributes
    private bool isFacingRight = true;

    [Header("Angle settings")]
    [SerializeField]
    [Tooltip("List of angles to circle through.")]
    private float[] angles;

    [SerializeField]
    [Tooltip("Reference to the arrow meter object.")]
    private Image angleMeter;

    [Header("Force settings")]
    [SerializeField]
    [Tooltip("List of forces with which the object would shoot to circle through.")]
    private float[] forces;

    [SerializeField]
    [Tooltip("Reference to the force slider object.")]
    private Slider forceSlider;

    [SerializeField]
    [Tooltip("Reference to the health bar UI.")]
    private HealthBarRenderMobile healthBar;

    [SerializeField]
    [Tooltip("Reference to the dust particle system.")]
    private DustSpawner dustSpawner;

    private bool isGrounded;
    private float chosenAngle;
    private float chosenForce;
    private FiringState firingState;
    #endregion

    #region Public Variables
    public Player player;
    public static bool timeStop;
    public Transform GroundCheck1;
    public LayerMask groundLayer;
    public Sprite angleArrow;
    public Sprite forceArrow;
    public Image arrowMask;
    public GameObject playerUI;
    public GameObject trajectoryDotPrefab;
    public AudioSource playerSounds;
    public AudioSource jumpSounds;
    public AudioSource impactSounds;
    public AudioClip select;

    #endregion

    #region Anim Varirables
    private Animator anim;
    private MapGeneratorMobile map;
    private float forceRate;

    #endregion

    #region For Mobile
    private bool IsScreenPressed { get; set; }
    private Vector2 PressedPosition { get; set; }
    private GameObject PressedIndicator { get; set; }
    private LineRenderer PressedLineRenderer { get; set; }
    private GameObject DragIndicator { get; set; }
    private Vector2 PreviousDragIndicatorPosition { get; set; }
    private float NotClampedAngleBetweenIndicators { get; set; }
    #endregion

    #region Monobehavior Methods
    /// <summary>
    /// Method called when instantiating the object.
    /// </summary>
    private void Awake()
    {
        player = new Player();
        playerSounds.clip = select;
        anim = transform.Find("Sprite").GetComponent<Animator>();
        map = GameObject.FindGameObjectWithTag("MapGenerator").GetComponent<MapGeneratorMobile>();
        PreviousDragIndicatorPosition = Vector2.zero;
        forceRate = maxForce / maxAimDistance;
    }

    /// <summary>
    /// Method called once per frame.
    /// </summary>
    private void Update()
    {
        // Checks the state for whether player is grounded and plays animation based on that integer
        isGrounded = Physics2D.OverlapCircle(GroundCheck1.position, 0.75f, groundLayer);
        anim.SetBool("Ground", isGrounded);

        // Play animations and allow for firing if on the ground.
        if (isGrounded)
        {
            MobileInput();

            if (Input.GetMouseButtonDown(0) && Input.touchCount == 0)
            {
                if (!IsScreenPressed)
                {
                    PressedPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                    PressedIndicator = Instantiate(trajectoryDotPrefab, PressedPosition, Quaternion.identity);
                    PressedIndicator.transform.localScale = new Vector3(0.05f, 0.05f, 0.05f);
                    PressedIndicator.AddComponent<LineRenderer>();
                    PressedLineRenderer = PressedIndicator.GetComponent<LineRenderer>();
                    PressedLineRenderer.startWidth = 0.4f;
                    PressedLineRenderer.endWidth = 0.4f;
                    DragIndicator = Instantiate(trajectoryDotPrefab, PressedPosition, Quaternion.identity);
                    DragIndicator.transform.localScale = new Vector3(0.05f, 0.05f, 0.05f);
                    playerSounds.Play();
                    playerUI.SetActive(true);
                    GameManagerRenderMobile.Instance.TimeStop = true;
                }

                IsScreenPressed = true;
            }

            if (Input.GetMouseButtonUp(0) && IsScreenPressed)
            {
                PressedPosition = new Vector2();
                IsScreenPressed = false;
                Destroy(PressedIndicator);
                Destroy(DragIndicator);
                Shoot();
            }

            if (IsScreenPressed)
            {
                PressedLineRenderer.SetPosition(0, PressedIndicator.transform.position);
                PressedLineRenderer.SetPosition(1, DragIndicator.transform.position);
                LimitPositionOfDragIndicator();
                chosenAngle = CalculateAngle(DragIndicator.transform.position);
                chosenForce = CalculateForce();
                DestroyTraject();
                // Calculates the position of the origin of the trajectory.
                Vector2 startPos = new Vector2(gameObject.transform.position.x, gameObject.transform.position.y - 1);
                // Creates a velocity for the trajectory from the angle and the force.
                Vector2 startVelocity = Quaternion.AngleAxis(chosenAngle, Vector3.forward) * Vector3.right * chosenForce;
                DrawTraject(startPos, startVelocity);
            }
        }
    }
    #endregion

    void MobileInput()
    {
        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);

            // Declares reaction based on the various touch phases.
            switch (touch.phase)
            {
                case TouchPhase.Began:
                    // Until a drag, the press holds no force, so a tap does not repeat the last shot.
                    chosenForce = 0;
                    PressedPosition = Camera.main.ScreenToWorldPoint(touch.position);
                    PressedIndicator = Instantiate(trajectoryDotPrefab, PressedPosition, Quaternion.identity);
                    PressedIndicator.transform.localScale = new Vector3(0.05f, 0.05f, 0.05f);
                    PressedIndicator.AddComponent<LineRenderer>();
                    PressedLineRenderer = PressedIndicator.GetComponent<LineRenderer>();
                    PressedLineRenderer.startWidth = 0.4f;
                    PressedLineRenderer.endWidth = 0.4f;
                    DragIndicator = Instantiate(trajectoryDotPrefab, PressedPosition, Quaternion.identity);
                    DragIndicator.transform.localScale = new Vector3(0.05f, 0.05f, 0.05f);
                    playerSounds.Play();
                    playerUI.SetActive(true);
                    GameManagerRenderMobile.Instance.TimeStop = true;
                    break;
                case TouchPhase.Moved when PressedIndicator != null:
                    PressedLineRenderer.SetPosition(0, PressedIndicator.transform.position);
                    PressedLineRenderer.SetPosition(1, DragIndicator.transform.position);
                    LimitPositionOfDragIndicator();
                    chosenAngle = CalculateAngle(DragIndicator.transform.position);
                    chosenForce = CalculateForce();
                    DestroyTraject();
                    // Calculates the position of the origin of the trajectory.
                    Vector2 startPos = new Vector2(gameObject.transform.position.x, gameObject.transform.position.y - 1);
                    // Creates a velocity for the trajectory from the angle and the force.
                    Vector2 startVelocity = Quaternion.AngleAxis(chosenAngle, Vector3.forward) * Vector3.right * chosenForce;
                    DrawTraject(startPos, startVelocity);
                    break;
                case TouchPhase.Ended when PressedIndicator != null:
                    PressedPosition = new Vector2();
                    Destroy(PressedIndicator);
                    Destroy(DragIndicator);
                    Shoot();
                    break;
            }
        }
    }

    /// <summary>
    /// Calculates the angle between the start drag position and 
    /// the end drag position.
    /// </summary>
    /// <param name="positionOfSecondObject"></param>
    /// <returns></returns>
    float CalculateAngle(Vector2 positionOfSecondObject)
    {
        Vector2 directionDifference = positionOfSecondObject - PressedPosition;
        float vectorAngle = Mathf.Atan2(directionDifference.y, directionDifference.x) * Mathf.Rad2Deg;
        vectorAngle = vectorAngle + 180;

        // Direction which the player is facing is alternated in the case of
        // shooting towards the right or left.
        if (vectorAngle > 90f && isFacingRight)
        {
            FlipHorizontally(180);
            isFacingRight = false;
        }
        else if (vectorAngle < 90f && !isFacingRight)
        {
            FlipHorizontally(-180);
            isFacingRight = true;
        }

        NotClampedAngleBetweenIndicators = vectorAngle;

        // Clamping angles (actual clamping code)
        if (vectorAngle > 90)
        {
            vectorAngle = Mathf.Clamp(vectorAngle, 90, 180 -  minAngle);
        }
        else
        {
            vectorAngle = Mathf.Clamp(vectorAngle, minAngle, 90);
        }

        return vectorAngle;
    }

    /// <summary>
    /// Gets called before CalculateAngle, locks the end drag position's
    /// movement inside certain bounds.
    /// </summary>
    void LimitPositionOfDragIndicator()
    {
        Vector2 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        if (Input.touchCount > 0)
        {
            mousePosition = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
        }

        // Max Distance Lock
        if (Vector2.Distance(mousePosition, PressedPosition) > maxAimDistance)
        {
            Vector2 normalizedDifference = (mousePosition - PressedPosition).normalized;
            DragIndicator.transform.position = PressedPosition + normalizedDifference * maxAimDistance;
        }
        else
        {
            DragIndicator.transform.position = mousePosition;
        }

        // Minimum Angle Lock
        if (NotClampedAngleBetweenIndicators > 180 - minAngle ||
            NotClampedAngleBetweenIndicators < minAngle)
        {
            float previousNotClampedAngle = NotClampedAngleBetweenIndicators;
            CalculateAngle(mousePosition);
            if (previousNotClampedAngle != NotClampedAngleBetweenIndicators &&
                NotClampedAngleBetweenIndicators < 180 - minAngle &&
                NotClampedAngleBetweenIndicators > minAngle)
            {
                Vector2 normalizedDifference = (mousePosition - PressedPosition).normalized;
                DragIndicator.transform.position = PressedPosition + normalizedDifference * maxAimDistance;
                PreviousDragIndicatorPosition = DragIndicator.transform.position;
            }

            if (PreviousDragIndicatorPosition != Vector2.zero)
            {
                DragIndicator.transform.position = PreviousDragIndicatorPosition;
                return;
            }
        }
        else
        {
            PreviousDragIndicatorPosition = DragIndicator.transform.position;
        }
    }

    /// <summary>
    /// Calculates the force given how far the player drags their cursor
    /// away from the player.
    /// </summary>
    float CalculateForce()
    {
        float distanceBetweenIndicators = 
            Vector2.Distance(DragIndicator.transform.position, PressedPosition);
        return Mathf.Clamp(forceRate * distanceBetweenIndicators, 0f, maxForce);
    }

    /// <summary>
    /// Shoots the object with a given force and at a given angle.
    /// </summary>
    void Shoot()
    {
        jumpSounds.Play();
        dustSpawner.InstantiateDust(true);
        Vector3 vectorToShootAt = Quaternion.AngleAxis(chosenAngle, Vector3.forward) * Vector3.right;
        // Applies the force at the given angle to the player gameObject.
        gameObject.GetComponent<Rigidbody2D>().AddForce(vectorToShootAt * chosenForce, ForceMode2D.Impulse);
        DestroyTraject();
        playerUI.SetActive(false);
        GameManagerRenderMobile.Instance.TimeStop = false;
    }

    /// <summary>
    /// Draws trajectory path of the player object when game time is stopped.
    /// </summary>
    /// <param name="startPos">Is the position of the player object</param>
    /// <param name="startVelocity">Is the calculated force at the given angle</param>
    void DrawTraject(Vector2 startPos, Vector2 startVelocity)
    {
        Debug.Log("Trajectory Fire");
        // This number is just 1,000 over-kill, its just to make sure we don't short the amount of dots we actually need.
        int numberOfDots = 1000;

        // This applies the height of the trajectory paths for the player to traverse.
        Vector2 gravity = Physics2D.gravity;
        for (int i = 0; i < numberOfDots; i++)
        {
            if(startPos.y >= -4.75)
            {
                if (i % 10 == 0) // Spawn only 1 dot every 10 dots in the method. this can be changed
                {
                        // this bit of code spawns the dot, puts it in its starting position, and sets it parent to the player object for organization.
                        GameObject newDot = Instantiate(trajectoryDotPrefab, new Vector3(startPos.x, startPos.y, 1), Quaternion.identity);
                        newDot.transform.parent = gameObject.transform;
                }
            }
            // this code sets the trajectorydots position smoothly by taking the old positions, adding force with gravity * time.
            startVelocity += gravity * Time.deltaTime;
            startPos += startVelocity * Time.deltaTime;
        }
    }

    /// <summary>
    /// Cycles through all child objects of the player object 
    /// and destroys the active trajectory dots. (child of the player object)
    /// </summary>
    void DestroyTraject()
    {
        foreach (Transform child in transform)
        {
            if (child.name == "linecurve(Clone)")
            {
                Destroy(child.gameObject);
            }
        }
    }

    /// <summary>
    /// Method checks whether player gas lost all health,
    /// and either respawns or does a gameover.
    /// </summary>
    public void TakeDamage()
    {
            if (player.Health > 1)
            {
                player.Health--;
                healthBar.LoseHealth();
                Debug.Log("Lives: " + player.Health);
                StartCoroutine(map.RespawnRoutine());
            }
            else
            {
                Destroy(gameObject);
                GameManagerRenderMobile.Level.GameStatus = GameStatus.LevelFailed;
                SceneManager.LoadScene(1);
                GameManagerRenderMobile.gameManager.ShuffleCollectibles();
                GameManagerRenderMobile.gameManager.collecIndex = 0;
            }        
    }

    /// <summary>
    /// Method resets the angle of the angle slider
    /// at the start of every try.
    /// </summary>
    void ResetAngle()
    {
        angleMeter.transform.rotation = Quaternion.AngleAxis(-90, Vector3.forward);
    }

    /// <summary>
    /// Method resets the charge of the force every shot.
    /// </summary>
    void ResetForceCharge()
    {
        forceSlider.value = 0;
    }

    /// <summary>
    /// Method resets mechanism of ChooseAngle,
    /// travels through input and recalculates necessary variables
    /// that contribute to functionality of the charge shot.
    /// </summary>
    /// <returns>Reset in value of angle.</returns>
    IEnumerator ChooseAngle()
    {
        int index = 10, previousIndex = index - 1;

        while (firingState == FiringState.ChooseAngle)
        {
            chosenAngle = angles[index];
            angleMeter.GetComponent<Image>().sprite = angleArrow;
            angleMeter.transform.rotation = Quaternion.AngleAxis(chosenAngle - 90, Vector3.forward);
            playerSounds.Play();

            if (previousIndex < index)
            {
                previousIndex = index;
                if (index >= angles.Length - 1)
                {
                    index--;
                }
                else
                {
                    index++;
                }
            }
            else if (previousIndex > index)
            {
                previousIndex = index;
                if (index <= 0)
                {
                    index++;
                }
                else
                {
                    index--;
                }
            }

            // flips the player based on charge direction
            // if left, check if the player IS facing right AND vice versa for right
            // Apply animation for facing direction
            if (chosenAngle > 90 && isFacingRight)
            {
                FlipHorizontally(180);
                isFacingRight = false;
            }
            else if (chosenAngle < 90 && !isFacingRight)
            {
                FlipHorizontally(-180);
                isFacingRight = true;
            }

            yield return new WaitForSecondsRealtime(GameManagerRenderMobile.Settings.ScrollTime);
        }
    }

    /// <summary>
    /// Method works in conjuction with ChooseAngle,
    /// recalculates force required to shoot object based on drag distance.
    /// </summary>
    /// <returns></returns>
    IEnumerator ChooseForce()
    {
        int index = 0, previousIndex = index - 1;

        while (firingState == FiringState.ChooseForce)
        {
            chosenForce = forces[index];
            playerSounds.Play();
            angleMeter.GetComponent<Image>().sprite = forceArrow;
            forceSlider.value = chosenForce;

            if (forceSlider.value > 9f)
            {
                arrowMask.enabled = true;
            }
            else
            {
                arrowMask.enabled = false;
            }

            DestroyTraject(); 
            DrawTraject(new Vector2(gameObject.transform.position.x, 
                gameObject.transform.position.y - 1), 
                Quaternion.AngleAxis(chosenAngle, Vector3.forward) * 
                Vector3.right * chosenForce);

            if (previousIndex < index)
            {
                previousIndex = index;
                if (index >= forces.Length - 1)
                {
                    index--;
                }
                else
                {
                    index++;
                }
            }
            else if (previousIndex > index)
            {
                previousIndex = index;
                if (index <= 0)
                {
                    index++;
                }
                else
                {
                    index--;
                }
            }

            yield return new WaitForSecondsRealtime(
                GameManagerRenderMobile.Settings.ScrollTime);
        }
    }

    /// <summary>
    /// Method alters the sprites facing direction.
    /// </summary>
    /// <param name="rotation">Defines rotation on y-axis.</param>
    private void FlipHorizontally(int rotation)
    {
        transform.Find("Sprite").Rotate(0, rotation, 0);
    }

    /// <summary>
    /// Method targets collision on detected gameObject collision.
    /// </summary>
    /// <param name="collision">Object being collided with.</param>
    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Detects objects of particular tags and performes soe behavioral action, such as
        // play particle effect and sound.
        if (collision.gameObject.tag == "Ground")
        {
            impactSounds.Play();
        }

        if (collision.gameObject.tag == "MovingPlatform")
        {
            transform.SetParent(collision.collider.transform);
        }
    }

    /// <summary>
    /// Method targets behavior on object collision exit.
    /// </summary>
    /// <param name="collision">Object being collided with.</param>
    private void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "MovingPlatform")
        {
            transform.SetParent(null);
        }
    }
}
