/*
 * Generic form that hosts one TControl. On Load it creates the control with new(), calls
 * InitControl and adds it to its Controls. On closing it calls isDirty and then detaches the
 * control.
 */
using CommonLib;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace xLab
{
    /// <summary>
    /// A class to enable embedding UserControls in
    /// child dBase forms.
    /// </summary>
    /// <typeparam name="TControl">The user control type</typeparam>
    public class dEmbeddableControlHost<
        TControl
        > : Form where TControl : IControlInit, new()
    {
        /// <summary>
        /// Stays unset until Load runs, and a new instance is created on each Load.
        /// </summary>
        TControl uc;

        /// <summary>
        /// We need a hosting form
        /// </summary>
        public dEmbeddableControlHost() => InitializeComponent();
        private IContainer components;

        /// <summary>
        /// Just create and add our user control
        /// </summary>
        void dBase_Load(object sender, EventArgs e)
        {
            uc = new TControl();
            uc.InitControl();
            // A TControl that is not a UserControl throws, but only after InitControl has already
            // run.
            if (uc is UserControl uc_form)
            {
                Controls.Add(uc_form);
            }
            else { throw new ArgumentException("Can't add control, not a UserControl"); }
        }
        void dBase_FormClosing(object sender, FormClosingEventArgs e)
        {
            uc.isDirty();
            if (uc is UserControl uc_form)
            {
                // Once removed, the control is no longer a child, so disposing the form does not
                // dispose it.
                Controls.Remove(uc_form);
            }
        }

        /// <summary>   
        /// Clean up resources as needed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) { components.Dispose(); }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(1008, 730);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "dBase";
            ShowIcon = false;
            ShowInTaskbar = false;
            Text = "dBase";
            FormClosing += new FormClosingEventHandler(dBase_FormClosing);
            Load += new EventHandler(dBase_Load);
            ResumeLayout(false);
        }
    }
}
