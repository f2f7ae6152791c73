using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// G22–G25 and G18's rock: the example's Multiplayer scene (scene 4) played with the axis and the Grab
/// button, the levels' scenery, the cutscene and the walkers, and the editor aid (its select command)
/// seen in it.
/// </summary>
public class MultiplayerTests
{
    private static float R(float v) => MathF.Round(v, 3);

    // Picks Multiplayer from the main menu (scroll time 0.5 s) and waits out the first fade.
    private static MapGenerator ToMultiplayer(string prefs = "")
    {
        string path = Path.GetTempFileName();
        File.WriteAllText(path, "ScrollTime=0.5\n" + prefs);
        Game.Start(prefs: path);
        Game.Wait(0.5f);
        Game.Press(KeyCode.Space);
        Game.Wait(1.1f);
        return Game.Find<MapGenerator>();
    }

    // Player 2 walks right from its spawn until the obstacle stops it, and grabs it.
    private static Transform WalkToTheObstacleAndGrab(Transform p2)
    {
        Input.SetAxis("Horizontal", 1);
        Game.Wait(0.3f);
        Assert.False(GameManagerRender.Instance.TimeStop);
        Input.SetAxis("Horizontal", 0);
        Input.SetButton("Grab", true);
        Engine.Step();
        Assert.Equal(6f, R(p2.position.x));
        return p2.Cast<Transform>().Single(t => t.name == "Rock");
    }

    [Fact]
    public void G22_PlayerTwoTurnsRespawnsAtItsSpawnGrabsAndCarriesSlower()
    {
        MapGenerator map = ToMultiplayer();
        RoomVariant room = map.SelectedRoomVariants[0];
        Transform p2 = map.player2Render.transform;
        AudioSource music = GameObject.FindGameObjectWithTag("Zounds").GetComponent<AudioSource>();
        Assert.Equal((4, "Game Music", true, true), (SceneManager.GetActiveScene().buildIndex, music.clip.name, music.isPlaying,
            GameObject.Find("Cutscene").GetComponent<Animator>().GetBool("Begin")));
        Assert.Equal((room.spawnPoint.position, room.spawnPointMP.position), (Game.Find<PlayerRender>().transform.position, p2.position));
        Assert.True(GameManagerRender.Instance.TimeStop);

        // With player 1 grounded, the enemy walks while player 2 walks and stands while it stands.
        Transform enemy = room.GetComponentInChildren<Enemy>().transform;
        Vector3 at = enemy.position;
        Input.SetAxis("Horizontal", -1);
        Engine.Step();
        Assert.Equal((5.3f, -1f), (R(p2.position.x), p2.localScale.x));
        Assert.NotEqual(at, enemy.position);
        at = enemy.position;
        Input.SetAxis("Horizontal", 0);
        Engine.Step();
        Assert.Equal(at, enemy.position);
        Game.Find<PlayerRender>().TakeDamage(); // as spikes, an enemy or a fall zone do
        Game.Wait(1.1f);
        Assert.Equal(room.spawnPointMP.position, p2.position);

        Transform obstacle = WalkToTheObstacleAndGrab(p2);
        Assert.Equal(1f, p2.localScale.x);
        Assert.True(GameManagerRender.Instance.TimeStop);

        Input.SetAxis("Horizontal", -1);
        Game.Wait(0.1f);
        Assert.Equal((5.333f, 6.333f, 1f), (R(p2.position.x), R(obstacle.position.x), p2.localScale.x)); // 0.133 a frame
        Input.SetAxis("Horizontal", 0);
        Input.SetButton("Grab", false);
        Engine.Step();
        Input.SetAxis("Horizontal", 1);
        Engine.Step();
        Assert.Equal(5.533f, R(p2.position.x)); // let go: back to 0.2 a frame
    }

