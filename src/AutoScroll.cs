/*
 * Drives keyboard navigation of a stack of UI menus, either by cycling a highlight through the
 * options on a timer or by moving it with scroll keys, and commits the highlighted option when the
 * interaction key is pressed. The active menu is the last active child of this object. Its usable
 * options are gathered into a shared list, and a polling coroutine waits for the interaction or
 * menu key. Choosing a slider, toggle or increment option swaps the list for that option's steps,
 * toggles or arrow buttons, and committing or backing out rebuilds the top-level list. Update
 * watches the auto-scroll setting and the active menu and restarts the matching loop when either
 * changes, and all navigation state lives in static properties shared by every instance.
 */
using TMPro;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This script contains everything related to the menu option auto scrolling system.
/// </summary>
public class AutoScroll : MonoBehaviour
{
    /// <value>Private property that returns or takes over the current menu option index.</value>
    private static int PreviousMenuOptionIndex { get; set; }
    /// <summary>
    /// Position in CurrentMenuActiveOptionsList of the highlighted option. The timed loop sets it
    /// to -1 while the last option is shown, so that its increment wraps to 0;
    /// WaitForUserOptionSelection maps -1 back to the last index.
    /// </summary>
    private static int CurrentMenuOptionIndex { get; set; }
    /// <summary>
    /// Option taken from the list when the interaction key was pressed. For a sub-list it is the
    /// step, toggle or arrow rather than the parent option, except that an arrow press sets it back
    /// to the parent.
    /// </summary>
    public static GameObject SelectedOption { get; set; }
    /// <summary>
    /// Last chosen option tagged MenuOption. When it differs from SelectedOption, a press is
    /// handled according to its type. It is cleared whenever a selection goes back to the menu.
    /// </summary>
    private static GameObject PreviousSelectedOption { get; set; }
    /// <summary>
    /// Options the highlight currently moves over: either the usable top-level options of the
    /// active menu or the sub-list of the chosen option. Each rebuild creates a new list object,
    /// which is how Update notices the change.
    /// </summary>
    private static List<GameObject> CurrentMenuActiveOptionsList { get; set; }
    /// <summary>
    /// Compared by reference against the current list in Update; a mismatch starts one new waiting
    /// coroutine and then the two are made equal. WhatTypeOfMenuOptionHasBeenSelected also stores
    /// the top-level list here before swapping in a sub-list.
    /// </summary>
    private static List<GameObject> PreviousMenuActiveOptionsList { get; set; }
    /// <summary>
    /// Menu being navigated, found by GetCurrentMenuActive; Update compares it with a fresh lookup
    /// each frame to detect a menu switch.
    /// </summary>
    private static GameObject CurrentMenuActive { get; set; }
    /// <summary>
    /// Handle of the timed highlight loop, kept so StopCoroutines can stop it.
    /// </summary>
    private static IEnumerator GoThroughMenuOptionsCoroutine { get; set; }
    /// <summary>
    /// Handle of the coroutine that polls for the interaction and menu keys.
    /// </summary>
    private static IEnumerator WaitForUserOptionSelectionCoroutine { get; set; }

    /// <value>Reference to the main menu game object.</value>
    [SerializeField, Tooltip("Reference to the main menu game object.")]
    private GameObject mainMenu;

    /// <value>Bool that states wether or not the menu has already started scrolling.</value>
    private bool didStartScrolling;

    /// <summary>
    /// This function is called when the object becomes enabled and active.
    /// </summary>
    private void OnEnable()
    {
        // In manual mode the list and the key-polling coroutine must exist before Manual runs,
        // because Manual indexes into the list. Auto mode is started from Start or Update instead.
        if (!GameManagerRender.Settings.AutoScroll)
        {
            CurrentMenuActive = GetCurrentMenuActive();
            GetAllOptions();
            WaitForUserOptionSelectionCoroutine = WaitForUserOptionSelection(CurrentMenuActiveOptionsList);
            StartCoroutine(WaitForUserOptionSelectionCoroutine);
            Manual();
        }
    }
    /// <summary>
    /// This function is called before the first frame update.
    /// </summary>
    private void Start()
    {
        // Records the setting at start so Update only reacts to later changes.
        previousAutoScroll = GameManagerRender.Settings.AutoScroll;
        ScrollSetup();
    }

