/*
 * Writes the menu's report lines into the builder from the live scene objects. The open menu,
 * found among the menu container's children, decides the further lines: the planets for the
 * Difficulty Menu, or the widgets' shown values for the Settings Menu. The stored settings and one
 * line per music manager follow. The helpers read values from fixed child paths under the menu's
 * transform.
 */
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The menu's part of the report: the open menu, what is highlighted and the heading colour; the planets
/// or what the settings menu shows when one of them is open; the settings; the music.
/// </summary>
public static partial class Report
{
    static partial void Menu(StringBuilder sb)
    {
        MenuContainerRender container = MenuContainerRender.MenuContainer;
        // Stays null when there is no container, which also skips the planet and settings lines
        // below.
        Transform open = null;
        if (container != null)
        {
            foreach (Transform menu in container.transform)
            {
                // Keeps the last active child, so if two menus are active, the later one in the
                // hierarchy is reported.
                open = menu.gameObject.activeInHierarchy ? menu : open;
            }
            // Printed only when a container exists; the heading colour is always read from Main
            // Menu, whichever menu is open.
            sb.AppendLine(open == null ? "menu: closed" : $"menu: {open.name}  highlighted: {Highlighted(open)}"
                + $"  heading colour {container.transform.Find("Main Menu/Heading").GetComponent<Text>().color}");
        }
        if (open != null && open.name == "Difficulty Menu")
        {
            // One entry per planet: its name, its Stars text, and (locked) when it lacks the
            // menu-option tag.
            sb.AppendLine("planets: " + string.Join("  ", open.GetComponentsInChildren<PlanetSelectionRender>().Select(p => p.name + " "
                + p.transform.Find("Stars").GetComponent<Text>().text + (p.CompareTag(GlobalConstants.TagMenuOption) ? "" : " (locked)"))));
        }
        if (open != null && open.name == "Settings Menu")
        {
            // Names of every switched-on toggle, joined with no separator.
            string autoScroll = string.Join("", open.Find("Auto Scroll/Toggles").GetComponentsInChildren<Toggle>().Where(t => t.isOn).Select(t => t.name));
            sb.AppendLine($"settings menu shows: scroll time {Field(open, "Scroll Time")}  auto scroll {autoScroll}"
                + $"  colour-blind mode {Field(open, "Colour Blind Mode")}  interaction key {Label(open, "Key Remap/Interaction Key")}"
                + $"  menu key {Label(open, "Key Remap/Menu Key")}  music {Pips(open, "Music Volume")}  sound effects {Pips(open, "Sound Effects")}"
                + $"  text to speech {(open.Find("Text To Speech").GetComponent<Toggle>().isOn ? "On" : "Off")}");
        }
        // Printed whether or not a menu is open, and skipped only when no Settings object exists.
        Settings s = GameManagerRender.Settings;
        if (s != null)
        {
            sb.AppendLine($"settings: scroll time {s.ScrollTime}  auto scroll {s.AutoScroll}  colour-blind mode {s.ColorBlindMode}"
                + $"  interaction key {s.InteractionKey}  menu key {s.MenuKey}  music {s.MusicVolume}  sound effects {s.SoundEffectsVolume}"
                + $"  text to speech {s.TextToSpeech}");
        }
        // One line per object tagged as music manager; with none, no music line appears.
        foreach (GameObject zounds in GameObject.FindGameObjectsWithTag(GlobalConstants.TagMusicManager))
        {
            AudioSource music = zounds.GetComponent<AudioSource>();
            // The button sound comes from the container's own AudioSource, so it is left out when
            // there is no container.
            sb.AppendLine($"music: {(music.clip == null ? "none" : music.clip.name)} {(music.isPlaying ? "playing" : "stopped")}"
                + $" at volume {music.volume:0.00}"
                + (container == null ? "" : $"  button sound at volume {container.GetComponent<AudioSource>().volume:0.00}"));
        }
    }

    // The options (and inner choices, not the pips) whose highlight is on.
    private static string Highlighted(Transform menu) => string.Join(", ", menu.GetComponentsInChildren<MenuOption>()
        .Where(o => (o.CompareTag(GlobalConstants.TagMenuOption) || o.type != MenuOptionType.Slider) && o.transform.GetChild(0).gameObject.activeSelf)
        .Select(o => o.gameObject.name));

    /// <summary>
    /// Wraps the field's text in single quotes, so leading or trailing spaces stay visible.
    /// </summary>
    private static string Field(Transform settings, string option) => "'" + settings.Find(option + "/Field").GetComponent<InputField>().text + "'";

    private static string Label(Transform settings, string option) => settings.Find(option + "/Label").GetComponent<Text>().text;

    // The slider's value and how many of its pips are lit.
    private static string Pips(Transform settings, string option)
    {
        Transform slider = settings.Find(option + "/Slider");
        // A pip counts as lit when its first child is active.
        int lit = slider.Find("Pips").Cast<Transform>().Count(p => p.GetChild(0).gameObject.activeSelf);
        return $"{slider.GetComponent<Slider>().value} ({lit} pips lit)";
    }
}
