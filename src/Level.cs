/// <summary>
/// Pairs a scene index, fixed at construction because its setter is private, with a GameStatus that
/// any caller may read or change.
/// </summary>
public class Level
{
    #region INSTANCE VARIABLES
    // Private integer storing the sceneIndex.
    private int sceneIndex;
    // Private GameStatus method storing the current gameStatus.
    private GameStatus gameStatus;
    #endregion

    #region PUBLIC METHODS
    // Constructor that sets the sceneIndex.
    public Level(int sceneIndex)
    {
        // Call the sceneIndex.
        SceneIndex = sceneIndex;
    }
    public int SceneIndex
    {
        get;
        private set;
    }
    public GameStatus GameStatus
    {
        get;
        set;
    }
    #endregion
}