    /// <summary>
    /// This method is used to switch between manual scrolling and automatic scrolling.
    /// </summary>
    public void ScrollSetup()
    {
        // The didStartScrolling flag keeps auto mode from starting a second timed loop when this
        // is called again.
        if (GameManagerRender.Settings.AutoScroll && !didStartScrolling)
        {
            didStartScrolling = true;
                SwitchToActiveMenu();
        }
        else if (!GameManagerRender.Settings.AutoScroll)
        {
            // Stops every coroutine on this object, including a running timed loop, before the
            // manual waiting coroutine is restarted over a freshly built list.
            StopAllCoroutines();
            CurrentMenuActive = GetCurrentMenuActive();
            GetAllOptions();
            WaitForUserOptionSelectionCoroutine = WaitForUserOptionSelection(CurrentMenuActiveOptionsList);
            StartCoroutine(WaitForUserOptionSelectionCoroutine);
            Manual();
        }
    }

    /// <summary>
    /// Setting value seen on the last Update; a difference means auto-scroll was switched. Start
    /// overwrites the initial true.
    /// </summary>
    bool previousAutoScroll = true;

    /// <summary>
    /// This function is called every frame, if the MonoBehaviour is enabled, so no key press is missed.
    /// </summary>
    private void Update()
    {

        // Auto mode starts once per switch into it; didStartScrolling is cleared again whenever
        // the manual branch runs.
        if (GameManagerRender.Settings.AutoScroll && didStartScrolling == false)
        {
            didStartScrolling = true;
            SwitchToActiveMenu();
        }
        else if(GameManagerRender.Settings.AutoScroll == false)
        {
            didStartScrolling = false;
            // Manual polls the scroll keys and redraws the highlight, so it has to run every frame
            // in manual mode.
            Manual();
            // Reference comparison: each rebuild or sub-list swap creates a new list, so one new
            // waiting coroutine starts here per change, and then the two references match.
            if(CurrentMenuActiveOptionsList != PreviousMenuActiveOptionsList)
            {
                PreviousMenuActiveOptionsList = CurrentMenuActiveOptionsList;
                WaitForUserOptionSelectionCoroutine = WaitForUserOptionSelection(CurrentMenuActiveOptionsList);
                StartCoroutine(WaitForUserOptionSelectionCoroutine);
            }
        }
        // A different active menu, for example after a button opened another menu, restarts the
        // timed loop in auto mode. In manual mode it only rebuilds the list, and the list check
        // above starts the new waiting coroutine on the next frame.
        if (CurrentMenuActive != GetCurrentMenuActive())
        {
            if (GameManagerRender.Settings.AutoScroll)
            {
            didStartScrolling = true;
            SwitchToActiveMenu();
            }
            else
            {
                didStartScrolling = false;
                CurrentMenuActive = GetCurrentMenuActive();
                GetAllOptions();
            }
        }
        // Reacts to a change of the auto-scroll setting. A change to auto is handled by the first
        // branch above. A change to manual stops every coroutine, including the timed loop, and
        // starts waiting over the rebuilt list.
        if (previousAutoScroll != GameManagerRender.Settings.AutoScroll)
        {
            if (!GameManagerRender.Settings.AutoScroll)
            {
            didStartScrolling = false;
            StopAllCoroutines();
            CurrentMenuActive = GetCurrentMenuActive();
            GetAllOptions();
            if (CurrentMenuActiveOptionsList != PreviousMenuActiveOptionsList)
            {
                PreviousMenuActiveOptionsList = CurrentMenuActiveOptionsList;
                WaitForUserOptionSelectionCoroutine = WaitForUserOptionSelection(CurrentMenuActiveOptionsList);
                StartCoroutine(WaitForUserOptionSelectionCoroutine);
            }
            }
            previousAutoScroll = GameManagerRender.Settings.AutoScroll;
        }
    }

    /// <summary>
    /// This method returns the current active menu.
    /// </summary>
    /// <returns>The current active menu.</returns>
    private GameObject GetCurrentMenuActive()
    {
        // Scans direct children only. When several are active, the last one wins; when none is
        // active, null is returned.
        float childCount = transform.childCount;
        GameObject currentMenuActive = null;
        for (int i = 0; i < childCount; i++)
        {
            GameObject child = transform.GetChild(i).gameObject;
            if (child.activeInHierarchy)
            {
                currentMenuActive = child;
            }
        }
        return currentMenuActive;
    }

