/*
 * These tests play the mobile build through simulated touches, given as pixel offsets from (960,
 * 540). Each `Touch` sets one touch and advances exactly one frame, so tests can check state frame
 * by frame. `Start` clears the static settings, starts the game and re-finds the player and the
 * map generator. `Pass` strings three shots into a full run to the end screen. Private fields such
 * as `chosenAngle` and `endStateText` are read through `Report.Peek`.
 */
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// M1–M8: the mobile build played with drags (touches, screen pixels; the screen's centre is the
/// world's origin, 100 px a unit) on the example's level: spawn (-5, -3), ceiling spikes above it,
/// the pit to the left, bounce pad, collectible and gate to the right.
/// </summary>
public class MobileTests
{
    /// <summary>
    /// Reassigned on each `Start`. M7 also re-finds both after replaying, because the reloaded
    /// scene holds new objects.
    /// </summary>
    private PlayerRenderMobile player;
    private MapGeneratorMobile map;

    // A fresh start, as a new process: the settings are made anew.
    private void Start()
    {
        // `Settings` is static, so without this reset a value changed by an earlier test, such as
        // M4's sound volume of 2, would carry over.
        GameManagerRenderMobile.Settings = null;
        Game.Start(mobile: true);
        player = Game.Find<PlayerRenderMobile>();
        map = Game.Find<MapGeneratorMobile>();
    }

    private static void Touch(TouchPhase phase, float dx, float dy)
    {
        Input.SetTouch(new Vector2(960 + dx, 540 + dy), phase);
        Engine.Step();
    }

    // Presses at the screen's centre, drags by (dx, dy) pixels (two frames: the first drag frame of a
    // game snaps the marker to the full distance) and lets go.
    private static void Shoot(float dx, float dy)
    {
        // The shot is fired with the aim set by the last Moved frame; the Ended frame repeats the
        // same offset.
        Touch(TouchPhase.Began, 0, 0);
        Touch(TouchPhase.Moved, dx, dy);
        Touch(TouchPhase.Moved, dx, dy);
        Touch(TouchPhase.Ended, dx, dy);
    }

    /// <summary>
    /// The cap here is 500 frames. The final `Assert.True` fails the test if `done` never held.
    /// </summary>
    private static void Until(Func<bool> done)
    {
        for (int i = 0; i < 500 && !done(); i++)
        {
            Engine.Step();
        }
        Assert.True(done());
    }

    /// <summary>
    /// Counts only the heart clones directly under the Health Bar. If the canvas path is missing,
    /// `GameObject.Find` returns null and the count throws.
    /// </summary>
    private static int Hearts => GameObject.Find("Main UI Canvas/Health Bar").transform.Cast<Transform>().Count(t => t.name == "Heart(Clone)");

    /// <summary>
    /// Counts root-level marker sprites only. M2 checks separately for the marker that is parented
    /// to the player.
    /// </summary>
    private static int Markers =>
        Object.FindObjectsOfType(typeof(SpriteRenderer)).Cast<SpriteRenderer>().Count(s => s.name == "linecurve(Clone)" && !s.transform.parent);

    private static string EndText => Report.Peek<TextMeshProUGUI>(Game.Find<EndScreenMobile>(), "endStateText").text;

    private void Pass()
    {
        // Shot 1 reaches room 1's gate and the 2 s wait covers the fade. Shot 2, straight up,
        // reaches room 2's gate. Shot 3 reaches the escape point, which loads scene 1.
        Shoot(-120, -40);
        Until(() => map.currentRoomIndex == 1);
        Game.Wait(2);
        Shoot(0, -300);
        Until(() => map.currentRoomIndex == 2);
        Game.Wait(2.5f);
        Shoot(-120, -40);
        Until(() => SceneManager.GetActiveScene().buildIndex == 1);
    }

