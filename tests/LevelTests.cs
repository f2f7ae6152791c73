/*
 * Drives whole levels through the real scenes by pressing keys and letting time run, then checks
 * scene, component and private-field state. Play writes a settings file whose ScrollTime matches
 * Tick, starts the game and goes through the main menu; Enter then stores the scene's MapGenerator
 * and its PlayerRender in the static fields that the helpers and assertions read, so a test must
 * call Play or Enter before using them and again after any scene load. Hop turns one move into
 * three presses timed in ticks, and NextRoom and ToTheEscapeRoom are fixed runs of hops that reach
 * their goals only with this exact timing.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// G11-G21: the levels and the end screen, played from the main menu with the interaction key (Space)
/// and the menu key (Escape), with the scroll time set to 0.5 s in the player's saved settings.
/// </summary>
public class LevelTests
{
    /// <summary>
    /// Must equal the ScrollTime written by Play, since gauges and menu highlights step once per
    /// tick; waits use whole ticks plus a half so that each press falls midway between two steps
    /// rather than on one.
    /// </summary>
    private const float Tick = 0.5f;

    /// <summary>
    /// Set by Enter from the loaded level and left stale by any later scene load, which is why G11
    /// reads each reloaded map through Game.Find instead.
    /// </summary>
    private static PlayerRender player;
    private static MapGenerator map;

    // Starts the game, picks the planet highlighted after `planet` ticks and waits out the first fade.
    private static void Play(int planet = 0, string prefs = "")
    {
        // A new temporary file for each run, so no high score or setting carries over from another
        // test; the caller's lines follow ScrollTime, e.g. "HighScore=50" gives the two lines
        // ScrollTime=0.5 and HighScore=50.
        string file = Path.GetTempFileName();
        File.WriteAllText(file, "ScrollTime=0.5\n" + prefs);
        Game.Start(prefs: file);
        Pick(planet);
    }

    // In the main menu: Play, then the planet highlighted after `planet` ticks.
    private static void Pick(int planet)
    {
        Game.Wait(0.1f);
        Game.Press(KeyCode.Space);
        // Planet 2 waits 0.1 + 2.5 × 0.5 = 1.35 s: two highlight steps and half of a third.
        Game.Wait(0.1f + (planet + 0.5f) * Tick);
        Enter();
    }

    // Presses the highlighted button that starts a level (a planet, Replay) and waits out the first fade.
    private static void Enter()
    {
        // The 1.5 s covers the scene load and its first fade, after which the new scene's objects
        // can be found.
        Game.Press(KeyCode.Space);
        Game.Wait(1.5f);
        map = Game.Find<MapGenerator>();
        // The player is read from the map's private playerRender field rather than searched for.
        player = Report.Peek<PlayerRender>(map, "playerRender");
    }

    // Half a second at the start panel, its key, then the cutscene (1 s) until it shows the player: the
    // enemy, which patrols while the player is hidden, is then back near where it began (its beat takes 3 s).
    private static void Begin()
    {
        Game.Wait(0.5f);
        Game.Press(KeyCode.Space);
        Game.Wait(1.1f);
    }

    // One hop: the angle after `angle` ticks (30, 15, 0, 15, 30, 45, 60, ... 180), the force after
    // `force` ticks (4, 6, 8, 10, 12, 10, ...), then `after` seconds.
    private static void Hop(int angle, int force, float after = 3)
    {
        // The first press opens the angle stage, the second fixes the angle and opens the force
        // stage, the third launches; e.g. Hop(5, 3) waits 2.75 s, then 1.75 s, and fires at 45°
        // with force 10 before the 3 s wait.
        Game.Press(KeyCode.Space);
        Game.Wait(Tick * (angle + 0.5f));
        Game.Press(KeyCode.Space);
        Game.Wait(Tick * (force + 0.5f));
        Game.Press(KeyCode.Space);
        Game.Wait(after);
    }

    // From the spawn over the room's hazards to its right wall, then up through its gate.
    private static void NextRoom(bool over = true)
    {
        if (over)
        {
            // Hop(5, 3) is 45° at force 10, and the closing Hop(0, 3, 2.5f) is 30° at force 10.
            Hop(5, 3);
        }
        Hop(0, 3, 2.5f);
    }

    // Plays the Easy level from its start (or from the End Screen's Replay) to the escape room, collecting
    // all three, with extra short hops before the first gate.
    private static void ToTheEscapeRoom(int extraHops, bool replay = false)
    {
        // After a level ends, Enter presses the End Screen's highlighted Replay and so restarts
        // the same level; otherwise a fresh game is started.
        if (replay)
        {
            Enter();
        }
        else
        {
            Play();
        }
        Begin();
        // This hop and the NextRoom(false) below make the same first crossing as NextRoom(), with
        // the extra hops between them.
        Hop(5, 3);
        // Each extra hop is 30° at force 4 with 1.2 s to land and counts as a move: with 3 extra
        // hops the escape room is reached after 11 moves (G19), with none after 8.
        for (int i = 0; i < extraHops; i++)
        {
            Hop(0, 0, 1.2f);
        }
        NextRoom(false);
        // Its Hop(5, 3) in room 1 takes the first collectible, as in G15; the two 4 s hops take
        // the second in room 2 and the third in room 3, and the last NextRoom leaves through room
        // 3's gate.
        NextRoom();
        Hop(0, 0, 4);
        NextRoom(false);
        Hop(0, 0, 4);
        NextRoom(false);
    }

    // Runs frames until done (at most five seconds).
    private static void Until(Func<bool> done)
    {
        // 250 frames of 0.02 s make the five-second cap; it ends silently, so the assertion that
        // follows is what fails when the condition never comes true.
        for (int i = 0; i < 250 && !done(); i++)
        {
            Game.Wait(0.02f);
        }
    }

    // Runs frames until the map hides the player for a fade and shows it again.
    private static void WaitShown()
    {
        // Each wait has its own five-second cap, so the whole can take up to ten seconds.
        Until(() => !player.gameObject.activeSelf);
        Until(() => player.gameObject.activeSelf);
    }

    private static T Field<T>(object target, string name) => Report.Peek<T>(target, name);

    /// <summary>
    /// A world position, compared directly with the player's after a respawn or a room switch.
    /// </summary>
    private static Vector3 Spawn(int room) => map.SelectedRoomVariants[room].spawnPoint.position;

    /// <summary>
    /// Counts the health bar's children named as instantiated heart copies, so it follows the
    /// hearts shown rather than the health value.
    /// </summary>
    private static int Hearts => Field<HealthBarRender>(player, "healthBar").transform.Cast<Transform>().Count(t => t.name == "Heart(Clone)");

    /// <summary>
    /// Alphas are rounded to two places so that lit (1) and dimmed values compare exactly; G19
    /// expects 1, 1 and 0.2 for two stars.
    /// </summary>
    private static float[] Stars => Game.Find<EndScreenMenu>().GetComponentsInChildren<Image>().Where(i => i.name.StartsWith("Star")).Select(i => (float)Math.Round(i.color.a, 2)).ToArray();

    private static string EndText => Field<TMPro.TextMeshProUGUI>(Game.Find<EndScreen>(), "endStateText").text;

    /// <summary>
    /// Looked up under the room's own transform, so it is the gate of that room only.
    /// </summary>
    private static Transform Gate(int room) => map.SelectedRoomVariants[room].transform.Find("Next Room Gate");

    [Fact]
    public void G11_APlanetLoadsItsLevelWithFittingRoomsAndTheKeyStartsIt()
    {
        Play(2, "HighScore=50");
        AudioSource music = GameObject.FindGameObjectWithTag("Zounds").GetComponent<AudioSource>();
        // Planet 2 loads build index 3, with seven rooms chosen and the start panel waiting for
        // the key.
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(7, map.SelectedRoomVariants.Count);
        Assert.True(MenuContainerRender.MenuContainer.GetComponent<AudioSource>().isPlaying);
        Assert.Equal(MenuType.Pause, MenuContainerRender.Menu.Type);
        Assert.Equal("Game Music", music.clip.name);
        Assert.False(music.isPlaying);
        // The panel shows the sum of averageAmountOfMoves over every room but the first and last,
        // e.g. middle rooms of 2, 3, 1, 2 and 4 give "12".
        int needed = map.SelectedRoomVariants.Skip(1).Take(map.SelectedRoomVariants.Count - 2).Sum(r => r.averageAmountOfMoves);
        Assert.Equal(needed.ToString(), GameObject.Find("Start Panel/Moves Needed").GetComponent<Text>().text);
        Assert.False(GameManagerRender.Instance.CanInput);

        // The key starts the level: game music plays, the panel goes, the cutscene's Begin flag is
        // set and input opens with the player at room 0's spawn.
        Game.Press(KeyCode.Space);
        Assert.True(music.isPlaying);
        Assert.Null(GameObject.Find("Start Panel"));
        Assert.True(GameObject.Find("Cutscene").GetComponent<Animator>().GetBool("Begin"));
        Assert.True(GameManagerRender.Instance.CanInput);
        Assert.Equal(Spawn(0), player.transform.position);

        bool unfitPicked = false;
        // Thirty reloads check the choice: a room that does not fit all variants is never followed
        // by one in its variantsThatDoNotFit list, and unfitPicked shows an unfit first room came
        // up at least once.
        for (int i = 0; i < 30; i++)
        {
            SceneManager.LoadScene(3);
            // One 0.02 s frame is enough for the new MapGenerator to have chosen its rooms.
            Game.Wait(0.02f);
            var chosen = Game.Find<MapGenerator>().SelectedRoomVariants;
            unfitPicked |= !chosen[0].doesFitAllVariants;
            for (int r = 1; r < chosen.Count; r++)
            {
                Assert.True(chosen[r - 1].doesFitAllVariants || !chosen[r - 1].variantsThatDoNotFit.Contains(chosen[r]));
            }
        }
        Assert.True(unfitPicked);
    }

    [Fact]
    public void G12_TheGaugesAimAndTheThirdPressHops()
    {
        Play();
        Begin();
        Transform sprite = player.transform.Find("Sprite");
        Slider slider = player.GetComponentInChildren<Slider>();
        // The first press opens the angle stage at Angles[10] and shows the aim.
        Game.Press(KeyCode.Space);
        Assert.Equal(FiringState.ChooseAngle, Field<FiringState>(player, "firingState"));
        Assert.Equal(LevelScene.Angles[10], Field<float>(player, "chosenAngle"));
        Assert.True(player.transform.Find("Aim").gameObject.activeSelf);
        // 9.5 ticks reach the tenth step, 105°; past 90° the sprite faces the other way, with a y
        // angle of 180.
        Game.Wait(Tick * 9.5f);
        Assert.Equal(105f, Field<float>(player, "chosenAngle"));
        Assert.Equal(180f, sprite.localEulerAngles.y, 1);
        Game.Press(KeyCode.Escape);
        Assert.Equal(FiringState.Initial, Field<FiringState>(player, "firingState"));

        // Each stage entered again within one ScrollTime runs its gauge alone.
        Game.Press(KeyCode.Space);
        Assert.Equal(0f, sprite.localEulerAngles.y, 1);
        // 2.5 ticks stop at 0°, the third value of the angle cycle.
        Game.Wait(Tick * 2.5f);
        Assert.Equal(0f, Field<float>(player, "chosenAngle"));
        Game.Press(KeyCode.Space);
        // The force stage starts at Forces[0] and draws the trajectory; 4.5 ticks take the slider
        // to 12, the top of its 4 to 12 cycle.
        Assert.Equal(LevelScene.Forces[0], slider.value);
        Assert.Contains(player.transform.Cast<Transform>(), t => t.CompareTag("Trajectory"));
        Game.Wait(Tick * 4.5f);
        Assert.Equal(12f, slider.value);
        Assert.True(player.arrowMask.enabled);
        // Escape from the force stage returns to the angle stage and empties the slider.
        Game.Press(KeyCode.Escape);
        Assert.Equal(FiringState.ChooseAngle, Field<FiringState>(player, "firingState"));
        Assert.Equal(0f, slider.value);
        Game.Press(KeyCode.Space);
        Game.Wait(Tick * 2.5f);
        // Time stays stopped while a gauge runs.
        Assert.True(GameManagerRender.Instance.TimeStop);
        Game.Press(KeyCode.Space);

        // Force 8 after 2.5 ticks at 30° gives a launch of (8·cos 30°, 8·sin 30°), about (6.928,
        // 4.000).
        Vector2 launch = player.GetComponent<Rigidbody2D>().velocity;
        Assert.Equal(8 * MathF.Cos(MathF.PI / 6), launch.x, 3);
        Assert.Equal(8 * MathF.Sin(MathF.PI / 6), launch.y, 3);
        Assert.Contains(AudioSource.OneShots, c => c.name == "Jump");
        Assert.NotNull(Game.Find<DustParticleSystem>());
        Assert.Equal(0f, slider.value);
        Assert.False(player.transform.Find("Aim").gameObject.activeSelf);
        Game.Wait(0.4f);
        Assert.Equal("Jumps: 1", GameObject.Find("Main UI Canvas/Jump Text").GetComponent<Text>().text);
        Assert.DoesNotContain(player.transform.Cast<Transform>(), t => t.CompareTag("Trajectory"));
        Assert.False(GameManagerRender.Instance.TimeStop);
        // A press 0.4 s after the launch leaves the state at Initial instead of opening a new aim.
        Game.Press(KeyCode.Space);
        Assert.Equal(FiringState.Initial, Field<FiringState>(player, "firingState"));
    }

    [Fact]
    public void G13_APlanetInReachPullsByItsDistance()
    {
        Play();
        Begin();
        // 60° at force 10, checked from the moment of the launch.
        Hop(6, 3, 0);
        Vector3 planet = GameObject.FindGameObjectWithTag("Planet").transform.position;
        var body = player.GetComponent<Rigidbody2D>();
        bool near = false, far = false;
        // Within reach the expected pull is (1 − d/maxGravDist)·maxGravity toward the planet, and
        // zero beyond; e.g. at d = maxGravDist/4 it is three quarters of maxGravity.
        for (int i = 0; i < 100; i++)
        {
            Vector3 p = player.transform.position;
            Vector2 v = body.velocity, pull = Vector2.zero;
            float distance = Vector3.Distance(planet, p);
            if (distance <= player.maxGravDist)
            {
                pull = (Vector2)(planet - p).normalized * (1 - distance / player.maxGravDist) * player.maxGravity;
            }
            near |= distance < 3;
            far |= distance > player.maxGravDist;
            Game.Wait(0.02f);
            // The comparison stops once the vertical velocity reaches zero.
            if (body.velocity.y == 0)
            {
                break;
            }
            // The velocity change over the 0.02 s frame, less world gravity, is what the planet
            // added.
            Vector2 change = (body.velocity - v) / 0.02f - Physics2D.gravity;
            Assert.Equal(pull.x, change.x, 2);
            Assert.Equal(pull.y, change.y, 2);
        }
        // The flight must pass both within 3 units of the planet and beyond its reach, so both
        // branches were checked.
        Assert.True(near && far);
    }

    [Fact]
    public void G14_GatesSwitchRoomsAfterAFade()
    {
        Play();
        Begin();
        Hop(5, 3);
        // This hop reaches room 0's gate: 0.3 s later the player is hidden and input is off for
        // the fade.
        Hop(0, 3, 0.3f);
        Assert.False(player.gameObject.activeSelf);
        Assert.False(GameManagerRender.Instance.CanInput);
        WaitShown();
        // After the switch room 1 is current, room 0 is inactive and the player is at room 1's
        // spawn; input returns 1.1 s later.
        Assert.Equal(1, map.CurrentRoomIndex);
        Assert.Equal(Spawn(1), player.transform.position);
        Assert.False(map.SelectedRoomVariants[0].gameObject.activeSelf);
        Game.Wait(1.1f);
        Assert.True(GameManagerRender.Instance.CanInput);

        // 120° at force 8 leads back to room 0.
        Hop(10, 2, 0.3f);
        WaitShown();
        Assert.Equal(0, map.CurrentRoomIndex);
        Assert.Equal(Spawn(0), player.transform.position);
        // One fade a switch: once input is back, the menu key's pause keeps it off.
        Game.Wait(1.1f);
        Game.Press(KeyCode.Escape);
        Game.Wait(0.2f);
        Assert.False(GameManagerRender.Instance.CanInput);
    }

    [Fact]
    public void G15_CollectiblesAreTakenInOrderAndTheThirdOpensTheGate()
    {
        Play();
        Begin();
        // The prefab tags give the order in which the collectibles must be taken.
        string[] order = GameManagerRender.gameManager.collectiblePrefabs.Select(c => c.tag).ToArray();
        NextRoom();
        GameObject first = GameObject.FindGameObjectWithTag(order[0]);
        Assert.Equal(map.SelectedRoomVariants[1].transform, first.transform.parent);
        Hop(5, 3);
        Assert.Equal(1, player.Player.Collectibles);
        Assert.Contains(AudioSource.OneShots, c => c.name == "Pickup");
        Assert.True(first == null);
        // Its fill slot is 2 plus its place in Soil, Water, Wind, e.g. Water lights Out3/Fill3.
        int fill = 2 + Array.IndexOf(new[] { "Soil", "Water", "Wind" }, order[0]);
        Assert.True(GameObject.Find($"Main UI Canvas/UI Collectibles/Out{fill}/Fill{fill}").activeSelf);
        NextRoom(false);
        Hop(0, 0, 4);
        Assert.Equal(2, player.Player.Collectibles);
        NextRoom(false);

        // In room 3 the gate's collider is off and the closed gap and blocked sign show until the
        // third is taken; only that one is left there.
        Assert.Equal(3, map.CurrentRoomIndex);
        Assert.False(Gate(3).GetComponent<BoxCollider2D>().enabled);
        Assert.True(GameObject.FindGameObjectWithTag("ClosedGapTilemap").GetComponent<SpriteRenderer>().enabled);
        Assert.True(map.blockedEndSign.GetComponent<SpriteRenderer>().enabled);
        Assert.NotNull(GameObject.FindGameObjectWithTag(order[2]));
        Assert.Null(GameObject.FindGameObjectWithTag(order[1]));
        Hop(0, 0, 4);
        Assert.Equal(3, player.Player.Collectibles);
        Assert.True(Gate(3).GetComponent<BoxCollider2D>().enabled);
        Assert.False(map.blockedEndSign.GetComponent<SpriteRenderer>().enabled);
    }

    [Fact]
    public void G16_TheEnemyTheFallZoneAndSpikesEachCostALifeTheLastEndsTheLevel()
    {
        Play();
        Begin();
        // 30° at force 6 costs the first life.
        Hop(0, 1, 0);
        Until(() => player.Player.Health == 2);
        // A second hit while the player respawns costs nothing.
        player.TakeDamage();
        Game.Wait(2);
        Assert.Equal(2, player.Player.Health);
        Assert.Equal(2, Hearts);
        // After 4 s in all the player is back at room 0's spawn with input open.
        Game.Wait(2);
        Assert.Equal(Spawn(0), player.transform.position);
        Assert.True(GameManagerRender.Instance.CanInput);

        NextRoom();
        // 45° at force 4 with 5 s to recover costs the second life and respawns in room 1; the
        // next hop takes the last, which loads the End Screen as LevelFailed.
        Hop(5, 0, 5);
        Assert.Equal(1, Hearts);
        Assert.Equal(Spawn(1), player.transform.position);
        Hop(0, 2);
        Assert.Equal("End Screen", SceneManager.GetActiveScene().name);
        Assert.Equal(GameStatus.LevelFailed, GameManagerRender.Level.GameStatus);
        Assert.Equal("Game Over!", EndText);
    }

    [Fact]
    public void G17_ABouncePadPushesSidewaysAndLendsItsMaterialUntilLeft()
    {
        Play();
        Begin();
        Hop(5, 3, 0);
        var box = player.GetComponent<BoxCollider2D>();
        var body = player.GetComponent<Rigidbody2D>();
        float before = 0;
        // At most 150 frames (3 s) until the pad sets its material; before keeps the horizontal
        // velocity of the frame before contact.
        for (int i = 0; i < 150 && box.sharedMaterial == null; i++)
        {
            before = body.velocity.x;
            Game.Wait(0.02f);
        }
        Assert.Equal("Bounce", box.sharedMaterial.name);
        Assert.Equal(5, body.velocity.x - before, 3); // falling onto it on its way right: pushed right
        // Two seconds later the player has left the pad and the material is cleared.
        Game.Wait(2);
        Assert.Null(box.sharedMaterial);
    }

    [Fact]
    public void G18_TheButtonOpensTheCageAndStartsThePlatformsWhileEnemiesPatrol()
    {
        Play();
        Begin();
        Enemy enemy = Game.Find<Enemy>();
        float start = enemy.transform.position.x, most = start;
        // The enemy stays put for the first second and moves only after the hop.
        Game.Wait(1);
        Assert.Equal(start, enemy.transform.position.x);
        Hop(5, 3, 0);
        // Over 2 s it reaches 1.5 to 1.6 right of its initialPosition and turns back.
        for (int i = 0; i < 100; i++)
        {
            Game.Wait(0.02f);
            most = Math.Max(most, enemy.transform.position.x);
        }
        float home = Field<Vector3>(enemy, "initialPosition").x;
        Assert.InRange(most, home + 1.5f, home + 1.6f);
        Assert.True(enemy.transform.position.x < most);
        Game.Wait(2);
        // Through the gate to room 1, then on to room 2.
        Hop(0, 3, 2.5f);
        NextRoom();

        var cage = Game.Find<CageRender>();
        var platform = Game.Find<MovingPlatform>();
        var lift = Game.Find<MovingPlatformVertical>();
        Vector3 at = platform.transform.position, liftAt = lift.transform.position;
        Assert.True(cage.GetComponent<Collider2D>().enabled);
        // The landing parents the player to the platform and turns the cage's collider off while
        // the platform has not moved yet.
        Hop(0, 0, 0);
        Until(() => player.transform.parent == platform.transform);
        Assert.Equal(platform.transform, player.transform.parent);
        Assert.False(cage.GetComponent<Collider2D>().enabled);
        Assert.Equal(at, platform.transform.position);
        // 3 s later the player is off the platform; the cage stays open with SwitchCount 0.
        Game.Wait(3);
        Assert.Null(player.transform.parent);
        Assert.Equal(0, cage.SwitchCount);
        Assert.False(cage.GetComponent<Collider2D>().enabled);

        // 135° at force 10; within 1.2 s the platform has gone over 0.5 right and turned back, and
        // the lift has risen over 1.
        Hop(11, 3, 0);
        float right = at.x, top = liftAt.y;
        for (int i = 0; i < 60; i++)
        {
            Game.Wait(0.02f);
            right = Math.Max(right, platform.transform.position.x);
            top = Math.Max(top, lift.transform.position.y);
        }
        Assert.True(right > at.x + 0.5f && platform.transform.position.x < right);
        Assert.True(top > liftAt.y + 1);
        // The lift then stands still: the same position 1 s apart.
        Game.Wait(1.5f);
        Vector3 stood = lift.transform.position;
        Game.Wait(1);
        Assert.Equal(stood, lift.transform.position);
    }

    [Fact]
    public void G19_EscapingWithThreeCollectiblesScoresStarsByTheMoves()
    {
        ToTheEscapeRoom(3);
        // 11 moves give two stars; the escape hop itself is not counted.
        Assert.Equal(11, MapGenerator.amountOfMoves);
        Hop(0, 0);

        Assert.Equal("End Screen", SceneManager.GetActiveScene().name);
        Assert.Equal("Congratulations! Level Passed!", EndText);
        // The high score becomes 2 and is saved under HighScore.
        Assert.Equal(2, GameManagerRender.HighScore.Score);
        Assert.Equal(2, PlayerPrefs.GetInt("HighScore"));
        var menu = Game.Find<EndScreenMenu>();
        Assert.Equal("11", Field<Text>(menu, "score").text);
        Assert.Equal(new[] { 1f, 1f, 0.2f }, Stars);
    }

    // The other bands of the same rule: less than 2 moves over the average earn 3 stars, more than 5 earn 1
    // (hops in the last room are not counted). The second pass comes after Replay in the same run: its End
    // menu shows its own stars (G20) and the high score grows by them.
    [Fact]
    public void TheStarsFollowTheMovesOverTheAverage()
    {
        int score = 0;
        foreach (var (over, stars) in new[] { (6, 1), (1, 3) })
        {
            // The second pass, with score above 0, replays from the End Screen.
            ToTheEscapeRoom(0, score > 0);
            // Moves are set to the average over RoomsForCalculatingMoves plus over before the
            // escape hop: 6 over gives 1 star, 1 over gives 3.
            MapGenerator.amountOfMoves = map.RoomsForCalculatingMoves.Sum(r => r.averageAmountOfMoves) + over;
            Hop(0, 0, 0);
            Until(() => Game.Find<EndScreen>() != null);

            Assert.Equal("Congratulations! Level Passed!", EndText);
            // score carries the running total, so the high score is 1 after the first pass and 4
            // after the second.
            Assert.Equal((stars, score += stars), (EndScreenMenu.amountOfStarsToDisplay, GameManagerRender.HighScore.Score));
            Assert.Equal(stars, Stars.Count(a => a == 1));
        }
    }

    [Fact]
    public void G20_TheEndScreenReplaysTheLevelOrGoesBackToTheMainMenu()
    {
        Play();
        Begin();
        for (int i = 0; i < 3; i++)
        {
            // Three 30° hops at force 6 each cost a life; the last waits 0 so Until catches the
            // End Screen.
            Hop(0, 1, i < 2 ? 4 : 0);
        }
        Until(() => Game.Find<EndScreen>() != null);
        Game.Wait(0.1f);
        Assert.Equal("Game Over!", EndText);
        var menu = Game.Find<EndScreenMenu>();
        Assert.Equal(MenuType.End, MenuContainerRender.Menu.Type);
        // On a fail the End menu is 350 high and its score text is disabled.
        Assert.Equal(350, ((RectTransform)menu.transform).sizeDelta.y);
        Assert.False(Field<Text>(menu, "score").enabled);
        // Replay reloads the level at build index 1 with the jump count back to 0.
        Enter();
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal("Jumps: 0", GameObject.Find("Main UI Canvas/Jump Text").GetComponent<Text>().text);

        Begin();
        for (int i = 0; i < 3; i++)
        {
            Hop(0, 1, i < 2 ? 4 : 0);
        }
        Until(() => Game.Find<EndScreen>() != null);
        // 1.5 ticks move the highlight one step, from Replay to the button that returns to the
        // main menu.
        Game.Wait(Tick * 1.5f);
        Game.Press(KeyCode.Space);
        Game.Wait(0.1f);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        AudioSource music = GameObject.FindGameObjectWithTag("Zounds").GetComponent<AudioSource>();
        Assert.Equal("Menu Music", music.clip.name);
        Assert.True(music.isPlaying);
        // After the return there is one MusicManager and one MenuContainerRender, not duplicates.
        Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(MusicManager)));
        Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(MenuContainerRender)));
    }

    [Fact]
    public void G21_TheMenuKeyPausesAndThePauseMenuWorks()
    {
        Play();
        Begin();
        GameObject pause = MenuContainerRender.MenuContainer.transform.Find("Pause Menu").gameObject;
        // Escape opens the pause menu, closes input and stops time.
        Game.Press(KeyCode.Escape);
        Assert.True(pause.activeInHierarchy);
        Assert.False(GameManagerRender.Instance.CanInput);
        Assert.True(GameManagerRender.Instance.TimeStop);
        Game.Wait(0.1f);
        // Space on the first item resumes, and that press does not start an aim.
        Game.Press(KeyCode.Space);
        Game.Wait(0.1f);
        Assert.False(MenuContainerRender.Menu.IsOpen);
        Assert.True(GameManagerRender.Instance.CanInput);
        Assert.Equal(FiringState.Initial, Field<FiringState>(player, "firingState"));

        Game.Press(KeyCode.Escape);
        // 1.5 ticks select Settings, whose Key Remap panel is hidden; 5.5 ticks then reach the
        // item that returns to the pause menu.
        Game.Wait(Tick * 1.5f);
        Game.Press(KeyCode.Space);
        Game.Wait(0.1f);
        Transform settings = MenuContainerRender.MenuContainer.transform.Find("Settings Menu");
        Assert.True(settings.gameObject.activeInHierarchy);
        Assert.False(settings.Find("Key Remap").gameObject.activeSelf);
        Game.Wait(Tick * 5.5f);
        Game.Press(KeyCode.Space);
        Game.Wait(0.1f);
        Assert.True(pause.activeInHierarchy);
        // 1.5 ticks then select the item that loads the main menu, scene 0.
        Game.Wait(Tick * 1.5f);
        Game.Press(KeyCode.Space);
        Game.Wait(0.1f);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);

        Pick(0);
        Begin();
        Game.Press(KeyCode.Escape);
        // Back in a level, 3.5 ticks select the item that quits the application.
        Game.Wait(Tick * 3.5f);
        Game.Press(KeyCode.Space);
        Game.Wait(0.1f);
        Assert.True(Application.HasQuit);
    }
}
