/*
 * Drives the launched character: each press of the interaction key advances Shoot's cycle from
 * idle, to an angle gauge, to a force gauge that redraws a predicted arc, to an impulse launch
 * that resets the gauges. ChooseAngle and ChooseForce are coroutines that keep writing chosenAngle
 * and chosenForce until firingState moves on, and Shoot reads those fields at launch. Menu steps
 * the cycle back one stage, or opens the menu when idle. FixedUpdate pulls the body toward nearby
 * planets, Update ties the grounded flag to the time stop, and TakeDamage spends lives until it
 * ends the game.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

//This script is used to run all the logic needed to move the player object in game, as well as controlling the Render outside-level elements related to the player
public class PlayerRender : MonoBehaviour
{
    /// <summary>
    /// TakeDamage removes a life or ends the level only while this is true and clears it when it
    /// removes one; no code in this class sets it back to true.
    /// </summary>
    public bool canTakeDamage = true;
    
    /*****************************************/
    /*******************VAR * *******************/
    /*****************************************/

    [Header("Angle settings")]
    [SerializeField, Tooltip("List of angles to circle through.")]
    private float[] angles;
    [SerializeField, Tooltip("Reference to the arrow meter object.")]
    private Image angleMeter;

    /// <summary>
    /// ChooseForce walks the forces list back and forth from index 0, so it needs at least two
    /// entries to stay in range; each value is both the launch impulse and the slider value, and
    /// values above 9 turn on the arrow mask.
    /// </summary>
    [Header("Force settings")]
    [SerializeField, Tooltip("List of forces with which the object would shoot to circle through.")]
    private float[] forces;
    /// <summary>
    /// A Unity Slider clamps its value to its own min and max, so a force outside that range still
    /// launches at full strength but shows clamped on the bar.
    /// </summary>
    [SerializeField, Tooltip("Reference to the force slider object.")]
    private Slider forceSlider;

    [Header("Ground")]
    [SerializeField, Tooltip("Reference to the ground checking transform.")]
    private Transform GroundCheck;
    /// <summary>
    /// Only colliders on these layers count as ground for the 0.75-unit circle that Update checks
    /// around GroundCheck each frame.
    /// </summary>
    [SerializeField, Tooltip("The layer name in which the ground is placed.")]
    public LayerMask groundLayer;

    [Header("Arrows")]
    [SerializeField, Tooltip("Reference to the angle arrow image.")]
    public Sprite angleArrow;
    [SerializeField, Tooltip("Reference to the force arrow image.")]
    public Sprite forceArrow;
    [SerializeField, Tooltip("Reference to the angle arrow prefab.")]
    public GameObject angleArrowPrefab;
    [SerializeField, Tooltip("Reference to the arrow mask image.")]
    public Image arrowMask;
    [SerializeField, Tooltip("Refrence to the trajectory dot prefab.")]
    public GameObject trajectoryDotPrefab;

    [Header("Sounds")]
    [SerializeField, Tooltip("Reference to the player audio manager.")]
    public AudioSource src;
    [SerializeField, Tooltip("Reference to the player sound.")]
    public AudioClip selectSound;
    [SerializeField, Tooltip("Reference to the jump sound.")]
    public AudioClip jumpSound;
    [SerializeField, Tooltip("Reference to the impact sound.")]
    public AudioClip impactSound;
    [SerializeField, Tooltip("Reference to the dying sound.")]
    public AudioClip deathSound;

    [Header("Other")]
    [SerializeField, Tooltip("Reference to the health bar UI.")]
    private HealthBarRender healthBar;
    [SerializeField, Tooltip("Reference to the dust particle system.")]
    private DustSpawner dustSpawner;
    /// <summary>
    /// Written every Update; Shoot only starts aiming while it is true, and the same value drives
    /// the game manager's time stop.
    /// </summary>
    public bool isGrounded;
    /// <summary>
    /// Planets farther than this from the player exert no pull in FixedUpdate.
    /// </summary>
    public float maxGravDist = 4f;
    /// <summary>
    /// Pull at zero distance; it falls off linearly to nothing at maxGravDist.
    /// </summary>
    public float maxGravity = 35f;
    

    /// <summary>
    /// Tracks the Sprite child's current flip, so ChooseAngle rotates it only when the aim crosses
    /// 90 degrees and never turns it the same way twice in a row.
    /// </summary>
    private bool isFacingRight = true;

    /// <summary>
    /// Current stage of the aim cycle; the gauge coroutines loop only while it equals their stage,
    /// and the one running is kept in gauge and stopped wherever its stage is left.
    /// </summary>
    private FiringState firingState;
    private Coroutine gauge;
    /// <summary>
    /// Degrees counterclockwise from the +x axis, as fed to Quaternion.AngleAxis about
    /// Vector3.forward: 0 aims right, 90 straight up.
    /// </summary>
    private float chosenAngle;
    private float chosenForce;
    private Animator animator;
    public Player Player { get; set; }
    private MapGenerator mapGenerator;
    /// <summary>
    /// Captured once in Start, so only objects tagged Planet at that moment attract the player.
    /// </summary>
    private GameObject[] planets;
    

    /*****************************************/
    /*******************FUNCTIONS *******************/
    /*****************************************/

    void Awake()
    {
        // Created per instance; TakeDamage and FixedUpdate read its Health.
        this.Player = new Player();
        // Needs a child named exactly Sprite with an Animator, or Awake throws; FlipHorizontally
        // looks up the same child.
        animator = transform.Find("Sprite").GetComponent<Animator>();
        // Needs an active object tagged MapGenerator; its generator counts moves on each launch
        // and runs the respawn after damage.
        this.mapGenerator = GameObject.FindGameObjectWithTag("MapGenerator").GetComponent<MapGenerator>();
    }

    void Start()
    {
        // Done in Start rather than Awake, so it runs after every object's Awake has run.
        planets = GameObject.FindGameObjectsWithTag("Planet");
    }

    /// <summary>
    /// Reads keys only while the game manager allows input and no menu is open; a null menu takes
    /// the same key handling as a closed one.
    /// </summary>
    void Update()
    {
        //Checks if the player's ground check object is overlapping a non-player ground layer. This variable is used simply to reduce the number of equations this script needs to calculate, as multiple pieces of logic require this variable.
        isGrounded = Physics2D.OverlapCircle(GroundCheck.position, 0.75f, this.groundLayer);
        //Check to see if the povai's ground check detector is overlapping the ground layer used for the povai, and sets the animator variable "Ground" to the result.
        animator.SetBool("Ground", isGrounded);
        //If the Povai is overlapping the ground, slow down time down to 0. Else, time is normal.
        GameManagerRender.Instance.TimeStop = isGrounded;
        //change volume based on settings
        if (this.src != null)
        {
            // Scales the settings volume by a quarter, so a setting of 1 gives 0.25; each one-shot
            // clip then multiplies that by its own 0.2.
            src.volume = GameManagerRender.Settings.SoundEffectsVolume * 0.25f;
        }
        //Only respond to keyboard input if the player can give input
        if (GameManagerRender.Instance.CanInput)
        {
            //Checking for player input
            if (MenuContainerRender.Menu != null)
            {
                // While the menu is open no key press advances or cancels the aim cycle.
                if (!MenuContainerRender.Menu.IsOpen)
                {
                    //Shoot the Povai by left clicking the mouse, invoking the interaction input key
                    if (Input.GetKeyDown(GameManagerRender.Settings.InteractionKey))
                    {
                        Shoot();
                    }

                    //If the player invokes the menu input key, call a function to open or close the menu.
                    if (Input.GetKeyDown(GameManagerRender.Settings.MenuKey))
                    {
                        Menu();
                    }
                }
            }
            else
            {
                //Shoot the Povai by left clicking the mouse, invoking the interaction input key
                if (Input.GetKeyDown(GameManagerRender.Settings.InteractionKey))
                {
                    Shoot();
                }

                //If the player invokes the menu input key, call a function to open or close the menu.
                if (Input.GetKeyDown(GameManagerRender.Settings.MenuKey))
                {
                    Menu();
                }
            }

        }
        //Check if player is grounded, and if so start time stop.
        GameManagerRender.Instance.TimeStop = isGrounded;
    }

    /// <summary>
    /// Runs on the physics step, so the pull is applied once per step rather than once per rendered
    /// frame.
    /// </summary>
    void FixedUpdate()
    {
        foreach (GameObject planet in planets)
        {
            // Uses the 3D distance, so any z difference between planet and player also counts
            // toward the range.
            var dist = Vector3.Distance(planet.transform.position, this.transform.position);

            if (dist <= maxGravDist)
            {
                var dir = planet.transform.position - this.transform.position;
                // With maxGravDist 4 and maxGravity 35, a planet 2 units away pulls with 35 × (1 −
                // 2/4) = 17.5 toward its centre, one exactly 4 away pulls with zero, and pulls
                // from several planets in range add up.
                GetComponent<Rigidbody2D>().AddForce(dir.normalized * (1 - dist / maxGravDist) * maxGravity);
            }
            
        }
        Debug.Log("Lives: " + this.Player.Health);
    }

    /// <summary>
    /// Advances the aim cycle one stage per key press; a press in ChooseForce fires with whatever
    /// chosenAngle and chosenForce the coroutines last wrote.
    /// </summary>
    void Shoot()
    {
        //A switch statement is a statement with multiple booleans that can be checked. In this scenario, it is being used to check a user-input via the firingState enum. 
        switch (firingState)
        {
            default:
                break;
            //If the Povai is ready to shoot
            case FiringState.Initial:
                //And if it is on the ground
                if (isGrounded)
                {
                    //Update the statement to the next shooting phase
                    firingState = FiringState.ChooseAngle;
                    //Trigger the ChooseAngle coroutine. A coroutine allows for updates after a certain amount of time (each loop cycle takes the scroll time from the settings). 
                    //This means that the Povai doesn't scroll too fast.
                    gauge = StartCoroutine(ChooseAngle());
                    //Set the flag as active (initially the arrow prefab was deactivated so that its position wasn't rendered above the povai, so they could not interfere with each other)
                    angleArrowPrefab.SetActive(true);
                }

                // A press in Initial while airborne does nothing, so the player cannot start
                // aiming mid-flight.
                break;
            // Stopping the running ChooseAngle loop here leaves chosenAngle at the value the arrow
            // last showed.
            case FiringState.ChooseAngle:
                //Update the state to the next firing phase
                firingState = FiringState.ChooseForce;
                StopCoroutine(gauge);
                //Trigger the coroutine
                gauge = StartCoroutine(ChooseForce());
                break;
            // The impulse is applied before the resets, which only reset the gauges and not
            // chosenAngle or chosenForce; chosenAngle 45 with chosenForce 10 gives direction
            // (0.707, 0.707) and an impulse of about (7.07, 7.07).
            case FiringState.ChooseForce:
                //Adds a sound effect of a jump after the player makes a selection
                src.PlayOneShot(jumpSound, 0.2f);
                //Instantiates the jump particle effect
                dustSpawner.InstantiateDust(true);

                //Updates the amount of moves left before exhaustion based on the number of moves the player has used
                mapGenerator.UpdateAmountOfMoves();
                //Converts the angle from the degree value to a Vector3, for the applied force vector
                var vShot = Quaternion.AngleAxis(chosenAngle, Vector3.forward) * Vector3.right;
                //Applies the force to the Povai rigidbody. The impulse force type applies a larger rewarding force in comparison to a regular Force force type.
                //This is because the movement should be more extreme, and to the player feel more like their hops have power.
                GetComponent<Rigidbody2D>().AddForce(vShot * chosenForce, ForceMode2D.Impulse);
                //Destroy all trajectory points when the player has made there selection
                DestroyTraject();
                //Update the state to the beginning state for a later input
                firingState = FiringState.Initial;
                StopCoroutine(gauge);
                //Reverts the image back to the angle mask, for aesthetic reasons (as the arrow rotations are not symmetrical).
                angleMeter.GetComponentInChildren<Image>().sprite = angleArrow;
                //Revert all UI elements back to their initial state
                ResetAngle();
                ResetForceCharge();
                //Revert the flag back to false so it is not visible.
                angleArrowPrefab.SetActive(false);
                break;                  

        }

    }

    /// <summary>
    /// Works as a back key during aiming: ChooseForce steps back to ChooseAngle, ChooseAngle
    /// returns to Initial, and only Initial opens the menu.
    /// </summary>
    void Menu()
    {
        //A switch statement is a statement with multiple booleans that can be checked. In this scenario, it is being used to check a user-input via the firingState enum.
        switch (firingState)
        {
            default:
                break;
            //If the player is choosing to open or close the menu
            case FiringState.Initial:
                // This branch only opens the menu, where there is one; it never closes it.
                if (MenuContainerRender.Menu != null && !MenuContainerRender.Menu.IsOpen)
                {
                    MenuContainerRender.MenuContainer.ToggleMenu(true);
                }
                break;
            //If the player hasn't chosen an angle, invoking the menu key will stop the coroutine and return the state back to the initial input state.
            case FiringState.ChooseAngle:
                // Stops the running ChooseAngle loop itself, so that one started again within a
                // ScrollTime runs alone.
                StopCoroutine(gauge);
                ResetAngle();
                DestroyTraject();
                firingState = FiringState.Initial;
                //Revert the flag back to false so it is not visible.
                angleArrowPrefab.SetActive(false);
                break;
            //If the layer hasn't chosen a force, invoking the menu key will stop the coroutine that is making the scroll bar for force go back and forth,
            //and return the state to the angle state. This means that the player input no longer matters.
            case FiringState.ChooseForce:
                // Stops the running ChooseForce loop itself, and the fresh ChooseAngle restarts the
                // angle sweep from index 10.
                StopCoroutine(gauge);
                ResetForceCharge();
                DestroyTraject();
                firingState = FiringState.ChooseAngle;
                gauge = StartCoroutine(ChooseAngle());
                break;
        }

    }

    /// <summary>
    /// Predicts the arc by stepping velocity and then position 1000 times with the current frame's
    /// Time.deltaTime, so the dot spacing follows the frame rate; the launch vector is used
    /// directly as the starting velocity and only Physics2D.gravity is applied, not the planets'
    /// pull.
    /// </summary>
    private void DrawTraject(Vector2 startPosition, Vector2 startVelocity)
    {
        //Number of simulated steps along the trajectory
        int steps = 1000;
        Vector2 gravity = Physics2D.gravity;

        // With every tenth step drawn, at most 100 dots appear; steps below y = -4.75 are still
        // simulated but not drawn.
        for (int step = 0; step < steps; step++)
        {
            //Place a dot every tenth step, as long as it is above the lower limit
            if (startPosition.y >= -4.75f && step % 10 == 0)
            {
                // A new set of dots is instantiated on every ChooseForce tick after the previous
                // set is destroyed.
                GameObject dot = Instantiate(trajectoryDotPrefab, new Vector3(startPosition.x, startPosition.y, 1f), Quaternion.identity);
                dot.tag = "Trajectory";
                // The tag and the parent together let DestroyTraject find the dots among the
                // player's children, and parenting also moves them with the player.
                dot.transform.parent = gameObject.transform;
            }

            // Velocity is updated before position, so each step moves with the already accelerated
            // velocity; with gravity −9.81 and a 0.02 s frame, vertical speed drops by about 0.196
            // per step.
            startVelocity += gravity * Time.deltaTime;
            startPosition += startVelocity * Time.deltaTime;
        }
    }

    /// <summary>
    /// Removes only children tagged Trajectory, leaving other children such as the Sprite in place.
    /// </summary>
    private void DestroyTraject()
    {
        foreach(Transform child in transform)
        {
            if (child.CompareTag("Trajectory"))
            {
                // Destroy takes effect at the end of the frame, so removing children while
                // iterating the transform skips none, and the old dots still exist while the same
                // frame's DrawTraject runs.
                Destroy(child.gameObject);
            }

        }  

    }

    /// <summary>
    /// This function handles the Povai taking damage when it is the respawn system is activated, and resets it if it reaches an extreme.
    /// </summary>
    public void TakeDamage()
    {
        //Updates the sound emitted from the povai to a death sound when called on
        src.PlayOneShot(deathSound, 0.2f);
        //While the health of the Povai is above one and the player can take damage, reduce the health
        if (this.Player.Health > 1 && canTakeDamage == true)
        {
            //Toggle the canTakeDamage bool, so it doesn't lose more than one health per turn
            canTakeDamage = !canTakeDamage;
            //Reduces the health of the Povai
            this.Player.Health--;
            //Reduces the health by a display when it loses health, so the healthbar reflects the number of lives the player has
            healthBar.LoseHealth();
            //Used to respawn the Povai to a previous level
            StartCoroutine(mapGenerator.RespawnRoutine());
        }
        //If the Povai has no health remaining, then the povai is destroyed and the game ends; a hit while it respawns costs nothing
        else if (canTakeDamage == true)
        {
            //Destroys the Povai
            Destroy(gameObject);
            //Sets the game status to fail
            GameManagerRender.Level.GameStatus = GameStatus.LevelFailed;
            //Loads into the Game over screen
            SceneManager.LoadScene("End Screen");
        }
    }

    /// <summary>
    /// Reverts the angle arrow back to its original initial position
    /// </summary>
    private void ResetAngle()
    {
        // −90 is the rotation ChooseAngle gives for an angle of 0 (chosenAngle − 90), so the arrow
        // returns to pointing straight right.
        angleMeter.transform.rotation = Quaternion.AngleAxis(-90f, Vector3.forward);
    }

    /// <summary>
    /// Reverts the force bar back to its original empty state
    /// </summary>
    private void ResetForceCharge()
    {
        // The arrow mask is not reset here; it keeps whatever ChooseForce last set until the next
        // force pass.
        forceSlider.value = 0f;
    }

    /// <summary>
    /// Flips the sprite of the Povai based on the angle
    /// </summary>
    /// <param name="rotation"></param>
    private void FlipHorizontally(int rotation)
    {
        // A 180-degree turn about Y mirrors the sprite; ChooseAngle pairs +180 and −180 through
        // isFacingRight so the two turns cancel.
        transform.Find("Sprite").Rotate(0f, rotation, 0f);
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        //If a collision between the ground is detected, play a noise
        if (collision.gameObject.tag == "Ground")
        {
            //Updates the sound emitted from the povai (the layer's sound changed to a thud sound)
            src.PlayOneShot(impactSound,0.2f);
        }
        //Parents the Povai to the ground object when Moving Platfor object ground is encountered underneath it
        if (collision.gameObject.CompareTag("MovingPlatform"))
        {
            // Parenting makes the player ride along with the platform's transform while it stays
            // in contact.
            gameObject.transform.SetParent(collision.collider.transform);
        }
    }

    private void OnCollisionExit2D(Collision2D collision)
    {
        //Unparents the Povai to the ground object when Moving Platform object ground is no longer underneath it
        if (collision.gameObject.CompareTag("MovingPlatform"))
        {
            // Clears the parent whichever platform is left, placing the player back at the scene
            // root.
            gameObject.transform.SetParent(null);
        }   

    }

    /// <summary>
    /// Coroutine for the angle selection state, for the arrow used to set the angle of the shot
    /// </summary>
    /// <returns></returns>
    private IEnumerator ChooseAngle()
    {
        //The index starts from the middle of the angle list
        int index = 10;
        //Data is stored on the previous angle 
        int previousIndex = index - 1;

        //While the player has not chosen an angle
        while (firingState == FiringState.ChooseAngle)
        {
            //Update the angle being used for the calculations in the Shoot() function based on the element found in the list
            chosenAngle = angles[index];
            //Ensures that the angle shown is the angle mask as opposed to the arrow when aiming
            angleMeter.GetComponent<Image>().sprite = angleArrow;
            //Updates the angle arrow sprite to the new angle
            angleMeter.transform.rotation = Quaternion.AngleAxis(chosenAngle - 90f, Vector3.forward);
            //If the index has to increase as the angle is increasing  
            if (previousIndex < index)
            {
                //Updates the the index to the new previous one
                previousIndex = index;
                // Index starts at 10 with previousIndex 9, so the first move is upward and angles
                // needs at least 11 entries; with 13 angles the sequence runs 10, 11, 12, 11, 10
                // and so on down to 0, then back up, each value held for one ScrollTime.
                if (index >= angles.Length - 1)
                {
                    //Reverses the direction if it is at the very end of the list
                    index--;
                }
                else
                {
                    //Scrolls through the list of angles
                    index++;
                }
            }
            //If the index has to decrease as the angle is decreasing  
            else if (previousIndex > index)
            {
                //Updates the the index to the new previous one
                previousIndex = index;

                // At 0 the index turns upward, and because previousIndex becomes 0 the next pass
                // takes the increasing branch.
                if (index <= 0)
                {
                    //Reverses the direction at zero, so it doensn't go out of the list and cause errors
                    index++;
                }
                else
                {

                    //Scrolls through the list of angles backwards
                    index--;
                }

            }

            //Checks if the angle is going to the right (<90), or left so it can be flippped.
            if (chosenAngle > 90f && isFacingRight == true)
            {
                // An angle of exactly 90 degrees matches neither branch, so the sprite keeps its
                // current facing.
                FlipHorizontally(180);
                isFacingRight = false;
            }
            else if (chosenAngle < 90f && isFacingRight == false)
            {
                FlipHorizontally(-180);
                isFacingRight = true;
            }
            //After each scrolling of the arrow, wait a certain amount of normal time.
            yield return new WaitForSecondsRealtime(GameManagerRender.Settings.ScrollTime);

        }

    }

    /// <summary>
    /// Coroutine for the force selection state, for the arrow used to set the force of the shot
    /// </summary>
    /// <returns></returns>
    private IEnumerator ChooseForce()
    {
        //Starts the choice of forces from the beginning of the list
        int index = 0;
        //Stores the previous index
        int previousIndex = index - 1;
        //While the player has not chosen a force
        while (firingState == FiringState.ChooseForce)
        {
            //Updates the force variable used in Shoot() to the new force in the list
            chosenForce = forces[index];
            //Ensures the arrow displayed is the force arrow
            angleMeter.GetComponent<Image>().sprite = forceArrow;
            //Updates the force slider (by default, there is no slider bit by default to enhance the angle choosing experiance)
            forceSlider.value = chosenForce;
            //If the slider is at a certain number, the mask is shown, as removing it at the start would make the arrow invisible
            // as it is behind it.
            if (forceSlider.value > 9f)
            {
                // The check reads the slider's value, so if the slider clamps it the mask follows
                // the clamped number rather than chosenForce.
                arrowMask.enabled = true;
            }
            else
            {
                //Otherwise it is turned off
                arrowMask.enabled = false;
            }

            // Clears the previous tick's dots before drawing the arc for the new force, so only
            // one arc shows.
            DestroyTraject();
            // Starts the arc one unit below the player and uses the same angle-times-force vector
            // that Shoot applies as an impulse.
            DrawTraject(new Vector2(this.gameObject.transform.position.x, (this.gameObject.transform.position.y - 1)), Quaternion.AngleAxis(chosenAngle, Vector3.forward) * Vector3.right * chosenForce);

            //If the newer index is increasing more than the previous one
            if (previousIndex < index)
            {
                //Update the index
                previousIndex = index;
                // The bounce works as in ChooseAngle but starts at 0 with previousIndex −1; with
                // three forces the sequence is 0, 1, 2, 1, 0, 1 and so on.
                if (index >= forces.Length - 1)
                {
                    //Reverses the direction at the end of the list, so it doesn't create out of bounds errors
                    index--;
                }
                else
                {
                    //Scrolls through the force list normally
                    index++;
                }
            }
            //If the newer index is increasing less than the previous one
            else if (previousIndex > index)
            {
                //Update the index
                previousIndex = index;
                if (index <= 0)
                {
                    //Reverses the direction at the beginning of the list
                    index++;
                }
                else
                {
                    //Goes through the list in reverse for the lower angles
                    index--;
                }
            }
            //After each cycle of scrolling through, wait a certain amount of game time (this can be set inside of the game manager parameter)
            yield return new WaitForSecondsRealtime(GameManagerRender.Settings.ScrollTime);

        }
    }
}