    [Fact]
    public void M1_StartShowsTheFirstRoomWithThePlayerAtItsSpawnAndThreeHearts()
    {
        Start();
        Assert.Equal(0, GameManagerRenderMobile.Level.SceneIndex);
        Assert.Equal(4, GameManagerRenderMobile.Settings.SoundEffectsVolume);
        // The three collectible prefabs are compared after sorting by name, so their order in
        // `collec` does not matter.
        Assert.Equal(new[] { "Soil", "Water", "Wind" }, GameManagerRenderMobile.gameManager.collec.Select(c => c.name).OrderBy(n => n));
        Assert.Equal(3, map.selectedRoomVariants.Count);
        Assert.Same(map.selectedRoomVariants[0], map.currentRoom);
        Assert.True(map.currentRoom.gameObject.activeSelf);
        // Only the first selected variant is active at the start; the other two stay hidden until
        // their rooms are entered.
        Assert.DoesNotContain(map.selectedRoomVariants.Skip(1), v => v.gameObject.activeSelf);
        Assert.Equal(new Vector3(-5, -3, 0), player.transform.position);
        Assert.Equal(3, Hearts);
        Assert.Equal(3, player.player.Health);
    }

    [Fact]
    public void M2_DragAimsAwayFromTheDragAndReleaseShoots()
    {
        Start();
        Touch(TouchPhase.Began, 0, 0);
        // A press on the ground shows two root markers and a line, opens the player UI and stops
        // time.
        Assert.Equal(2, Markers);
        Assert.NotNull(Object.FindObjectsOfType(typeof(LineRenderer)).SingleOrDefault());
        Assert.True(player.playerUI.activeSelf);
        Assert.True(GameManagerRenderMobile.Instance.TimeStop);
        Touch(TouchPhase.Moved, -120, -40);
        Touch(TouchPhase.Moved, -120, -40);
        // A drag of (−120, −40) px is (−1.2, −0.4) units. The aim points the opposite way, so the
        // angle is atan(0.4/1.2) ≈ 18.43°. The length is √1.6 ≈ 1.265, and times 10/3 that gives a
        // force of ≈ 4.22.
        Assert.Equal(18.43f, Report.Peek<float>(player, "chosenAngle"), 0.01f);
        Assert.Equal(10f / 3f * MathF.Sqrt(1.6f), Report.Peek<float>(player, "chosenForce"), 0.01f);
        Assert.Contains(player.transform.Cast<Transform>(), t => t.name == "linecurve(Clone)");
        // Too far: the marker stays at maxAimDistance and the force at maxForce; too flat: the angle holds.
        Touch(TouchPhase.Moved, -600, -200);
        // 600 and 200 px make about 6.32 units, and the force stops at 10.
        Assert.Equal(10f, Report.Peek<float>(player, "chosenForce"), 0.01f);
        // A flat drag would give 0°, but the angle stays within 15°–165°.
        Touch(TouchPhase.Moved, -600, 0);
        Assert.InRange(Report.Peek<float>(player, "chosenAngle"), 15f, 165f);
        // The angle is read before release, because the launch velocity is derived from it.
        float angle = Report.Peek<float>(player, "chosenAngle") * Mathf.Deg2Rad;
        Touch(TouchPhase.Ended, -600, 0);
        Assert.Equal(0, Markers);
        Assert.DoesNotContain(player.transform.Cast<Transform>(), t => t.name == "linecurve(Clone)");
        Assert.False(player.playerUI.activeSelf);
        Assert.False(GameManagerRenderMobile.Instance.TimeStop);
        Vector2 v = player.GetComponent<Rigidbody2D>().velocity;
        // Release sets the velocity to force × (cos, sin) of the angle, with the force held at 10.
        Assert.Equal(10 * MathF.Cos(angle), v.x, 0.01f);
        Assert.Equal(10 * MathF.Sin(angle), v.y, 0.01f);
    }

