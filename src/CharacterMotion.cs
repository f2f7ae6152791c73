/*
 * Faces the character left or right from horizontal input and drives its walk animation. Each
 * frame the Horizontal axis sets the local Y angle to 180 when negative or 0 when positive, and
 * keeps the last facing when the axis is exactly zero. The absolute value of the axis goes to the
 * Animator's Forward parameter, so inputs of -0.6 and 0.6 both give 0.6.
 */
using UnityEngine;

public class CharacterMotion : MonoBehaviour
{
    #region INSTANCE VARIABLES
    // Animator reference to motion.
    private Animator animator;
    #endregion

    #region PRIVATE METHODS
    // Start is called before the first frame update.
    private void Start()
    {
        // Requires an Animator on this object, since Update uses it every frame.
        animator = GetComponent<Animator>();
    }
    // Update is called once per frame.
    private void Update()
    {
        // Get horizontal axis (left and right motion).
        float horizontalAxis = Input.GetAxis("Horizontal");

        // Get the transform's local euler angles.
        Vector3 rotation = transform.localEulerAngles;

        // If the horizontalAxis is less than zero flip the rotation
        // of character to face left.
        if (horizontalAxis < 0.0f)
        {
            rotation.y = 180.0f;
        }
        // If the horizontalAxis is greater than zero flip the rotation
        // of character to face right.
        else if (horizontalAxis > 0.0f)
        {
            rotation.y = 0.0f;
        }

        // Set the transform's local rotation equal to the euler angle.
        transform.localRotation = Quaternion.Euler(rotation);

        // Set animator parameter float (Forward) 
        // equal to the horizontalAxis.
        animator.SetFloat("Forward", Mathf.Abs(horizontalAxis));
    }
    #endregion
}
