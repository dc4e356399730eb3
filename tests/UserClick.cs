using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

/// <summary>
/// A user's click, made on the control's thread: the point aimed at (the middle of a control, or of
/// a menu item on its strip) must show that control - its window visible, the point inside each
/// parent and on top there, as the window system finds it - and the mouse moves there, goes down
/// and up. Aim checks and returns the click (Post it when it opens a modal dialog). Linked into the
/// test projects that press buttons and menus.
/// </summary>
public static class UserClick
{
    static readonly MethodInfo WndProc = typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance);

    public static Action Aim(Control control_) => Aim(control_, new Point(control_.Width / 2, control_.Height / 2));

    public static Action Aim(ToolStripItem item_)
    {
        Point at = new Point(item_.Bounds.X + item_.Width / 2, item_.Bounds.Y + item_.Height / 2);
        Assert.Same(item_, item_.Owner.GetItemAt(at));
        return Aim(item_.Owner, at);
    }

    /// <summary>A click at this point of the control (a grid's cell).</summary>
    public static Action Aim(Control control_, Point at_)
    {
        Point screen = control_.PointToScreen(at_);
        Control hit = control_.TopLevelControl ?? control_;
        Assert.True(hit.Visible && hit.ClientRectangle.Contains(hit.PointToClient(screen)), "outside the window");
        for (Control c = hit; c != null; c = c.GetChildAtPoint(c.PointToClient(screen), GetChildAtPointSkip.Invisible))
            hit = c;
        Assert.Same(control_, hit);
        IntPtr xy = (IntPtr)((at_.Y << 16) | at_.X);
        return () =>
        {
            foreach (int msg in new[] { 0x200, 0x201, 0x202 }) // WM_MOUSEMOVE, WM_LBUTTONDOWN, WM_LBUTTONUP
                WndProc.Invoke(control_, new object[] { Message.Create(control_.Handle, msg, (IntPtr)(msg == 0x201 ? 1 : 0), xy) });
        };
    }
}
