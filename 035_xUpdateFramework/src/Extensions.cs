/*
 * Runs an action on a WinForms control, marshalling it onto the control's UI thread when the
 * caller is on another thread.
 */
using System;
using System.Windows.Forms;

namespace xUpdate.Framework
{
    public static class Extensions
    {
        public static void InvokeIfRequired<T>(this T c, Action<T> act) where T : Control
        {
            if (c == null) return;
            if (c.InvokeRequired)
                c.Invoke(new Action(() => act(c)));
            else
                act(c);
        }
    }
}
