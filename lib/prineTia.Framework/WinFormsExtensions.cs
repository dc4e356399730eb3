using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using AsyncTypes;

namespace prineTia.Framework
{
    /// <summary>Progress bars and log boxes of the updaters, each call from any thread; sizes and colours of controls set in code.</summary>
    public static class WinFormsExtensions
    {
        /// <summary>
        /// A size (cast to Point, a place) in the units the forms are laid out in (a 6x13 font),
        /// scaled as this container was scaled to its font: for controls placed after that scaling.
        /// </summary>
        public static Size Scaled(this ContainerControl container_, float width_, float height_)
        {
            SizeF f = new SizeF(container_.AutoScaleDimensions.Width / 6F, container_.AutoScaleDimensions.Height / 13F);
            return Size.Round(new SizeF(width_ * f.Width, height_ * f.Height));
        }

        /// <summary>
        /// The designer's ActiveCaptionText is dark on Windows but white under Mono, on white boxes
        /// and a light screen: each control inside parent_ drawn in it is drawn in WindowText.
        /// </summary>
        public static void Readable(this Control parent_)
        {
            foreach (Control c in parent_.Controls)
            {
                if (c.ForeColor == SystemColors.ActiveCaptionText) c.ForeColor = SystemColors.WindowText;
                Readable(c);
            }
        }

        /// <summary>Starts over at 0 of max_ steps.</summary>
        public static void Reset(this ProgressBar pb_, int max_)
        {
            OnUi(pb_, () => { pb_.Minimum = 0; pb_.Maximum = max_; pb_.Value = 0; });
        }

        /// <summary>One step more, stopping at the maximum.</summary>
        public static void Inc(this ProgressBar pb_)
        {
            OnUi(pb_, () => pb_.Value = Math.Min(pb_.Value + 1, pb_.Maximum));
        }

        /// <summary>Shows done_ of total_ as the same share of the bar.</summary>
        public static void Inc(this ProgressBar pb_, State state_, string msg_, long total_, long done_)
        {
            if (total_ <= 0) return;
            OnUi(pb_, () => pb_.Value = (int)Math.Min(pb_.Maximum, pb_.Minimum + (pb_.Maximum - pb_.Minimum) * done_ / total_));
        }

        public static void Set(this ProgressBar pb_, int value_)
        {
            OnUi(pb_, () => pb_.Value = Math.Max(pb_.Minimum, Math.Min(value_, pb_.Maximum)));
        }

        /// <summary>
        /// Adds a line (newLine_) or text to the box, red when error_, in font_ when given, and
        /// appends it to logFile_ when given.
        /// </summary>
        public static void RtbAdd(this RichTextBox rtb_, string text_, string logFile_ = null, bool error_ = false, bool newLine_ = true, Font font_ = null)
        {
            string text = newLine_ ? text_ + Environment.NewLine : text_;
            if (!string.IsNullOrEmpty(logFile_))
                File.AppendAllText(logFile_, (error_ ? "ERROR: " : string.Empty) + text);
            OnUi(rtb_, () =>
            {
                rtb_.SelectionStart = rtb_.TextLength;
                rtb_.SelectionLength = 0;
                rtb_.SelectionColor = error_ ? Color.Red : rtb_.ForeColor;
                rtb_.SelectionFont = font_ ?? rtb_.Font;
                rtb_.AppendText(text);
                rtb_.ScrollToCaret();
            });
        }

        private static void OnUi(Control c_, Action a_)
        {
            if (c_.InvokeRequired)
                c_.Invoke(a_);
            else
                a_();
        }
    }
}