    // Letting go leaves the obstacle in its room: held for a frame (once held, the hit's parent is player 2
    // itself), and once carried into the enemy, onto which it rides up, out of the grab ray.
    [Fact]
    public void LettingGoLeavesTheObstacleInItsRoom()
    {
        MapGenerator map = ToMultiplayer();
        Transform room = map.SelectedRoomVariants[0].transform, p2 = map.player2Render.transform;
        Transform obstacle = WalkToTheObstacleAndGrab(p2);
        Input.SetButton("Grab", false);
        Engine.Step();
        Assert.Equal(room.name, obstacle.parent.name);

        Input.SetButton("Grab", true);
        Input.SetAxis("Horizontal", 1);
        for (int i = 0; i < 50 && obstacle.position.y < 1.5f; i++)
        {
            Engine.Step();
        }
        Input.SetAxis("Horizontal", 0);
        Input.SetButton("Grab", false);
        Engine.Step();
        Assert.Equal((1.5f, room.name), (R(obstacle.position.y), obstacle.parent.name));
    }

    // G18 in the switch room: player 2 carries the rock from right of the pressure button onto it and lets go.
    [Fact]
    public void G18_ARockLeftOnTheButtonHoldsItOpensTheCageAndStartsThePlatforms()
    {
        MapGenerator map = ToMultiplayer();
        map.StartCoroutine(map.SwitchRoom(2)); // as the next-room gates do
        Game.Wait(2.1f);
        var (cage, platform) = (Game.Find<CageRender>(), Game.Find<MovingPlatform>());
        Vector3 at = platform.transform.position;
        Input.SetAxis("Horizontal", 1);
        Game.Wait(0.4f);
        Input.SetAxis("Horizontal", 0);
        Input.SetButton("Grab", true);
        Engine.Step();
        Input.SetAxis("Horizontal", -1);
        Game.Wait(0.3f);
        Input.SetAxis("Horizontal", 0);
        Input.SetButton("Grab", false);
        Game.Press(KeyCode.Space); // player 1 hops (30°, force 10), so time runs
        Game.Press(KeyCode.Space);
        Game.Wait(1.75f);
        Game.Press(KeyCode.Space);
        Game.Wait(0.5f);
        Assert.Equal((false, 1), (cage.GetComponent<Collider2D>().enabled, cage.SwitchCount));
        Assert.NotEqual(at, platform.transform.position);
    }

    [Fact]
    public void G23_SceneryShowsTheModesBackgroundShiftsAgainstTheCameraAndHangsOnIt()
    {
        ToMultiplayer("ColorBlindMode=Tritanopia");
        Transform camera = Camera.main.transform;
        var background = (BackgroundColorBlindMode)Assert.Single(Object.FindObjectsOfType(typeof(BackgroundColorBlindMode)));
        Assert.Equal(ColorBlindMode.Tritanopia, background.colorBlindMode);
        Assert.Equal(Game.Find<PlayerRender>().transform.position + new Vector3(0, 0, -10), camera.position);
        // The camera went from x 0 to the player's 4 once: each layer moved back 2% of 4 × its parallax scale (−z).
        Assert.Equal((-0.16f, -0.08f), (R(background.transform.position.x), R(GameObject.Find("Clouds").transform.position.x)));

        SpriteCycle strip = Game.Find<SpriteCycle>();
        Assert.Equal(new[] { 2f, 12f, 22f }, strip.spriteRenderers.Select(s => R(s.transform.localPosition.x)));
        Assert.Equal(0.1f, R(strip.transform.localPosition.y));
        strip.position = -15;
        Assert.Equal(new[] { 15f, -5f, 5f }, strip.spriteRenderers.Select(s => R(s.transform.localPosition.x)));

        Transform back = GameObject.Find("Static Background").transform, sun = GameObject.Find("Sun").transform;
        Assert.Equal((camera, new Vector3(0, 0, 20), camera, new Vector3(0, 2.8f, 20)), (back.parent, back.localPosition, sun.parent, sun.localPosition));
    }