    /// <summary>
    /// This method is used to switch to the next active menu.
    /// </summary>
    public void SwitchToActiveMenu()
    {
        // Old loops are stopped first so a new timed loop does not run beside them.
        StopCoroutines();

        CurrentMenuActive = GetCurrentMenuActive();
        // Nothing starts when no child menu is active.
        if (CurrentMenuActive)
        {
            for (int i = 0; i < CurrentMenuActive.transform.childCount; i++)
            {
                GameObject menuOption = CurrentMenuActive.transform.GetChild(i).gameObject;
                if (menuOption.CompareTag("MenuOption"))
                {
                    for (int j = 0; j < menuOption.transform.childCount; j++)
                    {
                        GameObject highlighting = menuOption.transform.GetChild(j).gameObject;
                        MenuOption menuOptionScript = menuOption.GetComponent<MenuOption>();
                        if (menuOptionScript)
                        {
                            // Options marked as pressed keep their highlight. GetAllOptions, which
                            // runs next, moves the index onto that option and clears its flag.
                            if (highlighting.CompareTag("Highlighting") && !menuOptionScript.hasBeenPressed)
                            {
                                highlighting.SetActive(false);
                            }
                        }
                    }
                }
            }
            // Rebuilding the list also sets CurrentMenuOptionIndex, so the timed loop resumes at
            // the pressed option or at 0.
            GetAllOptions();
            GoThroughMenuOptionsCoroutine = GoThroughMenuOptions(CurrentMenuActiveOptionsList);
            StartCoroutine(GoThroughMenuOptionsCoroutine);
        }
    }

    /// <summary>
    /// This method is used to stop all current coroutines.
    /// </summary>
    private void StopCoroutines()
    {
        // Nothing is stopped unless both handles have been assigned at least once.
        if (GoThroughMenuOptionsCoroutine != null && WaitForUserOptionSelectionCoroutine != null)
        {
            StopCoroutine(GoThroughMenuOptionsCoroutine);
            StopCoroutine(WaitForUserOptionSelectionCoroutine);
        }
    }

    /// <summary>
    /// This method gets all menu options and puts them inside a list.
    /// </summary>
    private void GetAllOptions()
    {
        // CurrentMenuActive must be non-null here. A fresh list is always created, which Update
        // relies on to detect a rebuild.
        float childCount = CurrentMenuActive.transform.childCount;
        CurrentMenuActiveOptionsList = new List<GameObject>();
        for (int i = 0; i < childCount; i++)
        {
            GameObject child = CurrentMenuActive.transform.GetChild(i).gameObject;

            // Only active direct children tagged MenuOption qualify; options nested deeper are not
            // collected.
            if (child.tag == "MenuOption" && child.activeInHierarchy)
            {
                MenuOption menuOption = child.GetComponent<MenuOption>();
                switch (menuOption.type)
                {
                    case MenuOptionType.Button:
                    case MenuOptionType.BackButton:
                        // Buttons that are not interactable are skipped, so the highlight never
                        // stops on them.
                        if (!child.GetComponent<Button>().interactable)
                            continue;
                        CurrentMenuActiveOptionsList.Add(child);
                        break;
                    case MenuOptionType.Toggle:
                        // Only the text-to-speech toggle is filtered by interactability; any other
                        // toggle is always listed.
                        if (menuOption.name == MenuOptionName.TextToSpeech)
                        {
                            if (!child.GetComponent<Toggle>().interactable)
                                continue;
                            CurrentMenuActiveOptionsList.Add(child);
                        }
                        else
                            CurrentMenuActiveOptionsList.Add(child);
                        break;
                    default:
                        CurrentMenuActiveOptionsList.Add(child);
                        break;
                }
            }
        }
        // Restores the index to a previously pressed option, if there is one.
        IfThereIsAPressedOption(CurrentMenuActiveOptionsList);
    }

    /// <summary>
    /// This method checks if there is pressed option from the option list.
    /// </summary>
    /// <param name="optionsList">List of menu options.</param>
    private void IfThereIsAPressedOption(List<GameObject> optionsList)
    {
        // If several options are flagged, the last one wins and every flag found is cleared. For
        // example, flags at 1 and 3 leave the index at 3 with both flags false. An empty list sets
        // the index to 0.
        bool foundPressedOption = false;
        int optionListCount = optionsList.Count;
        for (int i = 0; i < optionListCount; i++)
        {
            MenuOption menuOption = optionsList[i].gameObject.GetComponent<MenuOption>();
            if (menuOption.hasBeenPressed)
            {
                CurrentMenuOptionIndex = i;
                menuOption.hasBeenPressed = false;
                foundPressedOption = true;
            }
        }
        if (!foundPressedOption)
            CurrentMenuOptionIndex = 0;
    }

