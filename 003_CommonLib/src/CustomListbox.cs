/*
 * A list box that grows to show all of its items while the mouse is over it and returns to its
 * saved height when the mouse leaves. On enter, it also enlarges a GroupBox or Panel parent, then
 * sends every top-level control of the form to the back before raising that parent and itself, so
 * that the expanded list is drawn above its neighbours.
 */
using System;
using System.ComponentModel;
using System.Drawing;

using System.Windows.Forms;

namespace CommonLib
{
	public class CustomListBox : System.Windows.Forms.ListBox
	{
		int LastHeight;
		int LastParentHeight;

		private System.ComponentModel.Container components = null;

		public CustomListBox()
		{
			InitializeComponent();
		}
		
		protected override void OnMouseEnter(EventArgs e)
		{
			LastHeight = Height;

			// The height is derived from the first item: for example, 5 items of 13 pixels give 5
			// * 14 = 70, and the parent becomes 70 + 13 = 83. GetItemHeight(0) is called even when
			// the list is empty.
			int ih = this.GetItemHeight(0);
			this.Height = Items.Count * (ih+1);
			
			if (Parent is System.Windows.Forms.GroupBox || Parent is  System.Windows.Forms.Panel)
			{
				LastParentHeight = Parent.Height;
				Parent.Height = this.Height+ih;
				Parent.BringToFront();
				Parent.Refresh();
			}
			
			Form f = FindForm();
            
            foreach (Control c in f.Controls)        
                c.SendToBack();					
			if (Parent is System.Windows.Forms.GroupBox || Parent is  System.Windows.Forms.Panel)
				Parent.BringToFront();
			this.BringToFront();			
			this.Refresh();

			base.OnMouseEnter (e);
		}		
		
		protected override void OnMouseLeave(EventArgs e)
		{
			this.Height = LastHeight;
			
			// LastParentHeight stays 0 until the parent has been a GroupBox or Panel, so only such
			// a parent is restored.
			if (LastParentHeight != 0)
				Parent.Height = LastParentHeight;
			
			base.OnMouseLeave (e);
		}	
		
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			// 
			// CustomListBox1
			// 
			this.Name = "CustomListBox1";
			this.Size = new System.Drawing.Size(150, 24);

		}
		#endregion
	}
}
