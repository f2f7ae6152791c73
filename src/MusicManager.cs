/*
 * Keeps one music player across scene loads and sets its volume from the player's settings. Awake
 * either keeps this object through scene changes or destroys it when musMan already names another
 * manager, then caches the AudioSource. Update sets the volume every frame. SwitchTrack only
 * assigns the menu or game clip, and PlayMusic(true) starts playback only when nothing is playing.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour
{
    #region INSTANCE VARIABLES
    /// <summary>
    /// Shared by all instances, so the check in Awake sees the manager kept from an earlier scene:
    /// null makes this one claim itself, and a different, living manager makes it destroy itself.
    /// </summary>
    public static MusicManager musMan;
    public AudioSource audioSource;
    public AudioClip menuMusic;
    public AudioClip mainMusic;
    #endregion

    #region PRIVATE METHODS
    private void Awake()
    {
        if (musMan == null)
        {
            DontDestroyOnLoad(this.gameObject);
            musMan = this;
        }
        else if (musMan != this)
        {
            Destroy(this.gameObject);
        }
        // Get the audio source component on this instance.
        audioSource = GetComponent<AudioSource>();
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // If an audio source is referenced then use the game
        // manager's settings music volume to set the volume.
        if (audioSource != null)
        {
            // MusicVolume is clamped to 0–4, so this maps it onto 0–1: 4 gives 1.0, 2 gives 0.5
            // and 0 mutes.
            audioSource.volume = (GameManagerRender.Settings.MusicVolume * .25f);
        }
    }
    #endregion

    #region PUBLIC METHODS
    // Method that plays or stops the music track depending on play.
    public void PlayMusic(bool play)
    {
        // If the play boolean is true.
        if (play)
        {
            // And the audio source is not playing then play it.
            if (!audioSource.isPlaying)
            {
                // Play the clip on the audio source.
                audioSource.Play();
            }
        }
        // Otherwise, if the music should not be playing.
        else
        {
            // Check if the audio source is playing.
            if (audioSource.isPlaying)
            {
                // If the audio scource is stop playing the music.
                audioSource.Stop();
            }
        }
    }

    // Method that switches track for background music.
    public void SwitchTrack(int track)
    {
        // If track is 0 switch to the Main Menu playlist.
        if (track == 0)
        {
            // Set the audio source's clip to the menu music.
            audioSource.clip = menuMusic;
        }
        // Otherwise, if the track is 1 switch to the Game playlist.
        else if (track == 1)
        {
            // Set the audio source's clip to the main music.
            audioSource.clip = mainMusic;
        }
        // Otherwise, if the track is not 0 or 1 nothing will happen.
    }
    #endregion
}
