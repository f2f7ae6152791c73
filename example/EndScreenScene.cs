using TMPro;
using UnityEngine;

/// <summary>
/// The "End Screen" scene: EndScreen writes the end state into its text and opens the kept menu
/// container's End Screen Menu.
/// </summary>
public static class EndScreenScene
{
    public static void Build()
    {
        Builder.Put("Main Camera", null, 0, 0, "MainCamera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
        var text = Builder.Ui("End State Text", Builder.Ui("Canvas", null).transform).AddComponent<TextMeshProUGUI>();
        Builder.Object("End Screen").Add<EndScreen>("endStateText", text);
    }
}
