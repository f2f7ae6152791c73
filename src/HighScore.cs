/*
 * Loads the saved high score from the PlayerPrefs key HighScore, defaulting to 0, and writes every
 * accepted change straight back to that key.
 */
using UnityEngine;

public class HighScore
{
    #region INSTANCE VARIABLES
    // Private integer storing the score value of the high score.
    private int score;
    #endregion

    #region PUBLIC METHODS
    // Constructor that calls the properties automatically.
    public HighScore()
    {
        // Score is called to be retrieved and set the value if the player
        // did a higher score of 0.
        Score = PlayerPrefs.GetInt("HighScore", GlobalConstants.HighScoreDefault);
    }
    // Score variable setting a high score.
    public int Score
    {
        get
        {
            // Return the value of the score to the class asking for it.
            return score;
        }
        // Accepts any value of 0 or more, including one lower than the current score, and ignores
        // negatives: setting -5 leaves the old score.
        set
        {
            // If the value retrieved of score is >= than 0 then do the
            // next step; otherwise do nothing.
            if (value >= 0)
            {
                {
                    // Def the score to the high score of player prefs with
                    // the value being retrieved from score.
                    score = value;
                    // Persists through the getter, which now returns the new value; building a
                    // HighScore also triggers this write.
                    PlayerPrefs.SetInt("HighScore", Score);
                }
            }
        }
    }
    #endregion
}
