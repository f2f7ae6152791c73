using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scenes 1-3, the Easy, Medium and Hell levels, as the scene files would hold them, without art. The
/// levels are built alike from the same rooms; a harder one has more hazard rooms:
/// Easy Start, Hazard, Switch, Gate, Escape; Medium one Hazard more; Hell two more.
/// Rooms stand side by side, 20 apart; each is 16 wide with its floor's top at y = 0, walls at both
/// ends and the spawn at x = 4. The stand-in's ground has no friction, so a hop ends where a wall or a
/// step stops the slide: the next-room gate therefore hangs above the foot of the right wall (a hop up
/// from there reaches it), the previous-room gate above a low ledge left of the spawn (hop left).
/// Start: a planet above the way, a patrolling enemy, a bounce pad. Hazard: a pit with the fall zone,
/// then spikes, then (in the first) a collectible: clear both with one long hop. Switch: a pressure
/// button in the floor opens a cage around a collectible and starts a platform bridging a gap and a lift
/// above it. Gate (the second-to-last room, its exit closed until 3 collectibles): the third collectible.
/// Escape: the escape point. Enemies and moving platforms carry the editor's aid that draws their range.
/// The cutscene keeps the player hidden until its clip's event, a second after the start key.
/// Variant B moves a room's inner parts one unit right; Start B does not fit Hazard B.
/// </summary>
public static class LevelScene
{
    public const int GroundLayer = 8;

    public static readonly float[] Angles = { 180, 165, 150, 135, 120, 105, 90, 75, 60, 45, 30, 15, 0 };
    public static readonly float[] Forces = { 4, 6, 8, 10, 12 };

    // beforeMap builds what a level holds beside the player (player 2) between the player and the map.
    public static PlayerRender Build(DifficultyLevel level, bool startPanel = true, System.Action beforeMap = null)
    {
        string kinds = level == DifficultyLevel.Easy ? "SHWGE" : level == DifficultyLevel.Medium ? "SHHWGE" : "SHHHWGE";

        GameObject camera = Builder.Put("Main Camera", null, 0, 0, "MainCamera");
        camera.AddComponent<Camera>();
        camera.transform.position = new Vector3(0, 0, -10);
        Builder.Put("AudioManager", null, 0, 0).AddComponent<AudioSource>();
        Animator cutscene = Builder.Put("Cutscene", null, 0, 0).AddComponent<Animator>();

        Transform canvas = Builder.Ui("Main UI Canvas", null).transform;
        Transform icons = Builder.Ui("UI Collectibles", canvas).transform;
        for (int i = 2; i <= 4; i++)
        {
            Builder.Image("Fill" + i, Builder.Ui("Out" + i, icons).transform, null, false);
        }
        Builder.Text("Jump Text", canvas, "Jumps: 0").gameObject.AddComponent<JumpText>();
        var health = Builder.Ui("Health Bar", canvas).Add<HealthBarRender>(
            "placeholderHealthPrefab", Builder.Prefab("Heart Placeholder", typeof(Image)), "activeHealthPrefab", Builder.Prefab("Heart", typeof(Image)));
        Image fade = Builder.Image("Fade Panel", canvas, null, false);

        // The player waits inactive until the map spawns it in the first room.
        GameObject player = Builder.Put("Player", null, 4, 0.5f, "Player", 0, false);
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<BoxCollider2D>();
        var sounds = player.AddComponent<AudioSource>();
        Builder.Put("Sprite", player.transform, 0, 0).Add<SpriteRenderer>("sprite", new Sprite(Vector2.one)).gameObject.AddComponent<Animator>();
        Transform groundCheck = Builder.Put("Ground Check", player.transform, 0, -0.5f).transform;
        GameObject aim = Builder.Put("Aim", player.transform, 0, 0, null, 0, false);
        var ground = (LayerMask)(1 << GroundLayer);
        var dust = player.Add<DustSpawner>("dust", Builder.Prefab("Dust", typeof(ParticleSystem), typeof(DustParticleSystem)), "groundCheck", groundCheck, "groundLayer", ground);
        var forceSlider = Builder.Ui("Force Slider", player.transform).AddComponent<Slider>();
        forceSlider.maxValue = Forces[Forces.Length - 1];
        var render = player.Add<PlayerRender>("angles", Angles, "forces", Forces, "angleMeter", Builder.Image("Angle Meter", aim.transform),
            "forceSlider", forceSlider, "GroundCheck", groundCheck, "groundLayer", ground, "angleArrow", new Sprite(Vector2.one),
            "forceArrow", new Sprite(Vector2.one), "angleArrowPrefab", aim, "arrowMask", Builder.Image("Arrow Mask", player.transform),
            "trajectoryDotPrefab", Builder.Prefab("Trajectory Dot", typeof(SpriteRenderer)), "src", sounds, "selectSound", new AudioClip("Select"),
            "jumpSound", new AudioClip("Jump"), "impactSound", new AudioClip("Impact"), "deathSound", new AudioClip("Death"),
            "healthBar", health, "dustSpawner", dust);
        health.playerRender = render;
        Scenery.Add(camera.transform, player.transform);
        // The cutscene keeps the player hidden until its clip's event shows it.
        cutscene.gameObject.Add<introcutscene>("player", player, "actualPlayer", player, "playerAnim", cutscene);
        cutscene.gameObject.AddComponent<CutsceneClip>();
        beforeMap?.Invoke();

        var map = Builder.Put("Map", null, 0, 0, "MapGenerator").AddComponent<MapGenerator>();
        var bounce = new PhysicsMaterial2D { name = "Bounce" };
        var rooms = new List<Room>();
        for (int i = 0; i < kinds.Length; i++)
        {
            var room = Builder.Put("Room " + (i + 1), map.transform, 20 * i, 0).AddComponent<Room>();
            bool spawner = kinds[i] != 'H' || kinds.IndexOf('H') == i;
            room.variants = new List<RoomVariant> { Variant(room.transform, kinds[i], 0, spawner, bounce), Variant(room.transform, kinds[i], 1, spawner, bounce) };
            rooms.Add(room);
        }
        rooms[0].variants[1].doesFitAllVariants = false;
        rooms[0].variants[1].variantsThatDoNotFit.Add(rooms[1].variants[1]);
        float exit = 20 * (kinds.Length - 2) + 16;
        map.Set("rooms", rooms, "playerRender", render, "fadePanel", fade.gameObject, "fadePanelAnimator", fade.gameObject.AddComponent<Animator>(),
            "closedGapTilemap", Sprite("Closed Gap", exit, 1, GlobalConstants.TagClosedGapTilemap), "blockedEndSign", Sprite("Blocked Sign", exit - 2, 2, GlobalConstants.TagBlockedSign));

        if (!startPanel)
        {
            return render;
        }
        GameObject panel = Builder.Ui("Start Panel", null);
        var play = Builder.Ui("Play", panel.transform).AddComponent<Button>();
        var start = panel.Add<StartMenu>("backgroundImage", panel.AddComponent<Image>(), "amountOfMovesNeededText", Builder.Text("Moves Needed", panel.transform, "0"),
            "playButton", play, "startAnim", cutscene);
        play.onClick.AddListener(start.StartGame);
        return render;
    }

