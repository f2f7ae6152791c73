using System.Collections.Generic;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The mobile build's scenes as the editor would lay them out, without art: boxes placed so that
/// drag-shots reach every part. Camera at the origin, floors' tops at y = -3.5, each room's spawn at
/// (-5, -3). Room 1: ceiling spikes above the spawn (shoot straight up), a pit with the fall zone
/// behind a low step to the left, to the right the bounce pad, a collectible and the next-room gate.
/// Room 2: a previous-room gate on a ledge to the left, a collectible, then a wall with the next-room
/// gate above its foot (shoot straight up). Room 3: the same ledge and gate, a collectible and the
/// escape point.
/// </summary>
public static class MobileScenes
{
    private const int GroundLayer = 8;

    public static void BuildLevel()
    {
        Builder.Put("Main Camera", null, 0, 0, "MainCamera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
        Builder.Object("AudioManager").AddComponent<AudioSource>();
        var manager = Builder.Object("Game Manager", null, GlobalConstants.TagGameController).AddComponent<GameManagerRenderMobile>();
        manager.collec = new[] { "Soil", "Water", "Wind" }.Select(Collectible).ToArray();

        var canvas = Builder.Ui("Main UI Canvas", null).transform;
        var fade = Builder.Image("Fade Panel", canvas, null, false).gameObject;
        var hearts = Builder.Ui("Health Bar", canvas).Add<HealthBarRenderMobile>(
            "placeholderHealthPrefab", Builder.Prefab("Heart Placeholder", typeof(Image)), "activeHealthPrefab", Builder.Prefab("Heart", typeof(Image)));
        var playerUI = Builder.Image("Player UI", canvas, null, false).gameObject;

        var player = Builder.Put("Player", null, -5, -3, "Player");
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<BoxCollider2D>();
        Builder.Put("Sprite", player.transform, 0, 0).AddComponent<Animator>();
        var groundCheck = Builder.Put("Ground Check", player.transform, 0, -0.5f).transform;
        var dust = player.AddComponent<DustSpawner>();
        dust.Set("dust", Builder.Prefab("Dust", typeof(ParticleSystem), typeof(DustParticleSystem)),
            "groundCheck", groundCheck, "groundLayer", (LayerMask)(1 << GroundLayer));
        var render = player.AddComponent<PlayerRenderMobile>();
        render.GroundCheck1 = groundCheck;
        render.groundLayer = 1 << GroundLayer;
        render.playerUI = playerUI;
        render.trajectoryDotPrefab = Builder.Prefab("linecurve", typeof(SpriteRenderer));
        render.playerSounds = player.AddComponent<AudioSource>();
        render.jumpSounds = player.AddComponent<AudioSource>();
        render.impactSounds = player.AddComponent<AudioSource>();
        render.select = new AudioClip("select");
        render.Set("healthBar", hearts, "dustSpawner", dust);

        var map = Builder.Object("Map", null, GlobalConstants.TagMapGenerator).AddComponent<MapGeneratorMobile>();
        map.Set("playerRender", render, "fadePanel", fade, "fadePanelAnimator", fade.AddComponent<Animator>());
        var bounce = new PhysicsMaterial2D { name = "Bounce" };
        var rooms = new List<Room>();
        for (int r = 0; r < 3; r++)
        {
            var room = Builder.Object("Room " + (r + 1), map.transform).AddComponent<Room>();
            room.variants = new List<RoomVariant>();
            foreach (string v in r == 2 ? new[] { "A" } : new[] { "A", "B" })
            {
                room.variants.Add(Variant(room.transform, r, v, bounce));
            }
            rooms.Add(room);
        }
        // Room 1 A does not fit Room 2 B.
        rooms[0].variants[0].doesFitAllVariants = false;
        rooms[0].variants[0].variantsThatDoNotFit = new List<RoomVariant> { rooms[1].variants[1] };
        map.Set("rooms", rooms);
    }

    public static void BuildEndScreen()
    {
        Builder.Put("Main Camera", null, 0, 0, "MainCamera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
        var canvas = Builder.Ui("Canvas", null).transform;
        var text = Builder.Ui("End State Text", canvas).AddComponent<TextMeshProUGUI>();
        Builder.Object("End Screen").Add<EndScreenMobile>("endStateText", text);
        // The whole screen's touch event, wired to the kept game manager's Replay.
        var panel = Builder.Ui("Touch Panel", canvas);
        panel.AddComponent<Button>().onClick.AddListener(() => GameManagerRenderMobile.gameManager.Replay());
        panel.AddComponent<ScreenTouch>();
    }

    // One room variant (inactive until the map shows it); r is the room's index.
    private static RoomVariant Variant(Transform room, int r, string letter, PhysicsMaterial2D bounce)
    {
        var v = Builder.Object("Room " + (r + 1) + " " + letter, room).AddComponent<RoomVariant>();
        var t = v.transform;
        v.variantsThatDoNotFit = new List<RoomVariant>();
        v.averageAmountOfMoves = 2;
        v.spawnPoint = Builder.Put("Spawn Point", t, -5, -3).transform;
        Builder.Box(t, "Left Wall", -9.5f, 0, 1, 12);
        Builder.Put("Collectible Spawner", t, r == 0 ? 1 : -2, -3).AddComponent<CollectSpawnMobile>();
        if (r == 0)
        {
            Builder.Box(t, "Floor", 1, -4, 16, 1, "Ground", GroundLayer);
            Builder.Box(t, "Step", -7.25f, -3, 0.5f, 1);
            Builder.Box(t, "Fall Zone", -8, -6, 3, 1, trigger: true).AddComponent<FallingDamageMobile>();
            Builder.Box(t, "Spikes", -5, 2, 4, 1, "Spikes").AddComponent<ObstacleCollisionDetectionMobile>();
            Builder.Box(t, "Bounce Pad", -2, -3, 1, 1, "Bounce", trigger: true).Add<ObstacleCollisionDetectionMobile>("bounceMaterial", bounce);
            Builder.Box(t, "Next Room Gate", 7.5f, -2, 1, 3, "NextRoom", trigger: true).AddComponent<RoomSwitchingDetectionMobile>();
            Builder.Box(t, "Right Wall", 9.5f, 0, 1, 12);
        }
        else
        {
            Builder.Box(t, "Floor", 0, -4, 18, 1, "Ground", GroundLayer);
            Builder.Box(t, "Ledge", -8, -2.5f, 2, 2, "Ground", GroundLayer);
            Builder.Box(t, "Previous Room Gate", -8, -0.5f, 2, 2, "PreviousRoom", trigger: true).AddComponent<RoomSwitchingDetectionMobile>();
        }
        if (r == 1)
        {
            Builder.Box(t, "Wall", 1.5f, -1, 1, 6);
            Builder.Box(t, "Next Room Gate", 0, 1.5f, 2, 1, "NextRoom", trigger: true).AddComponent<RoomSwitchingDetectionMobile>();
        }
        if (r == 2)
        {
            Builder.Box(t, "Escape Point", 4, -2, 1, 3, "EscapePoint", trigger: true).AddComponent<EscapePointMobile>();
            Builder.Box(t, "Right Wall", 9.5f, 0, 1, 12);
        }
        v.gameObject.SetActive(false);
        return v;
    }

    private static GameObject Collectible(string name)
    {
        var c = Builder.Prefab(name, typeof(SpriteRenderer), typeof(ParticleSystem), typeof(Animator), typeof(PickupAnimation));
        c.AddComponent<BoxCollider2D>().isTrigger = true;
        var render = c.AddComponent<CollectibleRenderMobile>();
        render.pickup = new AudioClip("pickup");
        render.acquire = new AudioClip("acquire");
        return c;
    }

}

/// <summary>
/// Plays the part of the End Screen's touch event (the event system the engine would run): any touch
/// on the screen clicks the panel's button.
/// </summary>
public class ScreenTouch : MonoBehaviour
{
    private void Update()
    {
        if (Input.touchCount > 0)
        {
            GetComponent<Button>().onClick.Invoke();
        }
    }
}

/// <summary>
/// Plays the part of the collectible's pickup animation, which the stand-in's Animator does not play:
/// once CollectibleRenderMobile has started it, its closing event calls FinishTransition.
/// </summary>
public class PickupAnimation : MonoBehaviour
{
    private void Update()
    {
        if (GetComponent<Animator>().GetBool("start"))
        {
            gameObject.SendMessage("FinishTransition");
        }
    }
}

public static partial class Report
{
    static partial void Mobile(StringBuilder sb)
    {
        var map = Object.FindObjectsOfType(typeof(MapGeneratorMobile)).FirstOrDefault() as MapGeneratorMobile;
        var render = map ? Peek<PlayerRenderMobile>(map, "playerRender") : null;
        if (render)
        {
            int hearts = GameObject.Find("Main UI Canvas/Health Bar").transform.Cast<Transform>().Count(t => t.name == "Heart(Clone)");
            int dots = render.transform.Cast<Transform>().Count(t => t.name == "linecurve(Clone)");
            int markers = Object.FindObjectsOfType(typeof(SpriteRenderer)).Count(s => s.name == "linecurve(Clone)") - dots;
            float angle = Peek<float>(render, "chosenAngle"), force = Peek<float>(render, "chosenForce");
            sb.AppendLine($"player: {At(render)}{(render.gameObject.activeSelf ? "" : " hidden")}  room: {map.currentRoomIndex + 1}"
                + $"  hearts: {hearts}  collectibles: {render.player.Collectibles}");
            sb.AppendLine($"aim: angle {angle:0.0}  force {force:0.00}  markers {markers}  arc dots {dots}"
                + $"  player UI {(render.playerUI.activeSelf ? "shown" : "hidden")}  time stopped {GameManagerRenderMobile.Instance.TimeStop}");
        }
        var end = Object.FindObjectsOfType(typeof(EndScreenMobile)).FirstOrDefault();
        if (end)
        {
            sb.AppendLine($"end: \"{Peek<TextMeshProUGUI>(end, "endStateText").text}\"  (a touch replays)");
        }
    }
}
