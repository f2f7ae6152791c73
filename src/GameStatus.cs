/// <summary>
/// Whether a level was passed or failed; LevelPassed is the default value.
/// </summary>
public enum GameStatus
{
    LevelPassed,
    LevelFailed
}
