// Stand-in for Unity's engine (not the engine): the TextMeshPro parts the scripts use - TextMeshProUGUI and TMP_InputValidator.
namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.UI.Graphic
    {
        public string text = "";
    }

    // Asked for each typed character: returns the character to insert (0 for none) and may change text and caret.
    public abstract class TMP_InputValidator
    {
        public abstract char Validate(ref string text, ref int pos, char ch);
    }
}