    // One variant of a room (inactive until the map shows it); kind: S start, H hazard, W switch, G gate, E escape.
    private static RoomVariant Variant(Transform room, char kind, int v, bool spawner, PhysicsMaterial2D bounce)
    {
        float d = v;
        var variant = Builder.Put(room.name + (v == 0 ? " A" : " B"), room, 0, 0, null, 0, false).Add<RoomVariant>("averageAmountOfMoves", 2 + v, "variantsThatDoNotFit", new List<RoomVariant>());
        Transform t = variant.transform;
        variant.spawnPoint = Builder.Put("Spawn Point", t, 4, 0.5f).transform;
        variant.spawnPointMP = Builder.Put("Spawn Point MP", t, 5.5f, 0.5f).transform;
        Builder.Box(t, "Left Wall", -0.5f, 6, 1, 12);
        Builder.Box(t, "Right Wall", 16.5f, 6, 1, 12);
        if (kind != 'S')
        {
            Builder.Box(t, "Ledge", 1, 0.5f, 2, 1, GlobalConstants.TagGround, GroundLayer);
            Gate(t, "Previous Room Gate", 1, 2.5f, 2, 3, GlobalConstants.TagPreviousRoom);
        }
        if (kind != 'E')
        {
            Gate(t, "Next Room Gate", 15.5f, 4, 1, 4, GlobalConstants.TagNextRoom);
        }
        float spawnAt = kind == 'W' ? 13.5f + d : 14.5f;
        switch (kind)
        {
            case 'S':
                Floor(t, -1, 17);
                Sprite("Planet", 9 + d, 7, "Planet", t);
                GameObject enemy = Builder.Box(t, "Enemy", 10 + d, 0.5f, 1, 1);
                Builder.Put("Sprite", enemy.transform, 0, 0).Add<SpriteRenderer>("sprite", new Sprite(Vector2.one));
                enemy.Add<Enemy>("leftLimit", -1.5f, "rightLimit", 1.5f);
                enemy.AddComponent<DrawMovementPositionBorders>();
                Builder.Box(t, "Bounce Pad", 13.5f + d, 0.25f, 1, 0.5f, GlobalConstants.TagBounce, 0, true).AddComponent<Animator>().gameObject
                    .Add<ObstacleCollisionDetection>("bounceMaterial", bounce);
                break;
            case 'H':
                Floor(t, -1, 6 + d);
                Floor(t, 8 + d, 17);
                Builder.Box(t, "Fall Zone", 7 + d, -3.5f, 2, 1, null, 0, true).AddComponent<FallingDamage>();
                Builder.Box(t, "Spikes", 10.5f + d, 0.25f, 1, 0.5f, GlobalConstants.TagSpikes).AddComponent<ObstacleCollisionDetection>();
                break;
            case 'W':
                Floor(t, -1, 6 + d);
                Floor(t, 8 + d, 9 + d);
                Floor(t, 11.5f + d, 17);
                var button = Builder.Box(t, "Pressure Button", 7 + d, -0.15f, 2, 0.3f, null, GroundLayer);
                button.AddComponent<Animator>();
                button.Add<ButtonScript>("Target", Builder.Box(t, "Cage", 13.5f + d, 1, 2, 2).Add<CageRender>("Switches", 1),
                    "TargetMovingPlatform", Platform(t, "Moving Platform", 10 + d, -0.25f).Add<MovingPlatform>("leftLimit", 0f, "rightLimit", 0.5f, "Switches", 1),
                    "TargetPlatformVertical", Platform(t, "Lift", 10 + d, 3).Add<MovingPlatformVertical>("bottomLimit", 0f, "topLimit", 2f, "Switches", 1));
                break;
            case 'G':
                Floor(t, -1, 17);
                break;
            case 'E':
                Floor(t, -1, 17);
                Builder.Box(t, "Escape Point", 12 + d, 1, 1, 2, GlobalConstants.TagEscapePoint, 0, true).AddComponent<EscapePoint>();
                break;
        }
        if (spawner && kind != 'S' && kind != 'E')
        {
            Builder.Put("Collectible Spawner", t, spawnAt, 0.5f).AddComponent<CollectibleSpawner>();
        }
        return variant;
    }

