/*
 * Damages the player when they enter this trigger, which lets a fall area take health.
 */
using UnityEngine;

public class FallingDamage : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.gameObject.tag == "Player")
        {
            collider.gameObject.GetComponent<PlayerRender>().TakeDamage();
        }
    }
}
