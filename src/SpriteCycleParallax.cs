/*
 * Drives a SpriteCycle on the same object from a target's position to produce parallax. Each
 * Update sets the cycle's position to the target's X times factor.x, and this object's local Y to
 * the target's Y times factor.y. With factor (0.5, 0.2) and the target at (40, 10), the strip
 * scrolls as if set to 20 and sits at local Y 2.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(SpriteCycle))]
public class SpriteCycleParallax : MonoBehaviour
{
    #region INSTANCE VARIABLES
    // Parallaxing target Transform and factor value.
    public Transform target;
    /// <summary>
    /// A factor of 0 on an axis holds the layer at 0 on that axis; 1 tracks the target one to one.
    /// </summary>
    public Vector2 factor;

    // SpriteCycle referencing itself.
    private SpriteCycle spriteCycle;
    #endregion

    #region PRIVATE METHODS
    // Awake is called when this instance is loaded.
    private void Awake()
    {
        // Set spriteCycle to the parallaxng instance's SpriteCycle instance
        // component.
        spriteCycle = GetComponent<SpriteCycle>();
    }
    // Start is called before the first frame.
    private void Start()
    {
        // If target does not exist and the Camera.main exists
        // then set the target to Camera's transform.
        if (!target && Camera.main)
        {
            // Falls back to the main camera only when no target was assigned; if there is none
            // either, Update does nothing.
            target = Camera.main.transform;
        }
    }
    // Update is called once per frame.
    private void Update()
    {
        // If the target is valid and spriteCycle is valid.
        if (target && spriteCycle)
        {
            // Set spriteCycle position to target's position x-value
            // multiplied by the factor's x-value.
            spriteCycle.position = target.position.x * factor.x;
            // Set localPosition to the parallaxing instance's transform's local
            // position.
            Vector3 localPosition = transform.localPosition;
            // Set localPosition's y-value to the target's position y-value
            // multiplied by the factor's y-value.
            localPosition.y = target.position.y * factor.y;
            // Set the transform's local position to the localPosition.
            transform.localPosition = localPosition;
        }
    }
    #endregion
}
