using UnityEngine;

/// <summary>
/// DustSpawner class which spawns the dust particle effects when landing.
/// </summary>
public class DustSpawner : MonoBehaviour
{
    [SerializeField, Tooltip("Reference to the particle system.")]
    private GameObject dust;

    [SerializeField, Tooltip("Reference to the ground check object.")]
    private Transform groundCheck;

    [SerializeField, Tooltip("Reference to the ground layer.")]
    private LayerMask groundLayer;

    private bool DidInstantiateDust { get; set; } // has the dust effect been spawned since landing

    /// <summary>
    /// Start is called before the first frame update.
    /// </summary>
    void Start()
    {
        DidInstantiateDust = false;
    }

    /// <summary>
    /// Update is called once per frame.
    /// </summary>
    void Update()
    {
        // determines if the player is on the ground
        bool isGrounded = Physics2D.OverlapCircle(groundCheck.position, 0.75f, groundLayer);

        // instantiate the dust particles if on the ground and the dust particles
        // have not been instantiated
        if (isGrounded && !DidInstantiateDust)
        {
            InstantiateDust();
            DidInstantiateDust = true;
        }
        else if (!isGrounded)
        {
            DidInstantiateDust = false;
        }
    }

    /// <summary>
    /// Instiantiate the dust particle effects below the player.
    /// </summary>
    /// <param name="didJump">Did the player jump (default = false).</param>
    public void InstantiateDust(bool didJump = false)
    {
        Instantiate(dust, transform.position, transform.rotation);
    }
}
