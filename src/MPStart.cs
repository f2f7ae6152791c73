/*
 * Starts the music and the opening curtain animation. Start replaces the serialized zounds
 * reference with the MusicManager on the object tagged Zounds, so such an object must exist. It
 * then asks that manager to play, which does nothing if it is already playing. Update sets the
 * Animator's Begin flag every frame.
 */
using UnityEngine;

public class MPStart : MonoBehaviour 
{
    #region INSTANCE VARIABLES
    // Sound manager, referencing the zounds gameObject with tag Zounds,
    // in order to play music foe the game.
    [Tooltip("Reference to the sound script.")]
    [SerializeField]
    private MusicManager zounds;
    // Animator reference to the cutscene curtain effect.
    [Tooltip("Reference to the animator for cutscene.")]
    [SerializeField]
    private Animator startAnim;
    #endregion

    #region PRIVATE METHODS
    // Start is called before the first frame update
    private void Start()
    {
        // Find the zounds in the scene.
        zounds = GameObject.FindGameObjectWithTag("Zounds").GetComponent<MusicManager>();
        // Start play music (zounds).
        zounds.PlayMusic(true);
    }

    // Update is called once per frame
    private void Update()
    {
        // Animator calls a boolean to begin the curtain effect
        // for the cutscene for the game.
        startAnim.SetBool("Begin", true);
    }
    #endregion
}
