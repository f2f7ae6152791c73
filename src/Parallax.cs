using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Parallax class which handles the parallax effect with respect to the player's speed.
/// </summary>
public class Parallax : MonoBehaviour
{
    public List<Transform> backgrounds; // list of all backgrounds

    public float smoothing = 1f; // how smooth the parallax animation will be

    private float[] parallaxScales; // proportions of the background's parallax speed
    private Transform cam; // camera transform
    private Vector3 previousCamPos; // position of the camera in the previous frame

    /// <summary>
    /// Start is called when the scene loads.
    /// </summary>
    private void Awake()
    {
        // set up camera reference
        cam = Camera.main.transform;
    }

    /// <summary>
    /// Start is called before the first frame update.
    /// </summary>
	private void Start()
    {
        // set up the previous frame's position
        previousCamPos = cam.position;

        foreach (var background in GameObject.FindGameObjectsWithTag("Background"))
        {
            backgrounds.Add(background.GetComponent<Transform>());
        }

        // assigning corresponding parallax scales
        parallaxScales = new float[backgrounds.Count];
        for (int i = 0; i < backgrounds.Count; i++)
        {
            parallaxScales[i] = backgrounds[i].position.z * -1;
        }
    }

    /// <summary>
    /// Update is called once per frame.
    /// </summary>
    private void Update()
    {
        // for each background
        for (int i = 0; i < backgrounds.Count; i++)
        {
            // the parallax is opposite of the camera movement because the previous frame multiplied by the scale
            float parallax = (previousCamPos.x - cam.position.x) * parallaxScales[i];

            // set a target x position which is the current position plus the parallax
            float backgroundTargetPosX = backgrounds[i].position.x + parallax;

            // create a target position which is the background's current position
            // with its x position changed
            Vector3 backgroundTargetPos = new Vector3
                (backgroundTargetPosX, backgrounds[i].position.y, backgrounds[i].position.z);

            // fade between current position and the target position using lerp
            backgrounds[i].position = Vector3.Lerp
                (backgrounds[i].position, backgroundTargetPos, smoothing * Time.deltaTime);
        }

        // set the previousPos to the camera's position at the end of the frame
        previousCamPos = cam.position;
    }
}
