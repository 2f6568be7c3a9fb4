// Stand-in for the Windows Mobile device's Microsoft.WindowsCE.Forms: the input mode of a text box
// belongs to the device's keypad, so a desktop window has none to set.
using System.Windows.Forms;

namespace Microsoft.WindowsCE.Forms
{
    public enum InputMode
    {
        Numeric
    }

    public static class InputModeEditor
    {
        public static void SetInputMode(Control control, InputMode mode)
        {
        }
    }
}