    /// <summary>
    /// This method is used to go through all menu options. The highlighting effect will also be updated with each iteration.
    /// </summary>
    /// <param name="optionsList">List of menu options.</param>
    private IEnumerator GoThroughMenuOptions(List<GameObject> optionsList)
    {
        // Each timed loop starts its own key-polling coroutine over the same list, so a press
        // commits whichever option is highlighted at that moment.
        WaitForUserOptionSelectionCoroutine = WaitForUserOptionSelection(optionsList);
        StartCoroutine(WaitForUserOptionSelectionCoroutine);

        int optionsListCount = optionsList.Count;
        // The index wraps instead of running past the end, so the loop runs until it is stopped;
        // an empty list ends it immediately.
        while (CurrentMenuOptionIndex < optionsListCount)
        {
            GameObject currentHighlighting = null;
            
            {
                GameObject currentOption = optionsList[CurrentMenuOptionIndex].gameObject;
                // Applies only while the text-to-speech option is both the selected and the
                // previous option, which happens while its two-entry sub-list is cycled: each step
                // flips the toggle on the current entry.
                if (SelectedOption) 
                if (PreviousSelectedOption) 
                if (SelectedOption == PreviousSelectedOption)
                if (SelectedOption.GetComponent<MenuOption>().name == MenuOptionName.TextToSpeech)
                {
                    Toggle textToSpeechToggle = currentOption.GetComponent<Toggle>();
                    textToSpeechToggle.isOn = !textToSpeechToggle.isOn;
                }
                for (int i = 0; i < currentOption.transform.childCount; i++)
                {
                    GameObject highlighting = currentOption.transform.GetChild(i).gameObject;
                    if (highlighting.CompareTag("Highlighting"))
                    {
                        currentHighlighting = highlighting;
                        highlighting.SetActive(true);
                    }
                }
                // While a slider's steps are cycled, the slider (the last child of the selected
                // option) follows the index, so its value shows the step being offered.
                if (PreviousSelectedOption)
                    if (PreviousSelectedOption.GetComponent<MenuOption>().type == MenuOptionType.Slider)
                    { 
                        SelectedOption.transform.GetChild(SelectedOption.transform.childCount-1).gameObject.GetComponent<Slider>().value = CurrentMenuOptionIndex;
                    }
                // Animators under every option get isHighlighted, which is true only at the
                // current index, so only that option animates as highlighted.
                for (int i = 0; i < CurrentMenuActiveOptionsList.Count; i++) {
                    foreach (Animator highlighting in CurrentMenuActiveOptionsList[i].GetComponentsInChildren<Animator>())
                    {
                        if (i == CurrentMenuOptionIndex)
                        {
                            highlighting.SetBool("isHighlighted", true);
                        }
                        else
                        {
                            highlighting.SetBool("isHighlighted", false);
                            }
                    }
                }
                // Wrap marker: with 3 options at index 2, the index becomes -1, stays -1 during
                // the wait, and the increment below makes it 0.
                if(CurrentMenuOptionIndex + 1 >= optionsListCount)
                {
                    CurrentMenuOptionIndex = -1;
                }
                // Each option stays highlighted and selectable for ScrollTime seconds.
                yield return new WaitForSeconds(GameManagerRender.Settings.ScrollTime);
                // Only the highlighting found on this option is hidden before moving on.
                if (currentHighlighting)
                {
                    currentHighlighting.SetActive(false);
                    currentHighlighting = null;
                }
                CurrentMenuOptionIndex++;
            }
        }
    }