    [Fact]
    public void G24_TheCutsceneHidesThePlayersUntilItsEventAndTheWalkersMove()
    {
        // Easy: the player that the map spawned stays hidden at the start panel and through the cutscene.
        Game.Start();
        Game.Wait(1);
        Game.Press(KeyCode.Space);
        Game.Wait(1);
        Game.Press(KeyCode.Space);
        Game.Wait(2);
        Animator cutscene = GameObject.Find("Cutscene").GetComponent<Animator>();
        GameObject player = Report.Peek<PlayerRender>(Game.Find<MapGenerator>(), "playerRender").gameObject;
        Game.Press(KeyCode.Space);
        Game.Wait(0.9f);
        Assert.Equal((false, true, false), (player.activeSelf, cutscene.GetBool("Begin"), cutscene.GetBool("Started")));
        Game.Wait(0.2f);
        Assert.Equal((true, true), (player.activeSelf, cutscene.GetBool("Started")));

        // Multiplayer: both players, spawned, are shown by the cutscene's event; player 2 jumps from the floor.
        MapGenerator map = ToMultiplayer();
        Transform p2 = map.player2Render.transform;
        Assert.True(Report.Peek<PlayerRender>(map, "playerRender").gameObject.activeInHierarchy && p2.gameObject.activeInHierarchy);
        Input.SetButton("Jump", true);
        Engine.Step();
        Assert.Equal(5f, R(p2.GetComponent<Rigidbody2D>().velocity.y));

        // CharacterMotion and DELET, on their smallest setups (no object of a scene fits them), and
        // Player2Manager's own walk (0 in the scene).
        Engine.Reset();
        GameObject walker = new GameObject("Walker");
        Animator anim = walker.AddComponent<Animator>();
        walker.AddComponent<CharacterMotion>();
        GameObject hero = new GameObject("Hero") { tag = "Player" };
        hero.AddComponent<Rigidbody2D>().gravityScale = 0;
        CapsuleCollider2D capsule = hero.AddComponent<CapsuleCollider2D>();
        GameObject delet = new GameObject("DELET");
        delet.AddComponent<BoxCollider2D>().isTrigger = true;
        delet.AddComponent<DELET>();
        Transform manager = new GameObject("Player2Manager").AddComponent<Player2Manager>().transform; // walks 10 a second
        Input.SetAxis("Horizontal", -0.6f);
        Engine.Step();
        Assert.Equal((180f, 0.6f, false), (MathF.Round(walker.transform.localEulerAngles.y), anim.GetFloat("Forward"), capsule.enabled));
        Assert.Equal(-0.12f, R(manager.position.x));
    }

    [Fact]
    public void G25_EditorDrawsTheEnemysAndTheLiftsRangeAsAHalfTransparentRedBox()
    {
        MapGenerator map = ToMultiplayer();
        Enemy enemy = Game.Find<Enemy>().Set("leftLimit", -1f, "rightLimit", 3f);
        Vector3 p = Report.Peek<Vector3>(enemy, "initialPosition");
        Assert.Equal((R(p.x + 1), R(p.y - 0.5f + 0.174f), 5f, 0.35f), Select("Enemy")); // sprite 1 × 1
        map.StartCoroutine(map.SwitchRoom(2)); // as the next-room gates do
        Game.Wait(2.1f);
        MovingPlatformVertical lift = Game.Find<MovingPlatformVertical>().Set("topLimit", 2f, "bottomLimit", 0f);
        p = lift.transform.position;
        Assert.Equal((R(p.x), R(p.y + 0.924f), 2f, 2.35f), Select("Lift")); // sprite 2 × 0.5
        Color c = Gizmos.LastColor;
        Assert.Equal((1f, 0f, 0f, 0.5f), (c.r, c.g, c.b, c.a));
    }

    // The example's select command, as the editor after a limit was changed: the box drawn.
    private static (float, float, float, float) Select(string name)
    {
        Assert.True(Program.Run(new[] { "select", name }));
        return (R(Gizmos.LastCenter.x), R(Gizmos.LastCenter.y), R(Gizmos.LastSize.x), R(Gizmos.LastSize.y));
    }
}
