/*
 * Turns the base message box into an unsaved-changes warning whose Save, Don't Save and Cancel
 * buttons are paired in order with Yes, No and Cancel results.
 */
namespace CommonLib
{
    public class MsgBoxExit : MsgBox
    {
        public MsgBoxExit() : base("You have made changes that have not been saved.", "WARNING!")
        {
            var btns = new[] { "Save", "Don't Save", "Cancel" };
            var rtns = new[] { System.Windows.Forms.DialogResult.Yes, System.Windows.Forms.DialogResult.No, System.Windows.Forms.DialogResult.Cancel };
            SetButtons(btns, rtns);
        }
    }
}
