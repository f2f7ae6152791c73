using System;
using System.Linq;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This script handles everything the end screen menu should do.
/// </summary>
public class EndScreenMenu : MonoBehaviour
{
    /// <value>Reference to the heading text.</value>
    [SerializeField, Tooltip("Reference to the heading text.")]
    Text heading;

    /// <value>Reference to the score text.</value>
    [SerializeField, Tooltip("Reference to the score text.")]
    private Text score;

    /// <value>Reference to the stars images.</value>
    [SerializeField, Tooltip("Reference to the stars images.")]
    private List<Image> stars = new List<Image>();

    public static int amountOfStarsToDisplay = 3;
    private int counter;

    /// <summary>
    /// This function is called when the object becomes enabled and active.
    /// </summary>
    private void OnEnable()
    {
        Debug.Log(GameManagerRender.Level.GameStatus);
        ResizeMenu(GameManagerRender.Level.GameStatus);
        if (GameManagerRender.Level.GameStatus == GameStatus.LevelPassed)
        {
            score.text = string.Format("{0}", MapGenerator.amountOfMoves);
            // The first star is always earned, so the others take their earned look back from it.
            stars.ForEach(s => { s.color = stars[0].color; s.rectTransform.sizeDelta = stars[0].rectTransform.sizeDelta; });
            for (int j = amountOfStarsToDisplay; j < stars.Count; j++)
            {
                Image star = stars[j];
                Color color;
                ColorUtility.TryParseHtmlString("#812626", out color);
                color.a = 0.2f;
                star.color = color;
                star.rectTransform.sizeDelta = new Vector2(70f, 66.5f);
            }
        }
    }

    /// <summary>
    /// This method is used to resize the end screen menu based on the current game status.
    /// </summary>
    /// <param name="levelStatus">Current level status.</param>
    public void ResizeMenu(GameStatus levelStatus) {
        RectTransform rt = gameObject.GetComponent<RectTransform>();
        bool hasPassed = false;
        if (levelStatus == GameStatus.LevelFailed)
        {
            rt.sizeDelta = new Vector2(rt.sizeDelta.x, 350f);
        }
        else
        {
            hasPassed = true;
            rt.sizeDelta = new Vector2(rt.sizeDelta.x, 700f);
        }

        heading.enabled = hasPassed;
        score.enabled = hasPassed;
        stars.ForEach(s => s.enabled = hasPassed);
    }
}
