/*
 * Runs TextMeshPro input validators through a helper that carries one text and caret position
 * across every call, then checks the final text, the caret and which characters were returned.
 */
using TMPro;
using Xunit;

/// <summary>
/// G26: the input validators, called as TextMeshPro's input field calls them, one typed character at a time.
/// </summary>
public class ValidatorTests
{
    private static string Type(TMP_InputValidator validator, string typed, out int pos, out string accepted)
    {
        string text = "";
        pos = 0;
        accepted = "";
        foreach (char ch in typed)
        {
            // Text and pos go by ref so the validator can rewrite the string and move the caret; a
            // zero char back is counted as refused.
            char result = validator.Validate(ref text, ref pos, ch);
            if (result != (char)0)
            {
                accepted += result;
            }
        }
        return text;
    }

    [Fact]
    public void G26_DigitValidatorTakesDigitsOnly()
    {
        string text = Type(new TMP_DigitValidator(), "4a-2 9", out int pos, out string accepted);
        Assert.Equal("429", accepted);
        Assert.Equal("429", text);
        Assert.Equal(3, pos);
    }

    [Fact]
    public void G26_PhoneNumberValidatorFormatsAsDigitsComeAndRefusesTheRest()
    {
        // The x is refused, and formatting is inserted as digits arrive, so the caret ends at 14,
        // the full length.
        string text = Type(new TMP_PhoneNumberValidator(), "555x5555555", out int pos, out string accepted);
        Assert.Equal("(555) 555-5555", text);
        Assert.Equal(14, pos);
        Assert.Equal("5555555555", accepted);
    }

    [Fact]
    public void PhoneNumberValidatorCompletesTextCutShortByADeletion()
    {
        // Caret sits at the end of a partial prefix; the validator must add ") " before placing
        // the digit.
        string text = "(555";
        int pos = 4;
        new TMP_PhoneNumberValidator().Validate(ref text, ref pos, '6');
        Assert.Equal("(555) 6", text);
        Assert.Equal(7, pos);
    }
}
