using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// Scene 4, "Multiplayer": the Easy level without its start panel, with player 2, which spawns at the
/// rooms' spawnPointMP, walks with the Horizontal axis, grabs with Grab and jumps with Jump; the first
/// room holds a rock (a falling box tagged ROCKS on the obstacle layer) at x = 7 (short of the enemy's
/// beat) for it to carry, the switch room one 2 right of the pressure button, to carry onto it. MPStart
/// starts the music and the curtain; the map allows input after its first fade.
/// </summary>
public static class MultiplayerScene
{
    public const int ObstacleLayer = 9;

    public static void Build()
    {
        // Player 2 is built before the map, so its Update (TimeStop false while it walks) comes after the
        // player's (TimeStop while grounded) and before the enemies and platforms read it.
        GameObject player2 = null;
        PlayerRender player1 = LevelScene.Build(DifficultyLevel.Easy, false, () => player2 = Builder.Put("Player 2", null, 5.5f, 0.5f, null, 0, false));
        var map = GameObject.FindGameObjectWithTag(GlobalConstants.TagMapGenerator).GetComponent<MapGenerator>();
        player2.AddComponent<Rigidbody2D>();
        player2.AddComponent<BoxCollider2D>();
        player2.AddComponent<Animator>();
        map.player2Render = player2.Add<Player2Controller>("obstacleLayer", (LayerMask)(1 << ObstacleLayer),
            "GroundCheck", Builder.Put("Ground Check", player2.transform, 0, -0.5f).transform,
            "groundLayer", (LayerMask)(1 << LevelScene.GroundLayer), "player1", player1);
        // Player2Controller walks it; Player2Manager adds the jump, its own walk set to 0.
        player2.Add<Player2Manager>("speed", 0f, "jumpForce", 5f);
        // Both players wait in a hidden group that the cutscene's event shows (it shows one object, and the
        // map shows player 2 again only at a room switch or a respawn).
        GameObject players = Builder.Object("Players", null, null, false);
        player1.transform.SetParent(players.transform);
        player2.transform.SetParent(players.transform);
        GameObject.Find("Cutscene").GetComponent<introcutscene>().Set("player", players, "actualPlayer2", player2);
        foreach (Transform variant in map.transform.Find("Room 1"))
        {
            Rock(variant, 7);
        }
        foreach (ButtonScript button in map.GetComponentsInChildren<ButtonScript>(true))
        {
            Rock(button.transform.parent, button.transform.localPosition.x + 2);
        }
        Builder.Object("MP Start").Add<MPStart>("startAnim", GameObject.Find("Cutscene").GetComponent<Animator>());
    }

    // A rock: a falling box on the obstacle layer, tagged ROCKS, which holds a pressure button it lies on.
    private static void Rock(Transform variant, float x)
    {
        Builder.Box(variant, "Rock", x, 0.5f, 1, 1, "ROCKS", ObstacleLayer).AddComponent<Rigidbody2D>();
    }
}

/// <summary>
/// The multiplayer part of the report: player 2's place and facing, whether it holds (and carries)
/// something, and the curtain; the rocks shown.
/// </summary>
public static partial class Report
{
    static partial void Multiplayer(StringBuilder sb)
    {
        var start = Object.FindObjectsOfType(typeof(MPStart)).FirstOrDefault() as MPStart;
        Player2Controller p2 = start ? (Object.FindObjectsOfType(typeof(MapGenerator)).First() as MapGenerator).player2Render : null;
        if (p2)
        {
            Transform t = p2.transform;
            string carries = string.Join(", ", t.Cast<Transform>().Where(c => c.gameObject.layer == MultiplayerScene.ObstacleLayer).Select(c => c.name));
            sb.AppendLine($"player 2: {At(t)}{(p2.gameObject.activeInHierarchy ? "" : " hidden")} facing {(t.localScale.x < 0 ? "left" : "right")}"
                + $"  holding {(Peek<bool>(p2, "isGrabbing") ? "yes" : "no")}  carries {(carries.Length > 0 ? carries : "nothing")}"
                + $"  curtain {(Peek<Animator>(start, "startAnim").GetBool("Begin") ? "begun" : "closed")}");
            sb.AppendLine("rocks: " + string.Join("  ", GameObject.FindGameObjectsWithTag("ROCKS").Select(r => At(r.transform)).DefaultIfEmpty("none")));
        }
    }
}