    [Fact]
    public void M3_GatesSwitchRoomsAfterAFadeWithInputOff()
    {
        Start();
        Shoot(-120, -40);
        Until(() => map.currentRoomIndex == 1);
        // While the room switches, input is off and the player is hidden; the 2.1 s wait outlasts
        // the fade.
        Assert.False(GameManagerRenderMobile.Instance.CanInput);
        Assert.False(player.gameObject.activeSelf);
        Game.Wait(2.1f);
        Assert.True(GameManagerRenderMobile.Instance.CanInput);
        Assert.Equal("Room 2", map.currentRoom.transform.parent.name);
        Assert.False(map.selectedRoomVariants[0].gameObject.activeSelf);
        // Back over the ledge into the previous-room gate.
        Shoot(300, -300);
        Until(() => map.currentRoomIndex == 0);
        Game.Wait(2.1f);
        Assert.Same(map.selectedRoomVariants[0], map.currentRoom);
        Assert.True(map.currentRoom.gameObject.activeSelf);
        Assert.True(player.gameObject.activeSelf);
    }

    [Fact]
    public void M4_TheRoomsSpawnerPlacesTheNextCollectibleAndTouchingCollectsIt()
    {
        Start();
        // One extra frame lets the room's spawner place its collectible.
        Engine.Step();
        var first = Game.Find<CollectibleRenderMobile>();
        var audio = GameObject.Find("AudioManager").GetComponent<AudioSource>();
        GameManagerRenderMobile.Settings.SoundEffectsVolume = 2;
        // The `AudioManager` source follows the setting one frame later: level 2 gives 0.5.
        Engine.Step();
        Assert.Equal(0.5f, audio.volume);
        Assert.Equal(GameManagerRenderMobile.gameManager.collec[0].name + "(Clone)", first.name);
        Assert.Same(map.currentRoom.transform, first.transform.parent);
        // Spawning the first collectible advances `collecIndex` to 1.
        Assert.Equal(1, GameManagerRenderMobile.gameManager.collecIndex);
        Shoot(-120, -40);
        Until(() => player.player.Collectibles == 1);
        Assert.True(audio.isPlaying);
        Engine.Step();
        // Unity's overloaded bool on the destroyed object is false one frame after it is
        // collected.
        Assert.False(first);
    }

    [Fact]
    public void M5_SpikesAndTheFallZoneCostALifeAndTheLastEndsTheGame()
    {
        Start();
        // A drag straight down shoots straight up into the ceiling spikes. After the 2.1 s wait
        // the player is back at (−5, −3).
        Shoot(0, -300);
        Until(() => Hearts == 2);
        Game.Wait(2.1f);
        Assert.Equal(-5, player.transform.position.x, 0.01f);
        Assert.Equal(-3, player.transform.position.y, 0.01f);
        // A drag of (200, −200) aims up and to the left, into the pit.
        Shoot(200, -200);
        Until(() => Hearts == 1);
        Game.Wait(2.1f);
        Shoot(0, -300);
        // The third hit, with no hearts left, loads scene 1 showing Game Over and resets
        // `collecIndex` to 0.
        Until(() => SceneManager.GetActiveScene().buildIndex == 1);
        Assert.Equal("Game Over!", EndText);
        Assert.Equal(0, GameManagerRenderMobile.gameManager.collecIndex);
    }

    [Fact]
    public void M6_TheEscapePointWithThreeCollectiblesPassesTheLevel()
    {
        Start();
        Pass();
        Assert.Equal("End Screen", SceneManager.GetActiveScene().name);
        Assert.Equal("Congratulations! Level Passed!", EndText);
    }

    [Fact]
    public void M7_ATouchBeganOnTheEndScreenReplays()
    {
        Start();
        Pass();
        // A Moved touch on the end screen does not replay; only a Began touch reloads scene 0.
        Touch(TouchPhase.Moved, 0, 0);
        Engine.Step();
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Touch(TouchPhase.Began, 0, 0);
        Engine.Step();
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        player = Game.Find<PlayerRenderMobile>();
        map = Game.Find<MapGeneratorMobile>();
        Assert.Equal(3, player.player.Health);
        Pass();
        Assert.Equal("Congratulations! Level Passed!", EndText);
    }

