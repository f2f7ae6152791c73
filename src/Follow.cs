/*
 * Every LateUpdate, after the frame's Update calls have moved the target, this snaps the object to
 * the target's position plus offset. It also runs in the editor, and it stays put while no target
 * is assigned.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Follow : MonoBehaviour
{
    #region INSTANCE VARIABLES
    //Transform target and Vector2 offset for the Camera to follow.
    public Transform target;
    public Vector3 offset;
    #endregion

    #region PRIVATE METHODS
    // LateUpdate is called once per frame at the end of Update.
    private void LateUpdate()
    {
        // If target exists then set the transform positon to the
        // target's position plus offset.
        if (target)
        {
            transform.position = target.position + offset;
        }
    }
    #endregion
}
