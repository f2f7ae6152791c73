/*
 * Passes presses of a pressure button to up to three linked targets. When an object tagged Player
 * or ROCKS starts touching, it fires the Pressed trigger and adds one to SwitchCount on each
 * assigned target. When such an object stops touching, it subtracts one. Each target's count
 * therefore tracks how many such contacts are currently held across all buttons that share it.
 */
using UnityEngine;

public class ButtonScript : MonoBehaviour
{
    public CageRender Target;
    public MovingPlatformVertical TargetPlatformVertical;
    public MovingPlatform TargetMovingPlatform;
    private Animator anim;

    void Awake()
    {
        anim = GetComponent<Animator>();
    }

    private void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "Player" || coll.gameObject.tag == "ROCKS")
        {
            Debug.Log("pressed");
            anim.SetTrigger("Pressed");

            if (Target != null)
                Target.SwitchCount++;
            if (TargetPlatformVertical != null)
                TargetPlatformVertical.SwitchCount++;
            if (TargetMovingPlatform != null)
                TargetMovingPlatform.SwitchCount++;
        }
    }
    private void OnCollisionExit2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "Player" || coll.gameObject.tag == "ROCKS")
        {
            if (Target != null)
                Target.SwitchCount--;
            if (TargetPlatformVertical != null)
                TargetPlatformVertical.SwitchCount--;
            if (TargetMovingPlatform != null)
                TargetMovingPlatform.SwitchCount--;
        }
    }
}
