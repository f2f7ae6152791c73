/// <summary>
/// Records a menu's MenuType and whether it is open; the constructor sets both, and both stay
/// writable afterwards through public auto-properties.
/// </summary>
public class Menu
{
    #region INSTANCE VARIABLES
    // Private MenuType method storing the current type of menu.
    private MenuType type;

    // Private boolean determining whether the menu is open.
    private bool isOpen;
    #endregion

    #region PUBLIC METHODS
    // Constructor that sets the type of menu and whether it is open.
    public Menu(MenuType type, bool isOpen)
    {
        Type = type;
        IsOpen = isOpen;
    }
    public MenuType Type
    {
        get;
        set;
    }
    public bool IsOpen
    {
        get;
        set;
    }
    #endregion
}