    /// <summary>
    /// This coroutine is used to wait for the user to select a menu option.
    /// </summary>
    /// <param name="optionsList">List of all menu options.</param>
    private IEnumerator WaitForUserOptionSelection(List<GameObject> optionsList)
    {
        // pressedInteract ends the polling loop after one handled key. goBack decides between
        // returning to the menu and opening the chosen option's sub-list.
        bool pressedInteract = false;
        bool goBack = false;
        while (!pressedInteract)
        {
            if (Input.GetKeyDown(GameManagerRender.Settings.InteractionKey))
            {
                // -1 comes from the timed loop's wrap and means the last option is on screen.
                if (CurrentMenuOptionIndex == -1)
                {
                    CurrentMenuOptionIndex = optionsList.Count - 1;
                }
                SelectedOption = optionsList[CurrentMenuOptionIndex];
                // PreviousSelectedOption only moves to options tagged MenuOption. While a sub-list
                // entry without that tag is chosen, it still points at the option that opened the
                // sub-list.
                if (SelectedOption.CompareTag("MenuOption"))
                    PreviousSelectedOption = SelectedOption;
                MenuOption selectedOptionScript = SelectedOption.GetComponent<MenuOption>();
                if (selectedOptionScript)
                    selectedOptionScript.hasBeenPressed = true;

                // A mismatch means the press happened inside a sub-list, and it is handled
                // according to the type of the parent option.
                if (PreviousSelectedOption != SelectedOption)
                {
                    MenuOption previousSelectedOptionScript = PreviousSelectedOption.GetComponent<MenuOption>();
                    switch (previousSelectedOptionScript.type)
                    {
                        case MenuOptionType.Button:
                            SelectedOption.GetComponent<Button>().onClick.Invoke();
                            break;
                        case MenuOptionType.Slider:
                            // The step's grandparent holds the Slider (step, handle, slider). The
                            // step index becomes its value and is then rounded into the matching
                            // volume setting; for example, the fourth step stores 3.
                            Slider slider = SelectedOption.transform.parent.parent.gameObject.GetComponent<Slider>();
                            slider.value = CurrentMenuOptionIndex;
                            switch (previousSelectedOptionScript.name)
                            {
                                case MenuOptionName.MusicVolume:
                                    GameManagerRender.Settings.MusicVolume = Mathf.RoundToInt(slider.value);
                                    break;
                                case MenuOptionName.SoundEffects:
                                    GameManagerRender.Settings.SoundEffectsVolume = Mathf.RoundToInt(slider.value);
                                    break;
                            }
                            goBack = true;
                            break;
                        case MenuOptionType.Toggle:
                            // Committing a toggle turns it on, hides its highlighting and returns
                            // to the menu.
                            Toggle toggle = SelectedOption.GetComponent<Toggle>();
                            RemoveHighlightingEffect(toggle.transform);
                            toggle.isOn = true;
                            goBack = true;

                            // In auto mode the timed loop restarted after goBack redraws the
                            // highlight. Manual mode clears the pressed flags and highlights of
                            // the other top-level options, so only the parent is restored by the
                            // rebuild.
                            if (GameManagerRender.Settings.AutoScroll)
                                break;
                            float childCount = CurrentMenuActive.transform.childCount;
                            for (int i = 0; i < childCount; i++)
                            {
                                Transform child = CurrentMenuActive.transform.GetChild(i);
                                if (child.CompareTag("MenuOption"))
                                {
                                    if (child.gameObject != PreviousSelectedOption)
                                    {
                                        child.GetComponent<MenuOption>().hasBeenPressed = false;
                                    }
                                    RemoveHighlightingEffect(child);
                                }
                            }
                            didStartScrolling = false;
                            break;
                        // The arrow's action runs and SelectedOption is set back to the parent.
                        // goBack stays false, so the arrow sub-list opens again for another press.
                        case MenuOptionType.IncrementOrDecrement:
                            SelectedOption.GetComponent<Button>().onClick.Invoke();
                            SelectedOption = PreviousSelectedOption;
                            break;
                        default:
                            break;
                    }
                }
                else if (selectedOptionScript.name == MenuOptionName.TextToSpeech)
                {
                    Toggle toggle = SelectedOption.GetComponent<Toggle>();
                    toggle.isOn = !toggle.isOn;
                    goBack = true;
                }
                pressedInteract = true;
            }
            // The menu key backs out. It leaves the difficulty menu for the main menu and resets
            // any open sub-list control to the values stored in the settings, discarding the step
            // being offered.
            if (Input.GetKeyDown(GameManagerRender.Settings.MenuKey))
            {
                if (CurrentMenuActive.name == "Difficulty Menu")
                {
                    CurrentMenuActive.SetActive(false);
                    mainMenu.SetActive(true);
                }
                if (PreviousSelectedOption)
                {
                    MenuOption previousSelectedOptionScript = PreviousSelectedOption.GetComponent<MenuOption>();
                    switch (previousSelectedOptionScript.type)
                    {
                        case MenuOptionType.Slider:
                            // The slider value is put back to the stored volume.
                            Slider slider = SelectedOption.transform.GetChild(SelectedOption.transform.childCount - 1).gameObject.GetComponent<Slider>();
                            switch (previousSelectedOptionScript.name)
                            {
                                case MenuOptionName.MusicVolume:
                                    slider.value = GameManagerRender.Settings.MusicVolume;
                                    break;
                                case MenuOptionName.SoundEffects:
                                    slider.value = GameManagerRender.Settings.SoundEffectsVolume;
                                    break;
                            }
                            break;
                        case MenuOptionType.Toggle:
                            switch (previousSelectedOptionScript.name)
                            {
                                case MenuOptionName.TextToSpeech:
                                    SelectedOption.GetComponent<Toggle>().isOn = (GameManagerRender.Settings.TextToSpeech);
                                    break;

                                // Every entry of the open list is set from the setting: the entry
                                // named On is on when auto-scroll is enabled, and the others are
                                // on when it is disabled.
                                case MenuOptionName.AutoScroll:
                                    for (int i = 0; i < optionsList.Count; i++)
                                    {
                                        Toggle toggle = optionsList[i].GetComponent<Toggle>();
                                        if (toggle.name == "On" && GameManagerRender.Settings.AutoScroll || toggle.name != "On" && !GameManagerRender.Settings.AutoScroll)
                                        {
                                            toggle.isOn = true;
                                        }
                                        else
                                        {
                                            toggle.isOn = false;
                                        }
                                        RemoveHighlightingEffect(toggle.transform);
                                    }
                                    break;
                            }
                            break;
                        case MenuOptionType.IncrementOrDecrement:
                            for (int i = 0; i < optionsList.Count; i++)
                            {
                                Transform option = optionsList[i].transform;
                                RemoveHighlightingEffect(option);
                            }
                            break;
                    }
                }
                pressedInteract = true;
                goBack = true;
            }
            yield return null;
        }
        // Going back clears the parent option and restarts from the active menu; otherwise the
        // selected option's action or sub-list follows.
        if (goBack)
        {
            PreviousSelectedOption = null;
            if (GameManagerRender.Settings.AutoScroll)
            {
                SwitchToActiveMenu();
            }
            else
            {
            // In manual mode only the list is rebuilt; Update sees the new list and starts the
            // next waiting coroutine.
            CurrentMenuActive = GetCurrentMenuActive();
            GetAllOptions();
            }
        }
        else
        {
            WhatTypeOfMenuOptionHasBeenSelected();
        }
    }

