using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace CommonLib
{
    public class CustomListBox : System.Windows.Forms.ListBox
    {
        public CustomListBox()
        {
            InitializeComponent();
        }


        protected override void OnMouseEnter(EventArgs e)
        {
            LastHeight = this.Height;
            int d = GetItemHeight(0);
            // Each item is given one extra pixel, so five items of height 13 give 5 * 14 = 70.
            this.Height = this.Items.Count * (d + 1);

            // Only a GroupBox or Panel container is enlarged. Any other parent keeps its size, and
            // the list may be clipped by it.
            if (this.Parent is GroupBox || this.Parent is Panel)
            {
                LastParentHeight = this.Parent.Height;
                // The container is one item taller than the list. With the figures above it
                // becomes 83.
                this.Parent.Height = this.Height + d;
                this.Parent.SendToBack();
                this.Parent.Refresh();
            }


            // Every top-level control on the form is sent back first. This lets the BringToFront
            // call below put this list above all of them.
            foreach (Control d11 in this.FindForm().Controls)
            {
                d11.SendToBack();
            }

            this.BringToFront();
            this.Refresh();
            base.OnMouseEnter(e);
        }

        private int LastHeight;
        private int LastParentHeight;
        protected override void OnMouseLeave(EventArgs e)
        {
            this.Height = LastHeight;
            // Zero means the container was never resized, so its height is left alone.
            if (LastParentHeight != 0)
            {
                this.Parent.Height = LastParentHeight;
            }
            base.OnMouseLeave(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        // Summary:
        //     Required designer variable.
        private System.ComponentModel.Container components;

        //NOTE: The following procedure is required by the Component Designer
        //It can be modified using the Form Editor.  Do not modify it
        //using the code editor.
        /// <summary>
        /// Required method for Designer support - do not modify the contents of this
        /// method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Name = "CustomListBox1";
            this.Size = new System.Drawing.Size(150, 24);
        }

        #endregion
    }
}
