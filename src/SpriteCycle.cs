/*
 * Lays a row of sprites end to end and scrolls them as a seamless loop. Setting position divides
 * the value by the local X scale and puts every valid sprite back at its base slot, left to right.
 * It sums their widths into totalWidth, then shifts each sprite by the remainder of position over
 * totalWidth and wraps any sprite that left the strip to the other end. offset then moves the
 * whole strip left by that fraction of totalWidth. With no valid sprite, totalWidth stays 0 and
 * nothing is moved. Awake and OnValidate reset the strip to position 0.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lets Awake and OnValidate lay out the sprites while editing, not only in play mode.
/// </summary>
[ExecuteInEditMode]
public class SpriteCycle : MonoBehaviour
{
    #region INSTANCE VARIABLES
    // List of sprite renderers in the SpriteCycle.
    public List<SpriteRenderer> spriteRenderers = new List<SpriteRenderer>();

    // Calculates total width of the sprite renderers.
    private float totalWidth = 1.0f;

    // Range 0f to 1f.
    [Range(0f, 1f)]
    // Offset value reposition for the SpriteCycle to go beyond bounds.
    public float offset;

    // Current position of the SpriteCycle.
    private float mPosition;

    /// <summary>
    /// Worked case: two sprites 10 wide give a totalWidth of 20. Setting -15 at scale 1 gives xP
    /// -15, because C# % keeps the sign of the dividend. The first sprite moves from 0 to -15,
    /// which is at or past -10, so it wraps to 5. The second moves from 10 to -5 and stays. The
    /// getter returns the scaled value, so setting 10 at scale 2 reads back 5.
    /// </summary>
    public float position
    {
        // Get the position.
        get
        {
            // Return position.
            return mPosition;
        }
        // Set the position.
        set
        {
            // Set float xScale to transform localScale x value.
            float xScale = transform.localScale.x;

            // Set position to x value.
            mPosition = value;

            // If the xScale is valid set the position to the position divided
            // by the xScale to prevent that image from flickering.
            if (xScale > 0f)
            {
                // Child local positions are in this object's scaled space, so a shift of value
                // world units needs value / xScale local units. A scale of zero or below skips the
                // division.
                mPosition /= xScale;
            }

            // Set the position variable to a Vector3.
            Vector3 position = new Vector3();

            // Reset the total width before measuring the sprites again.
            totalWidth = 0f;

            // Iterate through all sprite renderers.
            for (var i = 0; i < spriteRenderers.Count; i++)
            {
                // Set a temporary sprite redner to the current
                // sprite renderer.
                SpriteRenderer spriteRenderer = spriteRenderers[i];

                // Check if the current sprite renderer is valid and has
                // a sprite.
                if (spriteRenderer && spriteRenderer.sprite)
                {
                    // Set transform's local position to the position
                    // position.
                    spriteRenderer.transform.localPosition = position;

                    // Add position on x axis to the sprite renderer's
                    // sprite size.
                    position.x += spriteRenderer.sprite.bounds.size.x;

                    // Add the total width by adding the current sprite renderer's
                    // size.
                    totalWidth += spriteRenderer.sprite.bounds.size.x;
                }
            }

            // Set float xP to the modulus repeating the SpriteCycle to its
            // default of total width.
            float xP = mPosition % totalWidth;

            // Iterate through all of the sprite renderers.
            for (var i = 0; i < spriteRenderers.Count; i++)
            {
                // Set a temporary sprite renderer to the current spriteRenderer.
                SpriteRenderer spriteRenderer = spriteRenderers[i];
                // Check if the current spriteRenderer is valid and has a 
                // valid sprite.
                if (spriteRenderer && spriteRenderer.sprite)
                {
                    // Set a Vector3 to the temporary spriteRenderer's local position.
                    Vector3 localPosition = spriteRenderer.transform.localPosition;
                    // Add position of the spriteRenderer and the world space
                    // mutliplied by xP.
                    localPosition = localPosition + Vector3.right * xP;

                    // Check if the local position of the spriteRenderer can go behind
                    // the x position of the spriteRnederer's sprite size.
                    if (localPosition.x <= -spriteRenderer.sprite.bounds.size.x)
                    {
                        // Add the local position with the amount of toalWidth needed
                        // to go back into the screen.
                        localPosition.x = localPosition.x + totalWidth;
                    }
                    // Else if local position can go ahead of the current totalWidth
                    // of our spriteRenderers.
                    else if (localPosition.x > totalWidth)
                    {
                        // Then subtract local position by the totalWidth to bring
                        // it behind the current totalWidth.
                        localPosition.x = localPosition.x - totalWidth;
                    }

                    // Shift the local position back by the offset fraction
                    // of the totalWidth.
                    localPosition.x = localPosition.x - offset * totalWidth;

                    // Finally set spriteRenderer's local position to our changed
                    // local position.
                    spriteRenderer.transform.localPosition = localPosition;
                }
            }
        }
    }
    #endregion

    #region PRIVATE METHODS
    // Awake is called when this instance is loaded.
    private void Awake()
    {
        // Set position to 0.0.
        position = 0.0f;
    }
    // Called whenever the value of a variable gets changed
    // (for instance play and pause scenarios can change).
    private void OnValidate()
    {
        // Set position to 0.0 always.
        position = 0.0f;
    }
    #endregion
}
