/*
 * Rewrites the Text on this object every frame as "Jumps: " followed by
 * MapGenerator.amountOfMoves.
 */
using UnityEngine;
using UnityEngine.UI;

public class JumpText : MonoBehaviour
{
    Text jumpText;
    void Start()
    {
        jumpText = GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        jumpText.text = "Jumps: " + MapGenerator.amountOfMoves;
    }
}