    /// <summary>
    /// This method is used to check what kind of action should be taken based up on the type of the selected menu option.
    /// </summary>
    private void WhatTypeOfMenuOptionHasBeenSelected()
    {
        // Stops the timed loop and the previous waiting coroutine before a sub-list or a new menu
        // starts.
        StopCoroutines();

        bool automaticScroll = GameManagerRender.Settings.AutoScroll;

        if (SelectedOption)
        {
            MenuOption menuOptionScript = SelectedOption.GetComponent<MenuOption>();
            MenuOptionType menuOptionType = menuOptionScript.type;
            switch (menuOptionType)
            {
                case MenuOptionType.Button:
                case MenuOptionType.BackButton:
                    SelectedOption.GetComponent<Button>().onClick.Invoke();
                    // A back button's pressed flag is cleared here, while a plain button keeps it,
                    // so the index returns to that button when its menu is listed again.
                    if (menuOptionScript.type == MenuOptionType.BackButton)
                    {
                        menuOptionScript.hasBeenPressed = false;
                    }
                    // In manual mode nothing restarts here; Update reacts when the button changes
                    // the active menu.
                    if (automaticScroll)
                    {
                        SwitchToActiveMenu();
                    }
                    break;
                case MenuOptionType.DifficultyLevel:
                    SelectedOption.GetComponent<Button>().onClick.Invoke();
                    // The current menu is hidden once a level has been chosen.
                    CurrentMenuActive.SetActive(false);
                    break;
                case MenuOptionType.Slider:
                    {
                        // The steps are the children of the handle, which is the last child of the
                        // slider, which is itself the last child of the option.
                        GameObject slider = SelectedOption.transform.GetChild(SelectedOption.transform.childCount - 1).gameObject;
                        List<GameObject> view = new List<GameObject>();
                        GameObject handle = slider.transform.GetChild(slider.transform.childCount - 1).gameObject;
                        float childCount = handle.transform.childCount;
                        for (int i = 0; i < childCount; i++)
                        {
                            GameObject child = handle.transform.GetChild(i).gameObject;
                            view.Add(child);
                        }
                        // The top-level list is kept in PreviousMenuActiveOptionsList and the
                        // sub-list becomes current. In manual mode Update sees the change and
                        // starts waiting on the sub-list.
                        PreviousMenuActiveOptionsList = CurrentMenuActiveOptionsList;
                        CurrentMenuActiveOptionsList = view;
                        IfThereIsAPressedOption(CurrentMenuActiveOptionsList);
                        if (automaticScroll)
                        {
                            GoThroughMenuOptionsCoroutine = GoThroughMenuOptions(view);
                            StartCoroutine(GoThroughMenuOptionsCoroutine);
                        }
                        break;
                    }
                case MenuOptionType.Toggle:
                    {
                        List<GameObject> toggles = new List<GameObject>();
                        // Text-to-speech gets the same option twice, giving two steps between
                        // which the timed loop flips the toggle.
                        if (SelectedOption.GetComponent<MenuOption>().name == MenuOptionName.TextToSpeech)
                        {
                            toggles.Add(SelectedOption);
                            toggles.Add(SelectedOption);
                        }
                        else
                        {
                            // Other toggles are the children of the first ToggleGroup found under
                            // the option.
                            ToggleGroup toggleGroup = SelectedOption.GetComponentInChildren<ToggleGroup>();
                            float childCount = toggleGroup.transform.childCount;
                            for (int i = 0; i < childCount; i++)
                            {
                                GameObject toggle = toggleGroup.transform.GetChild(i).gameObject;
                                toggles.Add(toggle);
                            }
                        }
                        PreviousMenuActiveOptionsList = CurrentMenuActiveOptionsList;
                        CurrentMenuActiveOptionsList = toggles;
                        IfThereIsAPressedOption(CurrentMenuActiveOptionsList);
                        if (automaticScroll)
                        {
                            GoThroughMenuOptionsCoroutine = GoThroughMenuOptions(toggles);
                            StartCoroutine(GoThroughMenuOptionsCoroutine);
                        }
                        break;
                    }
                case MenuOptionType.IncrementOrDecrement:
                    {
                        List<GameObject> arrowButtons = new List<GameObject>();
                        float childCount = SelectedOption.transform.childCount;
                        for (int i = 0; i < childCount; i++)
                        {
                            GameObject child = SelectedOption.transform.GetChild(i).gameObject;
                            if (child.CompareTag("ArrowButton"))
                            {
                                arrowButtons.Add(child);
                            }
                        }
                        // The arrow list starts at the first arrow unless one is flagged as
                        // pressed.
                        CurrentMenuOptionIndex = 0;
                        PreviousMenuActiveOptionsList = CurrentMenuActiveOptionsList;
                        CurrentMenuActiveOptionsList = arrowButtons;
                        IfThereIsAPressedOption(CurrentMenuActiveOptionsList);
                        if (automaticScroll)
                        {
                            GoThroughMenuOptionsCoroutine = GoThroughMenuOptions(arrowButtons);
                            StartCoroutine(GoThroughMenuOptionsCoroutine);
                        }
                        break;
                    }
            }
        }
    }

