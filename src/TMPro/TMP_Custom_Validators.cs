/*
 * Two TextMeshPro input validators. Each Validate call receives the field's current text, caret
 * position and the typed character, may rewrite text and pos through the ref parameters, and
 * returns the character, or zero to reject it. The digit validator admits only 0 to 9. The phone
 * validator admits only digits and builds the (555) 555-5555 pattern by appending at the end,
 * adding the bracket, space and dash itself.
 */
using UnityEngine;
using TMPro;

namespace TMPro
{
    /// <summary>
    /// Example of an Input Validator to only allow digits from 0 to 9.
    /// </summary>
    [System.Serializable]
    public class TMP_DigitValidator : TMP_InputValidator
    {
        // Custom text input validation function.
        public override char Validate(ref string text, ref int pos, char ch)
        {
            // Comparing char codes accepts exactly '0' through '9', so signs, spaces and other
            // digit scripts are rejected.
            if (ch >= '0' && ch <= '9')
            {
                text += ch;
                pos += 1;
                return ch;
            }

            // A returned zero character tells the input field to drop the keystroke.
            return (char)0;
        }
    }

    /// <summary>
    /// Example of an input validator that only accepts number and formatting (casing as well as spaces, commas, and apostrophes) for US phone numbers
    /// </summary>
    [System.Serializable]
    public class TMP_PhoneNumberValidator : TMP_InputValidator
    {
        // Custom text input validation function.
        public override char Validate(ref string text, ref int pos, char ch)
        {
            Debug.Log("Trying to validate...");

            // Non-digits are rejected before any formatting, so the brackets, space and dash can
            // only come from this method.
            if (ch < '0' || ch > '9')
            {
                return (char)0;
            }

            int length = text.Length; //This will be the length of the text within the IF statement in Unity along with the caret position
            
            //Loops through each character in the text input to check where the caret is and what is being inserted
            //Appends text according to how it should be formatted for a US phone number
            //Takes the character given for which character the consumer would like to input
            //As well as the position it is being inserted and the text currently existing within the input field
            for (int i = 0; i < length + 1; i++)
            {
                // Every case sets pos, but text changes only when i equals the current length, so
                // the final pass decides the result: the digit is always appended at the end
                // whatever caret was passed in, and pos lands at the new end. Text of 14 or more
                // characters matches no case, so nothing is appended.
                switch (i)
                {
                    // Empty text: typing 5 gives "(5" with the caret at 2.
                    case 0:
                        if (i == length)
                        {
                            text = "(" + ch;
                        }
                        pos = 2;
                        break;
                    case 1:
                        if (i == length)
                        {
                            text += ch;
                        }
                        pos = 2;
                        break;
                    case 2:
                        if (i == length)
                        {
                            text += ch;
                        }
                        pos = 3;
                        break;
                    // The third area-code digit closes the bracket: "(55" plus 5 becomes "(555) ",
                    // length 6, caret 6.
                    case 3:
                        if (i == length)
                        {
                            text += ch + ") ";
                        }
                        pos = 6;
                        break;
                    // Cases 4, 5 and 9 cover text cut short by a deletion, e.g. "(555" plus 6
                    // becomes "(555) 6" with the caret at 7.
                    case 4:
                        if (i == length)
                        {
                            text += ") " + ch;
                        }
                        pos = 7;
                        break;
                    case 5:
                        if (i == length)
                        {
                            text += " " + ch;
                        }
                        pos = 7;
                        break;
                    case 6:
                        if (i == length)
                        {
                            text += ch;
                        }
                        pos = 7;
                        break;
                    case 7:
                        if (i == length)
                        {
                            text += ch;
                        }
                        pos = 8;
                        break;
                    // "(555) 55" plus 5 becomes "(555) 555-", caret 10.
                    case 8:
                        if (i == length)
                        {
                            text += ch + "-";
                        }
                        pos = 10;
                        break;
                    case 9:
                        if (i == length)
                        {
                            text += "-" + ch;
                        }
                        pos = 11;
                        break;
                    case 10:
                        if (i == length)
                        {
                            text += ch;
                        }
                        pos = 11;
                        break;
                    case 11:
                        if (i == length)
                        {
                            text += ch;
                        }
                        pos = 12;
                        break;
                    case 12:
                        if (i == length)
                        {
                            text += ch;
                        }
                        pos = 13;
                        break;
                    // The last digit fills all 14 characters of "(555) 555-5555", with the caret
                    // at 14.
                    case 13:
                        if (i == length)
                        {
                            text += ch;
                        }
                        pos = 14;
                        break;
                }
            }
            

            // The digit is returned even when no case appended it, so the caller still treats it
            // as accepted.
            return ch;
        }
    }
}
