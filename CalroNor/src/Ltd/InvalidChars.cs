/*
 * Reports whether a text box holds any character that Windows forbids in file names; empty text
 * gives false.
 */
using System.Windows.Forms;

namespace CalroNor.Ltd
{
    public class InvalidChars
    {
        private const string invalid = "\\/:*?\"<>|";

        public bool isCharInvalid(TextBox textBox)
        {
            return textBox.Text.IndexOfAny(invalid.ToCharArray()) >= 0;
        }
    }
}