    /// <summary>
    /// This method is used to remove the highlighting effects of all children of an parent.
    /// </summary>
    /// <param name="option">Parent object.</param>
    private void RemoveHighlightingEffect(Transform option)
    {
        // Only direct children tagged Highlighting are hidden; deeper descendants are left
        // untouched.
        for (int i = 0; i < option.childCount; i++)
        {
            GameObject child = option.GetChild(i).gameObject;
            if (child.CompareTag("Highlighting"))
            {
                child.SetActive(false);
            }
        }
    }

    /// <summary>
    /// This method is used to manual scroll through the menu options.
    /// </summary>
    private void Manual()
    {
        // The list must be non-empty and the index in range here. The type read before moving
        // decides the key direction.
        MenuOptionType currentMenuOptionType = CurrentMenuActiveOptionsList[CurrentMenuOptionIndex].GetComponent<MenuOption>().type;
        if (Input.GetKeyDown(GameManagerRender.Settings.ScrollKeyUp))
        {
            if (PreviousSelectedOption)
            {
                MenuOptionType previousSelectedOptionType = PreviousSelectedOption.GetComponent<MenuOption>().type;
                // The up key moves forward with wrap on a difficulty menu or inside a sub-list
                // opened by a slider or arrow option; for example, a five-step slider at index 4
                // goes to 0. In other lists, up moves backward, so 0 wraps to the last index.
                if (currentMenuOptionType == MenuOptionType.DifficultyLevel || previousSelectedOptionType != MenuOptionType.Button && previousSelectedOptionType != MenuOptionType.BackButton && previousSelectedOptionType != MenuOptionType.Toggle)
                {
                    if (CurrentMenuOptionIndex >= CurrentMenuActiveOptionsList.Count - 1)
                    {
                        CurrentMenuOptionIndex = 0;
                    }
                    else
                    {
                        CurrentMenuOptionIndex++;
                    }
                }
                else if (Input.GetKeyDown(GameManagerRender.Settings.ScrollKeyUp))
                {
                    if (CurrentMenuOptionIndex <= 0)
                    {
                        CurrentMenuOptionIndex = CurrentMenuActiveOptionsList.Count - 1;
                    }
                    else
                    {
                        CurrentMenuOptionIndex--;
                    }
                }
            }
            else
            {
                // With no parent option open, only difficulty menus reverse the direction.
                if (currentMenuOptionType == MenuOptionType.DifficultyLevel)
                {
                    if (CurrentMenuOptionIndex >= CurrentMenuActiveOptionsList.Count - 1)
                    {
                        CurrentMenuOptionIndex = 0;
                    }
                    else
                    {
                        CurrentMenuOptionIndex++;
                    }
                }
                else
                {
                    if (CurrentMenuOptionIndex <= 0)
                    {
                        CurrentMenuOptionIndex = CurrentMenuActiveOptionsList.Count - 1;
                    }
                    else
                    {
                        CurrentMenuOptionIndex--;
                    }
                }
            }
        }
        if (Input.GetKeyDown(GameManagerRender.Settings.ScrollKeyDown))
        {
            if (PreviousSelectedOption)
            {
                MenuOptionType previousSelectedOptionType = PreviousSelectedOption.GetComponent<MenuOption>().type;
                // The down key mirrors the up key: backward in the reversed cases, and forward
                // with wrap otherwise.
                if (currentMenuOptionType == MenuOptionType.DifficultyLevel || previousSelectedOptionType != MenuOptionType.Button && previousSelectedOptionType != MenuOptionType.BackButton && previousSelectedOptionType != MenuOptionType.Toggle)
                {
                    if (CurrentMenuOptionIndex <= 0)
                    {
                        CurrentMenuOptionIndex = CurrentMenuActiveOptionsList.Count - 1;
                    }
                    else
                    {
                        CurrentMenuOptionIndex--;
                    }
                }
                else if (CurrentMenuOptionIndex >= CurrentMenuActiveOptionsList.Count - 1)
                {
                    CurrentMenuOptionIndex = 0;
                }
                else
                {
                    CurrentMenuOptionIndex++;
                }
            }
            else
            {
                if (currentMenuOptionType == MenuOptionType.DifficultyLevel)
                {
                    if (CurrentMenuOptionIndex <= 0)
                    {
                        CurrentMenuOptionIndex = CurrentMenuActiveOptionsList.Count - 1;
                    }
                    else
                    {
                        CurrentMenuOptionIndex--;
                    }
                }
                else
                {
                    if (CurrentMenuOptionIndex >= CurrentMenuActiveOptionsList.Count - 1)
                    {
                        CurrentMenuOptionIndex = 0;
                    }
                    else
                    {
                        CurrentMenuOptionIndex++;
                    }
                }
            }
        }
        // Redraws every option from the index each frame.
        for (int i = 0; i < CurrentMenuActiveOptionsList.Count; i++)
        {
            GameObject option = CurrentMenuActiveOptionsList[i];
            MenuOption menuOptionScript = option.GetComponent<MenuOption>();
            float childCount = option.transform.childCount;
            for (int j = 0; j < childCount; j++)
            {
                GameObject child = option.transform.GetChild(j).gameObject;
                if (child.CompareTag("Highlighting"))
                {
                    if (PreviousSelectedOption)
                    {
                        // A slider fills up: index 2 lights steps 0, 1 and 2. Any other list
                        // lights only the current option.
                        if (PreviousSelectedOption.GetComponent<MenuOption>().type == MenuOptionType.Slider)
                        {
                            if (i <= CurrentMenuOptionIndex)
                            {
                                child.SetActive(true);
                            }
                            else
                            { 
                                child.SetActive(false);
                            }
                        }
                        else if (i == CurrentMenuOptionIndex)
                        {
                            child.SetActive(true);
                        }
                        else
                        { 
                            child.SetActive(false);
                        }
                    }
                    else
                    {
                        if (i == CurrentMenuOptionIndex)
                        {
                            child.SetActive(true);
                        }
                        else
                        {
                            child.SetActive(false);
                        }
                    }
                }
            }
            foreach(Animator highlighting in CurrentMenuActiveOptionsList[i].GetComponentsInChildren<Animator>())
            {
                if (i == CurrentMenuOptionIndex)
                {
                    highlighting.SetBool("isHighlighted", true);
                }
                else
                {
                    highlighting.SetBool("isHighlighted", false);
                }
            }
        }
        // The slider shows the step being offered; the setting only changes when a step is
        // committed.
        if (PreviousSelectedOption)
        {
            if (PreviousSelectedOption.GetComponent<MenuOption>().type == MenuOptionType.Slider)
            {
                Slider slider = SelectedOption.transform.GetChild(SelectedOption.transform.childCount - 1).gameObject.GetComponent<Slider>();
                if (slider)
                    slider.value = CurrentMenuOptionIndex;
            }
        }
    }
}
