using UnityEngine;

/// <summary>
/// DrawMovementPositionBorders class which represents the location of
/// planform movement boundaries with regards to the planform's intial position.
/// </summary>
public class DrawMovementPositionBorders : MonoBehaviour
{
    public float RightBorder { get; set; } // x position of the right movement border
    public float LeftBorder { get; set; } // x position of the left movement border
    public float TopBorder { get; set; } // y position of the top movement border
    public float BottomBorder { get; set; } // y position of the bottom movement border
    private float WidthOfSprite { get; set; } // width of the platform's sprite
    private float HeightOfSprite { get; set; } // height of the platform's sprite
    private float XPosition { get; set; } // x position of the platform object

    private float YPosition { get; set; } // y position of the platform object

    private Vector3 InitialPosition { get; set; } // initial position of the platform if assigned

    /// <summary>
    /// OnDrawGizmosSelected is called when an object with this script is
    /// clicked on in the inspector.
    /// </summary>
    private void OnDrawGizmosSelected()
    {
        Renderer renderer = GetComponent<Renderer>();
        if (!renderer)
        {
            renderer = transform.GetChild(0).GetComponent<SpriteRenderer>();
        }

        WidthOfSprite = renderer.bounds.size.x;
        HeightOfSprite = renderer.bounds.size.y;

        float yPosition = transform.position.y - (HeightOfSprite / 2);
        float xPosition = transform.position.x;

        if (InitialPosition != default)
        {
            yPosition = InitialPosition.y - (HeightOfSprite / 2);
            xPosition = InitialPosition.x;
        }

        float centerOfBorderBox = yPosition + 0.174f;

        float boxHeight = 0.35f;

        float left = -LeftBorder + (WidthOfSprite / 2);
        float right = RightBorder + (WidthOfSprite / 2);

        float top = TopBorder + (boxHeight / 2);
        float bottom = -BottomBorder + (boxHeight / 2);


        // Draw a semitransparent red cube at the transforms position
        float total = left + right;
        float half = total / 2;
        float xOffset = half - left;

        float totalColumn = top + bottom;
        float halfColumn = totalColumn / 2;
        float yOffset = halfColumn - top;

        // Draws the movement lines from
        // Left to right from platform initial position
        // Standard line height and top and bottom of movement lines
        Vector3 center = new Vector3(xPosition + xOffset, centerOfBorderBox - yOffset, 0);

        Vector3 size = new Vector3(total, totalColumn, 0);

        Gizmos.color = new Color(1, 0, 0, 0.5f);
        Gizmos.DrawCube(center, size);
    }

    public void SetInitialPosition(Vector3 initialPosition)
    {
        InitialPosition = initialPosition;
    }
}
