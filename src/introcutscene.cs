/*
 * Hides actualPlayer, and actualPlayer2 when assigned, on any frame where actualPlayer is active
 * while playerAnim's Started flag is false. StartCutscene shows player and sets Started to true,
 * after which Update stops hiding them.
 */
using UnityEngine;

public class introcutscene : MonoBehaviour
{
    public GameObject player;
    public GameObject actualPlayer;
    public GameObject actualPlayer2;

    public Animator playerAnim;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // once walk animation is set to false and it's in the scene
        if (actualPlayer.activeInHierarchy && !playerAnim.GetBool("Started"))
        {
            actualPlayer.SetActive(false);
            if (actualPlayer2 != null)
                actualPlayer2.SetActive(false);
        }
    }

    private void StartCutscene()
    {
        player.SetActive(true);
        playerAnim.SetBool("Started", true);
    }
}
