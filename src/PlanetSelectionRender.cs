/*
 * Shows a planet button on the selection menu as locked or unlocked, depending on whether the
 * stored high score has reached the difficulty threshold that DifficultyLevelRender sets on the
 * same object. UpdatePlanetData does all the work and is called from Awake, from
 * DifficultyLevelRender.Awake once the threshold is set, and from Update whenever the displayed
 * score goes stale. The star-count text doubles as state: Update parses it to tell whether a
 * refresh is needed.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// PlanetSelectionRender class which handles planet selection functionaltiy.
/// </summary>
public class PlanetSelectionRender : MonoBehaviour
{
    [SerializeField, Tooltip("Reference to the label text.")]
    private Text label;

    [SerializeField, Tooltip("Reference to the rings image.")]
    private Image rings;

    [SerializeField, Tooltip("Reference to the planet image.")]
    private Image planet;

    [SerializeField, Tooltip("Reference to the amount of stars text.")]
    private Text amountOfStars;

    [SerializeField, Tooltip("Reference to the star image.")]
    private Image star;

    [SerializeField, Tooltip("Reference to the lock image.")]
    private Image locker;
    /// <summary>
    /// Copied from DifficultyLevelRender on every refresh.
    /// </summary>
    private DifficultyLevel DifficultyLevel { get; set; } // difficulty level of the planet

    private int ScoreToUnlockThisDifficultyLevel { get; set; } // amount of stars required to unlock the level

    /// <summary>
    /// Awake is called before start.
    /// </summary>
    void Awake()
    {
        UpdatePlanetData();
    }

    /// <summary>
    /// Update is called once per frame.
    /// </summary>
    void Update()
    {
        // Takes the part before any '/', so both "12/40" (locked) and "12" (unlocked) yield 12;
        // the text must start with an integer or ToInt32 throws.
        int shownScore = System.Convert.ToInt32(amountOfStars.text.Split('/')[0]);

        if (GameManagerRender.HighScore.Score != shownScore)
        {
            UpdatePlanetData();
        }
    }

    /// <summary>
    /// Updates the planet data in the UI.
    /// </summary>
    public void UpdatePlanetData()
    {
        Button planetButton = GetComponent<Button>();
        DifficultyLevelRender difficultyLevelRender = GetComponent<DifficultyLevelRender>();

        DifficultyLevel = difficultyLevelRender.difficultyLevel;
        ScoreToUnlockThisDifficultyLevel = difficultyLevelRender.scoreToUnlockThisLevel;

        // Colors are structs, so these are copies; their alpha is edited below and written back at
        // the end.
        var labelColor = label.color;
        var ringsColor = rings.color;
        var planetColor = planet.color;
        var amountOfStarsColor = amountOfStars.color;
        var starColor = star.color;
        var locksColor = locker.color;

        Animator ringAnimator = rings.GetComponent<Animator>();
        Animator planetAnimator = planet.GetComponent<Animator>();
        RectTransform amountOfStarsRect = amountOfStars.GetComponent<RectTransform>();

        var amountOfStarsRectSizeDelta = amountOfStarsRect.sizeDelta;

        // A score equal to the threshold unlocks, e.g. score 40 with threshold 40 takes the else
        // branch, while score 12 shows "12/40" here.
        if (GameManagerRender.HighScore.Score < ScoreToUnlockThisDifficultyLevel)
        {
            labelColor.a = 0.4f;
            ringsColor.a = 0.4f;
            planetColor.a = 0.4f;
            amountOfStarsColor.a = 0.4f;
            starColor.a = 0.4f;
            locksColor.a = 1f;

            ringAnimator.enabled = false;
            planetAnimator.enabled = false;
            GetComponent<MenuOption>().enabled = false;
            locker.enabled = true;
            amountOfStars.text = $"{GameManagerRender.HighScore.Score}/{ScoreToUnlockThisDifficultyLevel}";
            // Only the width changes, 200 for the "score/threshold" text and 240 for the score
            // alone; the height is kept.
            amountOfStarsRect.sizeDelta = new Vector2(200, amountOfStarsRectSizeDelta.y);

            planetButton.enabled = false;
            // Locked planets lose the "MenuOption" tag, which the unlocked branch restores.
            gameObject.tag = "Untagged";
        
        } else 
        {
            labelColor.a = 1f;
            ringsColor.a = 1f;
            planetColor.a = 1f;
            amountOfStarsColor.a = 1f;
            starColor.a = 1f;
            locksColor.a = 0f;

            ringAnimator.enabled = true;
            planetAnimator.enabled = true;
            GetComponent<MenuOption>().enabled = true;
            locker.enabled = false;
            amountOfStars.text = $"{GameManagerRender.HighScore.Score}";
            amountOfStarsRect.sizeDelta = new Vector2(240, amountOfStarsRectSizeDelta.y);

            planetButton.enabled = true;
            gameObject.tag = "MenuOption";
        }

        // Writes the edited copies back so the new alpha values take effect.
        label.color = labelColor;
        rings.color = ringsColor;
        planet.color = planetColor;
        amountOfStars.color = amountOfStarsColor;
        star.color = starColor;
        locker.color = locksColor;
    }
}
