/// <summary>
/// The kinds of menu: main, pause and end; Main is the default value.
/// </summary>
public enum MenuType
{
    Main,
    Pause,
    End
}
