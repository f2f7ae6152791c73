using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The levels' scenery, without art: the background of the colour-blind mode (one prefab a mode) and a
/// cloud layer, both tagged Background, shifted by the parallax; a hill strip of three 10-wide sprites
/// cycling with the camera; the static background and the sun, which hang themselves on the camera; the
/// camera following the player.
/// </summary>
public static class Scenery
{
    public static void Add(Transform camera, Transform player)
    {
        var backgrounds = new List<object>();
        foreach (ColorBlindMode mode in new[] { ColorBlindMode.None, ColorBlindMode.Protonopia_Deuteranopia, ColorBlindMode.Tritanopia })
        {
            GameObject prefab = GameObject.CreatePrefab("Background " + mode);
            prefab.tag = "Background";
            prefab.transform.position = new Vector3(0, 0, -2);
            prefab.Add<SpriteRenderer>("sprite", new Sprite(new Vector2(40, 20)));
            backgrounds.Add(prefab.Add<BackgroundColorBlindMode>("colorBlindMode", mode));
        }
        Builder.Object("Background Selector").Add<BackgroundSelector>("normalBackground", backgrounds[0],
            "protonopiaDeuteranopiaBackground", backgrounds[1], "tritanopiaBackground", backgrounds[2]);
        Builder.Object("Clouds", null, "Background").transform.position = new Vector3(0, 4, -1);
        Builder.Object("Parallax").Add<Parallax>("backgrounds", new List<Transform>());

        GameObject hills = Builder.Object("Hills");
        var strip = new List<SpriteRenderer>();
        for (int i = 0; i < 3; i++)
        {
            strip.Add(Builder.Put("Hill " + i, hills.transform, 0, 0).Add<SpriteRenderer>("sprite", new Sprite(new Vector2(10, 4))));
        }
        hills.Add<SpriteCycle>("spriteRenderers", strip);
        hills.Add<SpriteCycleParallax>("factor", new Vector2(0.5f, 0.2f));

        Builder.Object("Static Background").AddComponent<StaticBackground>();
        Builder.Object("Sun").AddComponent<StaticSun>();
        camera.gameObject.Add<Follow>("target", player, "offset", new Vector3(0, 0, -10));
    }
}
