/*
 * These tests play the menu scene through the keyboard. Each test starts the game from a temporary
 * prefs file, then steps the engine, presses keys and waits. It then checks which menus are
 * active, which option has its highlight on, the values in `Settings`, and what was written back
 * to the prefs file. `Pick` and `PickWhen` tie input to the game's own scrolling: they step until
 * an option is lit, press the key, then wait 0.1 s so the pick can take effect before the next
 * check.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// G1–G10: the example's Main Menu scene played with keys. Most start with a scroll time of 0.5 s
/// saved, so that the menus scroll quickly; options are picked when the game highlights them.
/// </summary>
public class MenuTests
{
    /// <summary>
    /// This is an expression-bodied property, so it reads `GameManagerRender.Settings` on every
    /// access. After a second `Game.Start` in the same test (G2, G9) it therefore shows the new
    /// game's settings.
    /// </summary>
    private static Settings Settings => GameManagerRender.Settings;

    /// <summary>
    /// Returns the temp file's path so that tests can read back what the game saved there (G3, G9)
    /// or restart from it. Keys missing from `prefs` keep the game's defaults; G1 shows these as
    /// Space, sound effects 4 and auto scroll on.
    /// </summary>
    private static string Start(string prefs = "ScrollTime=0.5")
    {
        // `GetTempFileName` creates an empty uniquely named file; nothing here deletes it
        // afterwards.
        string path = Path.GetTempFileName();
        File.WriteAllText(path, prefs);
        // The game is given the file's path, not its text, so whatever the game saves goes back
        // into the same file.
        Game.Start(prefs: path);
        return path;
    }

    /// <summary>
    /// The path is slash-separated and relative to the menu container, e.g. "Settings Menu/Key
    /// Remap/Menu Key". If the path is wrong, `Find` returns null and `.gameObject` throws instead
    /// of failing an assertion.
    /// </summary>
    private static GameObject Get(string path) => MenuContainerRender.MenuContainer.transform.Find(path).gameObject;

    private static T Get<T>(string path) => Get(path).GetComponent<T>();

    // An option of an open menu whose highlight is on.
    private static bool Lit(string option) => Object.FindObjectsOfType(typeof(MenuOption)).Cast<MenuOption>()
        .Any(o => o.gameObject.name == option && o.transform.GetChild(0).CompareTag("Highlighting") && o.transform.GetChild(0).gameObject.activeSelf);

    /// <summary>
    /// Steps at most 3000 frames. `done` is checked before each step, so a condition that is
    /// already true costs no frame. `done` must have no side effects, because it is called once
    /// more for the final assertion.
    /// </summary>
    private static void Until(Func<bool> done)
    {
        for (int i = 0; i < 3000 && !done(); i++)
        {
            Engine.Step();
        }
        // The final check turns a timeout into a test failure instead of letting the test go on
        // with the condition false.
        Assert.True(done());
    }

    // Waits for the game to highlight the option, presses the key and lets the pick take effect.
    private static void Pick(string option, KeyCode key = KeyCode.Space) => PickWhen(() => Lit(option), key);

    /// <summary>
    /// The key is pressed in the first frame in which `ready` holds, so with auto scroll the press
    /// lands while the wanted option is still lit. The 0.1 s wait lets the resulting menu change
    /// show up before the caller asserts.
    /// </summary>
    private static void PickWhen(Func<bool> ready, KeyCode key = KeyCode.Space)
    {
        Until(ready);
        Game.Press(key);
        Game.Wait(0.1f);
    }

    /// <summary>
    /// Only the first seven characters of the colour's text form are compared against the tests'
    /// seven-character strings. A shorter string would make `Substring` throw.
    /// </summary>
    private static string Color(Graphic graphic) => graphic.color.ToString().Substring(0, 7);

    [Fact]
    public void G1_StartLoadsSettingsPlaysTheMenuTrackAndScrollsTheMainMenu()
    {
        // `MusicVolume=2` yields an `AudioSource` volume of 0.5; G5 shows the same mapping for 2 →
        // 0.5 and, for sound effects, 1 → 0.25.
        Start("ScrollTime=1\nMusicVolume=2");
        AudioSource music = GameObject.FindGameObjectWithTag("Zounds").GetComponent<AudioSource>();
        Assert.Equal(("Menu Music", true, 0.5f), (music.clip.name, music.isPlaying, music.volume));
        Assert.Equal((KeyCode.Space, 4, true), (Settings.InteractionKey, Settings.SoundEffectsVolume, Settings.AutoScroll));
        Assert.Equal("#1fab8f", Color(Get<Text>("Main Menu/Heading")));
        Assert.True(Get("Main Menu").activeSelf && Lit("Play"));
        // With `ScrollTime=1`, one second moves the highlight from Play, the first option, to
        // Multiplayer, the next.
        Game.Wait(1);
        Assert.True(Lit("Multiplayer") && !Lit("Play"));
    }

    [Fact]
    public void G2_TheInteractionKeyPicksAndTheScrollKeysMoveWhenAutoScrollIsOff()
    {
        Start();
        Pick("Play");
        Assert.True(Get("Difficulty Menu").activeSelf && Lit("Easy"));
        // Escape goes back from the Difficulty menu, and the Main Menu reopens with Play lit.
        Game.Press(KeyCode.Escape);
        Game.Wait(0.1f);
        Assert.True(Get("Main Menu").activeSelf && Lit("Play"));
        // The game restarts without a `ScrollTime` line, so the scroll time is the game's default;
        // with auto scroll off, only the arrow keys move the highlight.
        Start("AutoScroll=False");
        // Three seconds with no key pressed must leave Play lit.
        Game.Wait(3);
        Assert.True(Lit("Play"));
        // Up from the first option wraps around to the last one, Quit.
        Game.Press(KeyCode.UpArrow);
        Assert.True(Lit("Quit") && !Lit("Play"));
        // Two presses of Down go Quit → Play → Multiplayer, showing that the wrap works in both
        // directions.
        Game.Press(KeyCode.DownArrow);
        Game.Press(KeyCode.DownArrow);
        Assert.True(Lit("Multiplayer"));
        Game.Press(KeyCode.UpArrow);
        // Space is pressed directly rather than through `Pick`, because nothing scrolls to light
        // the option by itself.
        Game.Press(KeyCode.Space);
        Game.Wait(0.1f);
        Assert.True(Get("Difficulty Menu").activeSelf);
        Game.Press(KeyCode.Escape);
        Game.Wait(0.1f);
        Assert.True(Get("Main Menu").activeSelf);
    }

    [Fact]
    public void G3_SettingsShowKeysAndColourBlindModeOnlyFromTheMainMenuAndBackSaves()
    {
        string prefs = Start();
        Pick("Settings");
        Assert.True(Get("Settings Menu/Key Remap").activeSelf && Get("Settings Menu/Colour Blind Mode").activeSelf);
        Assert.True(Get("Settings Menu/Key Remap/Interaction Key").activeInHierarchy && Get("Settings Menu/Key Remap/Menu Key").activeInHierarchy);
        Pick("Back");
        Assert.True(Get("Main Menu").activeSelf && !Get("Settings Menu").activeSelf);
        // Back from Settings writes every setting to the prefs file, including ones never changed,
        // such as the default `TextToSpeech=False`.
        Assert.Contains("TextToSpeech=False", File.ReadAllLines(prefs));
        // Switching the menu type to Pause and toggling the container opens the pause context.
        // From there, Settings must hide the key buttons and Colour Blind Mode.
        MenuContainerRender.Menu.Type = MenuType.Pause;
        MenuContainerRender.MenuContainer.ToggleMenu(true);
        Pick("Settings");
        Assert.True(Get("Settings Menu").activeSelf && !Get("Settings Menu/Colour Blind Mode").activeSelf);
        Assert.False(Get("Settings Menu/Key Remap/Interaction Key").activeInHierarchy || Get("Settings Menu/Key Remap/Menu Key").activeInHierarchy);
        Pick("Back");
        // Back returns to the menu it came from, here Pause rather than Main.
        Assert.True(Get("Pause Menu").activeSelf && !Get("Main Menu").activeSelf);
    }

    [Fact]
    public void G4_TheArrowsStepTheScrollTimeAndATypedValueIsClamped()
    {
        Start();
        Pick("Settings");
        Pick("Scroll Time");
        // Less at 0.5 leaves the scroll time at 0.5.
        Pick("Less");
        Assert.Equal(0.5f, Settings.ScrollTime);
        // Each press of More adds 0.5: `Pick` presses once (0.5 → 1.0) and the extra Space press
        // makes it 1.5.
        Pick("More");
        Game.Press(KeyCode.Space);
        Assert.Equal(1.5f, Settings.ScrollTime);
        var field = Get<InputField>("Settings Menu/Scroll Time/Field");
        Assert.Equal("1.5", field.text);
        // Each row is (typed text, expected setting, expected field text). "100" is clamped to 60.
        // "6o" cannot be parsed, so it leaves the previous 60 in place.
        foreach (var (typed, value, shown) in new[] { ("7.5", 7.5f, "7.5"), ("100", 60f, "60"), ("6o", 60f, "60") })
        {
            // The example program's "type" command enters the text into the field that has focus;
            // it returns whether the command ran.
            Assert.True(Program.Run(new[] { "type", typed }));
            Assert.Equal((value, shown), (Settings.ScrollTime, field.text));
        }
        Game.Wait(0.1f);
        Game.Press(KeyCode.Space);
        Assert.Equal(5f, Settings.ScrollTime);
    }

    [Fact]
    public void G5_APickedPipSetsTheVolumeAndLightsThePipsUpToIt()
    {
        Start();
        Pick("Settings");
        Pick("Music Volume");
        var slider = Get<Slider>("Settings Menu/Music Volume/Slider");
        // Waits until the slider, which cycles by itself, reaches 2, then picks at that moment.
        PickWhen(() => slider.value == 2);
        Assert.Equal(2, Settings.MusicVolume);
        Assert.Equal(0.5f, GameObject.FindGameObjectWithTag("Zounds").GetComponent<AudioSource>().volume);
        // Pips are zero-based, and a pip is lit when its first child is active. Value 2 lights
        // pips 0, 1 and 2 and leaves pips 3 and 4 dark.
        Assert.Equal(new[] { true, true, true, false, false }, slider.transform.GetChild(1).Cast<Transform>().Select(p => p.GetChild(0).gameObject.activeSelf));
        Pick("Sound Effects");
        PickWhen(() => Get<Slider>("Settings Menu/Sound Effects/Slider").value == 1);
        // Sound effects level 1 becomes a volume of 0.25 on the container's own `AudioSource`,
        // which is separate from the music source.
        Assert.Equal(0.25f, MenuContainerRender.MenuContainer.GetComponent<AudioSource>().volume);
    }

    [Fact]
    public void G6_TheColourBlindModeCyclesAndRecoloursTheMenus()
    {
        Start();
        Pick("Settings");
        Pick("Colour Blind Mode");
        // More steps from None to the next mode, and the Main Menu heading is recoloured at once.
        Pick("More");
        Assert.Equal("Protonopia & Deuteranopia", Get<InputField>("Settings Menu/Colour Blind Mode/Field").text);
        Assert.Equal("#5e7bbd", Color(Get<Text>("Main Menu/Heading")));
        // A second press steps on to Tritanopia. The assertion that follows checks that headings,
        // buttons, pips, slider backgrounds, arrows and check marks all follow the mode.
        Game.Press(KeyCode.Space);
        Assert.Equal(ColorBlindMode.Tritanopia, Settings.ColorBlindMode);
        Assert.Equal(("#195263", "#195263", "#ec1f61", "#ae5471", "#ec1f61", "#ec1f61"), (Color(Get<Text>("Settings Menu/Heading")),
            Color(Get<Image>("Settings Menu/Back")), Color(Get<Image>("Settings Menu/Music Volume/Slider/Pips/Pip 0")),
            Color(Get<Image>("Settings Menu/Music Volume/Slider/Background")), Color(Get<Image>("Settings Menu/Scroll Time/Less")),
            Color(Get<Image>("Settings Menu/Auto Scroll/Toggles/On/Check"))));
        // A third press wraps from the last mode back to None and restores the heading's original
        // colour.
        Game.Press(KeyCode.Space);
        Assert.Equal(("None", "#1fab8f"), (Get<InputField>("Settings Menu/Colour Blind Mode/Field").text, Color(Get<Text>("Main Menu/Heading"))));
        // Less from None wraps backwards to the last mode, Tritanopia.
        Pick("Less");
        Assert.Equal(ColorBlindMode.Tritanopia, Settings.ColorBlindMode);
    }

    [Fact]
    public void G7_TogglesSetTextToSpeechAndAutoScroll()
    {
        Start();
        Pick("Settings");
        Pick("Text To Speech");
        var toggle = Get<Toggle>("Settings Menu/Text To Speech");
        // The toggle is checked three ways: the setting, `isOn`, and the check-mark child under
        // the toggle's graphic.
        Assert.True(Settings.TextToSpeech && toggle.isOn && toggle.graphic.transform.GetChild(0).gameObject.activeSelf);
        Pick("Auto Scroll");
        Pick("Off");
        Assert.False(Settings.AutoScroll);
        // With auto scroll now off, two seconds leave the highlight where it was.
        Game.Wait(2);
        Assert.True(Lit("Auto Scroll") && !Lit("Scroll Time"));
        Game.Press(KeyCode.DownArrow);
        Assert.True(Lit("Scroll Time"));
        Game.Press(KeyCode.UpArrow);
        // Space enters Auto Scroll's own toggles; Down then moves within them from Off to On.
        Game.Press(KeyCode.Space);
        Game.Wait(0.1f);
        Game.Press(KeyCode.DownArrow);
        Assert.True(Lit("On"));
        Game.Press(KeyCode.Space);
        Game.Wait(0.1f);
        Assert.True(Settings.AutoScroll && Get<Toggle>("Settings Menu/Auto Scroll/Toggles/On").isOn);
    }

    [Fact]
    public void G8_APickedKeyButtonTakesTheNextKey()
    {
        Start();
        Pick("Settings");
        Pick("Key Remap");
        Pick("Interaction Key");
        // After Interaction Key is picked, the next key pressed becomes the new key, and its name
        // is shown on the button's label.
        Game.Press(KeyCode.Return);
        Game.Wait(0.1f);
        Assert.Equal((KeyCode.Return, "Return"), (Settings.InteractionKey, Get<Text>("Settings Menu/Key Remap/Interaction Key/Label").text));
        Game.Press(KeyCode.Escape);
        // Space is no longer the interaction key, so picking Back with it leaves the Settings menu
        // open; Return then performs the pick.
        Pick("Back", KeyCode.Space);
        Assert.True(Get("Settings Menu").activeSelf);
        Pick("Back", KeyCode.Return);
        Assert.True(Get("Main Menu").activeSelf);
    }

    [Fact]
    public void G9_QuittingSavesTheSettingsAndTheNextStartLoadsThem()
    {
        string prefs = Start();
        Pick("Settings");
        Pick("Text To Speech");
        Application.Quit();
        // Quitting saves the whole settings set, giving 11 lines in the file.
        Assert.Equal(11, File.ReadAllLines(prefs).Length);
        Game.Start(prefs: prefs);
        Assert.True(Settings.TextToSpeech && Get<Toggle>("Settings Menu/Text To Speech").isOn);
        // The second start reads the same file, so values written at quit, and the original
        // `ScrollTime=0.5`, are loaded again.
        Assert.Equal(0.5f, Settings.ScrollTime);
    }

    [Fact]
    public void G10_PlanetsLockBelowTheirScoreAndFollowTheHighScore()
    {
        Start("ScrollTime=0.5\nHighScore=30");
        Pick("Play");
        string Stars(string planet) => Get<Text>("Difficulty Menu/" + planet + "/Stars").text;
        // Reachable planets show the high score alone. A locked planet shows score/required, e.g.
        // Hell with 30 of 50.
        Assert.Equal(("30", "30", "30/50"), (Stars("Easy"), Stars("Medium"), Stars("Hell")));
        var hell = Get("Difficulty Menu/Hell");
        // A locked planet loses its `MenuOption` tag, its `Button` and its `MenuOption` component,
        // and its label fades to alpha 0.4.
        Assert.True(hell.CompareTag("Untagged") && !hell.GetComponent<Button>().enabled && !hell.GetComponent<MenuOption>().enabled);
        Assert.Equal(0.4f, Get<Text>("Difficulty Menu/Hell/Label").color.a, 3);
        // Hell is skipped while locked: 0.6 s after Medium, just over one 0.5 s scroll, the
        // highlight has wrapped to Easy.
        Until(() => Lit("Medium"));
        Game.Wait(0.6f);
        Assert.True(Lit("Easy"));
        // One step is enough for every planet to follow a changed high score. At 50 Hell unlocks;
        // at 10 Medium (25) and Hell (50) both lock again.
        GameManagerRender.HighScore.Score = 50;
        Engine.Step();
        Assert.True(Stars("Hell") == "50" && hell.CompareTag("MenuOption") && hell.GetComponent<Button>().enabled);
        GameManagerRender.HighScore.Score = 10;
        Engine.Step();
        Assert.Equal(("10/25", "10/50"), (Stars("Medium"), Stars("Hell")));
    }

    [Fact]
    public void TheColourBlindArrowsStepFromTheSavedMode()
    {
        // The mode loaded from the file is the starting point for the arrows. More from Tritanopia
        // wraps to None rather than stepping from a default.
        Start("ScrollTime=0.5\nColorBlindMode=Tritanopia");
        Pick("Settings");
        Pick("Colour Blind Mode");
        Pick("More");
        Assert.Equal(ColorBlindMode.None, Settings.ColorBlindMode);
    }
}
