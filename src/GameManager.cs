/// <summary>
/// Holds two flags, CanInput and TimeStop. A new instance allows input and has TimeStop false,
/// copied from the unset bool field, while both properties stay freely writable.
/// </summary>
public class GameManager
{
    #region INSTANCE VARIABLES
    private bool canInput;
    private bool timeStop;
    #endregion

    #region PUBLIC METHODS
    // Constructor that sets the default values.
    public GameManager()
    {
        // Set time stop automatically to false.
        TimeStop = timeStop;
        // Set the ability for the player to have input true.
        CanInput = true;
    }
    public bool CanInput
    {
        get;
        set;
    }
    public bool TimeStop
    {
        get;
        set;
    }
    #endregion
}
