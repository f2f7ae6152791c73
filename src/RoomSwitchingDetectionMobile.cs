using UnityEngine;

/// <summary>
/// Class defines how the teleporter detected the player has collided
/// with it and teleports the player to the next area.
/// </summary>
public class RoomSwitchingDetectionMobile : MonoBehaviour
{
    #region Private Attributes
    private MapGeneratorMobile mapGenerator;

    #endregion

    #region Monobehavior Method
    /// <summary>
    /// Method calls on the start of the console and applies values to previously outlined variables.
    /// </summary>
    void Start()
    {
        mapGenerator = GameObject.FindGameObjectWithTag("MapGenerator").GetComponent<MapGeneratorMobile>();
    }

    /// <summary>
    /// Method calls whenever the collider comes into contact with an object
    /// while detecting collisions called on it.
    /// </summary>
    /// <param name="collision">Reference to the collided object.</param>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // If the collided object has the tag "Player" and the component
        // has the tag "PreviousRoom", then switch to the previous
        // room available in the array of instantiated rooms.
        // Else if the collided object has the tag "Player" and the component
        // has the tag "NextRoom", then switch to the next room
        // available in the array of instantiated rooms.
        if (collision.CompareTag("Player"))
        {
            if (gameObject.CompareTag("PreviousRoom"))
            {
                StartCoroutine(mapGenerator.SwitchRoom(mapGenerator.currentRoomIndex - 1));
            }
            else if (gameObject.CompareTag("NextRoom"))
            {
                StartCoroutine(mapGenerator.SwitchRoom(mapGenerator.currentRoomIndex + 1));
            }
        }
    }
    #endregion
}