    [Fact]
    public void M8_TheBouncePadPushesSidewaysAndLendsItsMaterialUntilLeft()
    {
        Start();
        Shoot(-100, -100); // falls onto the pad on its way right
        var box = player.GetComponent<BoxCollider2D>();
        float before = player.GetComponent<Rigidbody2D>().velocity.x;
        // Touching the pad lends its Bounce material and adds 5 to x velocity. The material is
        // cleared once the player has left the pad, by which point the player is right of x = −2.
        Until(() => box.sharedMaterial != null);
        Assert.Equal("Bounce", box.sharedMaterial.name);
        Assert.Equal(before + 5, player.GetComponent<Rigidbody2D>().velocity.x, 0.01f);
        Until(() => box.sharedMaterial == null);
        Assert.True(player.transform.position.x > -2);
    }

    [Fact]
    public void NoVariantFollowsOneItDoesNotFit()
    {
        bool seen = false;
        // Thirty fresh starts must show variant A for room 1 at least once, so that the pairing
        // check is actually exercised.
        for (int i = 0; i < 30; i++)
        {
            Start();
            seen |= map.selectedRoomVariants[0].name == "Room 1 A";
            Assert.False(map.selectedRoomVariants[0].name == "Room 1 A" && map.selectedRoomVariants[1].name == "Room 2 B");
        }
        Assert.True(seen);
    }

    [Fact]
    public void APressInTheAirDoesNothing()
    {
        Start();
        Shoot(0, -300);
        // After 0.3 s the player is still in the air, so a press there must not aim or stop time.
        Game.Wait(0.3f);
        Touch(TouchPhase.Began, 0, 0);
        Assert.Equal(0, Markers);
        Assert.False(GameManagerRenderMobile.Instance.TimeStop);
        // Nor do its drag and release on the ground, a touch's or the mouse's.
        Input.SetMouse(new Vector3(960, 540), true);
        Until(() => Report.Peek<bool>(player, "isGrounded"));
        Game.Wait(0.5f);
        Touch(TouchPhase.Moved, -120, -40);
        Assert.DoesNotContain(player.transform.Cast<Transform>(), t => t.name == "linecurve(Clone)");
        Touch(TouchPhase.Ended, 0, 0);
        Input.SetMouse(new Vector3(960, 540), false);
        Engine.Step();
        Assert.Equal(0, player.GetComponent<Rigidbody2D>().velocity.y, 0.01f);
        // A tap on the ground does not repeat the last shot.
        Touch(TouchPhase.Began, 0, 0);
        Touch(TouchPhase.Ended, 0, 0);
        Engine.Step();
        Assert.Equal(0, player.GetComponent<Rigidbody2D>().velocity.y, 0.01f);
    }

    // A touch that the device also reports as the mouse's button is taken once; with no touch down, the mouse aims.
    [Fact]
    public void ATouchIsTakenOnceAndTheMouseAimsAfterIt()
    {
        Start();
        // A touch that comes with the mouse button held yields one set of markers (2), not two.
        Input.SetMouse(new Vector3(960, 540), true);
        Touch(TouchPhase.Began, 0, 0);
        Assert.Equal(2, Markers);
        Input.SetMouse(new Vector3(960, 540), false);
        Touch(TouchPhase.Ended, 0, 0);
        Input.SetMouse(new Vector3(960, 540), true);
        Engine.Step();
        // The mouse alone aims once no touch is down: (840, 500) is the same (−120, −40) offset as
        // in M2, so the angle is again 18.43°.
        Input.SetMouse(new Vector3(840, 500), true);
        Engine.Step();
        Engine.Step();
        Assert.Equal(18.43f, Report.Peek<float>(player, "chosenAngle"), 0.01f);
    }
}
