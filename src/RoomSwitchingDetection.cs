using UnityEngine;

/// <summary>
/// This script handles room switching.
/// </summary>
public class RoomSwitchingDetection : MonoBehaviour
{
    /// <value>Reference to the map generator script</value>
    [SerializeField, Tooltip("Reference to the map generator script")]
    private MapGenerator mapGenerator;

    public AudioClip trans;
    public AudioSource src;

    /// <summary>
    /// This function is called before the first frame update.
    /// </summary>
    private void Start()
    {
        mapGenerator = GameObject.FindGameObjectWithTag("MapGenerator").GetComponent<MapGenerator>();
    }

    /// <summary>
    /// This function is called once per frame.
    /// </summary>
    private void Update()
    {
        if(src !=null)
        src.volume = GameManagerRender.Settings.SoundEffectsVolume * 0.25f;

    }

    /// <summary>
    /// This function is called when a 2D collider enters this game object's 2D collider.
    /// </summary>
    /// <param name="collision">2D collider reference of the collider that entered.</param>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            if (src != null)
            src.PlayOneShot(trans, 0.2f);
            if (gameObject.CompareTag("PreviousRoom"))
            {
                StartCoroutine(mapGenerator.SwitchRoom(mapGenerator.CurrentRoomIndex - 1));
            }
            else if (gameObject.CompareTag("NextRoom"))
            {
                StartCoroutine(mapGenerator.SwitchRoom(mapGenerator.CurrentRoomIndex + 1));
            }
        }
    }
}
