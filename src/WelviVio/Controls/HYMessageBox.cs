/*
 * Wraps Windows Forms message boxes so each shows the same fixed caption, with optional buttons or
 * an OK button and information icon, and returns the button the user pressed.
 */
using System.Windows.Forms;

namespace WelviVio.Controls
{
    public static class HYMessageBox
    {
        private const string Caption = "提示";

        public static DialogResult Show(string text)
        {
            return MessageBox.Show(text, Caption);
        }

        public static DialogResult Show(string text, MessageBoxButtons buttons)
        {
            return MessageBox.Show(text, Caption, buttons);
        }

        public static DialogResult Information(string text)
        {
            return MessageBox.Show(text, Caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
