using UnityEngine;

/// <summary>
/// MenuContainerRender class which control the menu functionaltiy.
/// </summary>
public class MenuContainerRender : MonoBehaviour
{
    [SerializeField, Tooltip("Reference to the main menu script.")]
    private MainMenuScript mainMenuScript;

    [SerializeField, Tooltip("Reference to the end screen menu game object.")]
    private GameObject endScreenMenu;

    private GameManagerRender gameManager;

    /// <summary>
    /// Gets and sets the instance of the menu container.
    /// </summary>
    public static MenuContainerRender MenuContainer { get; set; }

    /// <summary>
    /// Gets and sets the instance of the menu.
    /// </summary>
    public static Menu Menu { get; set; }

    /// <summary>
    /// Awake is called before start.
    /// </summary>
    private void Awake()
    {
        if (MenuContainer == null)
        {
            DontDestroyOnLoad(gameObject);
            MenuContainer = this;
        } 
        else if (MenuContainer != this)
        {
            // destroys extra menu container instances
            Destroy(gameObject);
            return;
        }

        Menu = new Menu(MenuType.Main, true);
        mainMenuScript.ToggleMenus();

        gameManager = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameManagerRender>();
    }

    /// <summary>
    /// Toggles the menu to open or close.
    /// </summary>
    /// <param name="shouldOpen">Should the menu be open?</param>
    public void ToggleMenu(bool shouldOpen)
    {
        Menu.IsOpen = shouldOpen;

        mainMenuScript.ToggleMenus();
        gameObject.SetActive(Menu.IsOpen);

        GameManagerRender.Instance.CanInput = !Menu.IsOpen;
        GameManagerRender.Instance.TimeStop = Menu.IsOpen;
    }
}
