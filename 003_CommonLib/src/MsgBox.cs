/*
 * A modal dialog that shows wrapped text, an optional system icon and a row of buttons whose
 * captions and results the caller chooses. The constructor lays out the fixed parts. SetButtons
 * fills the button row and is meant to run before ShowDialog: pressing a button closes the dialog,
 * and ShowDialog returns that button's DialogResult.
 */
using System.Drawing;
using System.Windows.Forms;

namespace CommonLib
{
    /// <summary>
    /// A message box whose buttons the caller names: SetButtons pairs each caption with the result
    /// ShowDialog returns when it is pressed.
    /// </summary>
    public class MsgBox : Form
    {
        private Label lbl_Text = new Label();
        private FlowLayoutPanel flp_Buttons = new FlowLayoutPanel();

        public MsgBox(string text, string caption) : this(text, caption, MessageBoxIcon.None)
        {
        }

        public MsgBox(string text, string caption, MessageBoxIcon icon)
        {
            Text = caption;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            // The form sizes itself to its contents, growing and shrinking with them.
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            Padding = new Padding(12);

            lbl_Text.Text = text;
            lbl_Text.AutoSize = true;
            // Width 460 caps each line and height 0 leaves height unlimited, so long text wraps
            // and the dialog grows downward.
            lbl_Text.MaximumSize = new Size(460, 0);
            lbl_Text.Dock = DockStyle.Fill;
            flp_Buttons.AutoSize = true;
            flp_Buttons.Dock = DockStyle.Bottom;
            flp_Buttons.FlowDirection = FlowDirection.RightToLeft;
            // Docking starts from the last-added control. The icon therefore takes the full left
            // edge, the buttons take the bottom of the rest, and the label, added first, fills
            // what remains.
            Controls.Add(lbl_Text);
            Controls.Add(flp_Buttons);

            // Information, Warning, Error and Stop share these enum values, so they are mapped
            // too. None, or any other value, adds no picture.
            Icon sysIcon = icon == MessageBoxIcon.Asterisk ? SystemIcons.Information
                : icon == MessageBoxIcon.Exclamation ? SystemIcons.Warning
                : icon == MessageBoxIcon.Hand ? SystemIcons.Error
                : icon == MessageBoxIcon.Question ? SystemIcons.Question : null;
            if (sysIcon != null)
                Controls.Add(new PictureBox { Image = sysIcon.ToBitmap(), Dock = DockStyle.Left, Width = 44 });
        }

        public void SetButtons(string[] captions, DialogResult[] results)
        {
            SetButtons(captions, results, 1);
        }

        /// <summary>defaultButton is the position (from 1) of the button Enter presses.</summary>
        public void SetButtons(string[] captions, DialogResult[] results, int defaultButton)
        {
            // Clearing first lets a second call replace the buttons instead of adding to them.
            flp_Buttons.Controls.Clear();
            // results must have at least as many entries as captions, or indexing it throws.
            Button[] buttons = new Button[captions.Length];
            for (int i = 0; i < captions.Length; i++)
            {
                buttons[i] = new Button { Text = captions[i], DialogResult = results[i], AutoSize = true };
                // Escape presses the button whose result is Cancel; if several have it, the last
                // one wins.
                if (results[i] == DialogResult.Cancel)
                    CancelButton = buttons[i];
            }
            // Right to left, so the first caption ends up leftmost.
            for (int i = buttons.Length - 1; i >= 0; i--)
                flp_Buttons.Controls.Add(buttons[i]);
            // A position of 0, a negative one or one past the count sets no Enter button. Example:
            // Yes, No, Cancel with defaultButton 2 gives Enter to No, and ActiveControl also
            // focuses No when the dialog is shown.
            if (defaultButton >= 1 && defaultButton <= buttons.Length)
            {
                AcceptButton = buttons[defaultButton - 1];
                ActiveControl = buttons[defaultButton - 1];
            }
        }
    }
}
