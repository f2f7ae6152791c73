using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Small helpers the scene builders share: objects with their name, tag, layer, parent and active state,
/// UI pieces, menu options, and serialized fields set as the scene file holds them.
/// </summary>
public static class Builder
{
    /// <summary>
    /// A GameObject under parent (a root when null), with its tag, active state and layer.
    /// </summary>
    public static GameObject Object(string name, Transform parent = null, string tag = null, bool active = true, int layer = 0)
    {
        var go = new GameObject(name) { layer = layer };
        go.tag = tag ?? go.tag;
        go.transform.SetParent(parent, false);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// A UI object: a GameObject with a RectTransform.
    /// </summary>
    public static GameObject Ui(string name, Transform parent, string tag = null, bool active = true)
    {
        GameObject go = Object(name, parent, tag, active);
        go.AddComponent<RectTransform>();
        return go;
    }

    /// <summary>
    /// Adds a component and sets its fields (public or serialized) from name, value pairs.
    /// </summary>
    public static T Add<T>(this GameObject go, params object[] fields) where T : Component
    {
        return go.AddComponent<T>().Set(fields);
    }

    /// <summary>
    /// Sets fields (public or serialized, also of base classes) from name, value pairs.
    /// </summary>
    public static T Set<T>(this T target, params object[] fields)
    {
        for (int i = 0; i < fields.Length; i += 2)
        {
            FieldInfo field = null;
            for (Type t = target.GetType(); field == null; t = t.BaseType)
            {
                field = t.GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic
                    | BindingFlags.DeclaredOnly);
            }
            field.SetValue(target, fields[i + 1]);
        }
        return target;
    }

    public static Image Image(string name, Transform parent, string tag = null, bool active = true)
    {
        return Ui(name, parent, tag, active).AddComponent<Image>();
    }

    /// <summary>
    /// A text; a heading is tagged Heading, which the colour palette recolours.
    /// </summary>
    public static Text Text(string name, Transform parent, string text, bool heading = false)
    {
        return Ui(name, parent, heading ? GlobalConstants.TagHeading : null).Add<Text>("text", text);
    }

    /// <summary>
    /// A menu option (tagged MenuOption unless it is an inner choice) with its Image, MenuOption and the
    /// hidden "Highlighting" child.
    /// </summary>
    public static GameObject Option(string name, Transform parent, MenuOptionType type, MenuOptionName optionName = MenuOptionName.None,
        bool tagged = true)
    {
        GameObject go = Ui(name, parent, tagged ? GlobalConstants.TagMenuOption : null);
        go.AddComponent<Image>();
        go.Add<MenuOption>("type", type, "name", optionName);
        Image(GlobalConstants.TagHighlighting, go.transform, GlobalConstants.TagHighlighting, false);
        return go;
    }

    /// <summary>
    /// A button option with its label, its click wired to the action.
    /// </summary>
    public static Button Button(string name, Transform parent, UnityAction action, MenuOptionType type = MenuOptionType.Button,
        bool tagged = true, string tag = null)
    {
        GameObject go = Option(name, parent, type, MenuOptionName.None, tagged);
        go.tag = tag ?? go.tag;
        Text("Label", go.transform, name);
        var button = go.AddComponent<Button>();
        button.onClick.AddListener(action);
        return button;
    }

    /// <summary>
    /// An object at a local position.
    /// </summary>
    public static GameObject Put(string name, Transform parent, float x, float y, string tag = null, int layer = 0, bool active = true)
    {
        GameObject go = Object(name, parent, tag, active, layer);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    /// <summary>
    /// An object at a local position with a box collider of that size.
    /// </summary>
    public static GameObject Box(Transform parent, string name, float x, float y, float w, float h, string tag = null, int layer = 0, bool trigger = false)
    {
        GameObject go = Put(name, parent, x, y, tag, layer);
        go.Add<BoxCollider2D>("size", new Vector2(w, h), "isTrigger", trigger);
        return go;
    }

    /// <summary>
    /// A prefab (a template Instantiate copies) with these components.
    /// </summary>
    public static GameObject Prefab(string name, params System.Type[] components)
    {
        GameObject go = GameObject.CreatePrefab(name);
        foreach (System.Type type in components)
        {
            go.AddComponent(type);
        }
        return go;
    }
}
