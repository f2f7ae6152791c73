/// <summary>
/// Difficulty levels numbered from 1, so the default value 0 names no member.
/// </summary>
public enum DifficultyLevel
{
    Easy = 1,
    Medium = 2,
    Hell = 3
}