    // A moving platform (a floor piece tagged MovingPlatform), still until its switches are held, with the
    // editor's aid that draws its range.
    private static GameObject Platform(Transform parent, string name, float x, float y)
    {
        GameObject platform = Builder.Box(parent, name, x, y, 2, 0.5f, GlobalConstants.TagMovingPlatform, GroundLayer);
        platform.Add<SpriteRenderer>("sprite", new Sprite(new Vector2(2, 0.5f)));
        platform.AddComponent<DrawMovementPositionBorders>();
        return platform;
    }

    // A gate to the next or previous room: a trigger with its switching sound.
    private static void Gate(Transform parent, string name, float x, float y, float w, float h, string tag)
    {
        GameObject gate = Builder.Box(parent, name, x, y, w, h, tag, 0, true);
        gate.Add<RoomSwitchingDetection>("src", gate.AddComponent<AudioSource>(), "trans", new AudioClip("Transition"));
    }

    private static void Floor(Transform parent, float x0, float x1)
    {
        Builder.Box(parent, "Floor", (x0 + x1) / 2, -0.5f, x1 - x0, 1, GlobalConstants.TagGround, GroundLayer);
    }

    private static GameObject Sprite(string name, float x, float y, string tag, Transform parent = null)
    {
        return Builder.Put(name, parent, x, y, tag).Add<SpriteRenderer>("sprite", new Sprite(Vector2.one)).gameObject;
    }
}

/// <summary>
/// Plays the part of the cutscene clip, which the stand-in's Animator does not play: once Begin is set
/// and the clip's length has passed, its event calls StartCutscene.
/// </summary>
public class CutsceneClip : MonoBehaviour
{
    public float length = 1;
    private float played;

    private void Update()
    {
        if (GetComponent<Animator>().GetBool("Begin") && played < length && (played += Time.deltaTime) >= length)
        {
            gameObject.SendMessage("StartCutscene");
        }
    }
}
