/*
 * Runs an action on a WinForms control, switching to the control's UI thread when called from
 * another thread.
 */
using System;
using System.Windows.Forms;

namespace Extensions
{
    public static class Extensions
    {
        public static void InvokeIfRequired<T>(this T c, Action<T> act) where T : Control
        {
            // A null control skips the action without any error.
            if (c == null) return;
            if (c.InvokeRequired)
                c.Invoke((Action)(() => act(c)));
            else
                act(c);
        }
    }
}
