/*
 * When an object tagged Player enters this trigger, this turns off that object's CapsuleCollider2D
 * so it stops colliding; this script never turns it back on.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DELET : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Player")
        {
            coll.gameObject.GetComponent<CapsuleCollider2D>().enabled = false;
        }
    }
}
