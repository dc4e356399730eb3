/*
 * A modal dialog that builds its six labelled fields in code and stores one location when OK is
 * accepted. Code is the only field checked: blank or already existing codes are refused. On
 * acceptance the dialog closes and sets Success and AddedLocation for the caller to read.
 */
using System;
using System.Windows.Forms;
using xLab.Common;
namespace xLab.Dialogs
{
    /// <summary>
    /// Adds a location (code, name, address) for a new web-portal client; Success and
    /// AddedLocation tell the caller what was stored.
    /// </summary>
    public class dAddLocation : Form
    {
        private readonly TextBox tb_Code = new TextBox { Name = "tb_Code" };
        private readonly TextBox tb_Name = new TextBox { Name = "tb_Name" };
        private readonly TextBox tb_Addr1 = new TextBox { Name = "tb_Addr1" };
        private readonly TextBox tb_City = new TextBox { Name = "tb_City" };
        private readonly TextBox tb_State = new TextBox { Name = "tb_State" };
        private readonly TextBox tb_Zip = new TextBox { Name = "tb_Zip" };
        /// <summary>
        /// Shows the validation message beside tb_Code only.
        /// </summary>
        private readonly ErrorProvider err = new ErrorProvider();

        /// <summary>
        /// Stays false unless OK passes validation and InsertOrUpdate reports success. A cancelled
        /// dialog leaves it false.
        /// </summary>
        public bool Success { get; private set; }
        /// <summary>
        /// Null unless OK passed validation. It is set even when the insert fails, so check Success
        /// before relying on it.
        /// </summary>
        public LocationDto AddedLocation { get; private set; }

        public dAddLocation()
        {
            Text = "New Location";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(360, 230);
            // Each row takes 28 pixels. After six rows y is 12 + 6 × 28 = 180, so the buttons sit
            // at 184, inside the 230-pixel client height.
            int y = 12;
            foreach (var field in new[] { Tuple.Create("Code", tb_Code), Tuple.Create("Name", tb_Name), Tuple.Create("Address", tb_Addr1),
                Tuple.Create("City", tb_City), Tuple.Create("State", tb_State), Tuple.Create("Zip", tb_Zip) })
            {
                // The label is offset 3 pixels down so its text lines up with the text box beside
                // it.
                Controls.Add(new Label { Text = field.Item1, Left = 12, Top = y + 3, Width = 80 });
                field.Item2.SetBounds(100, y, 240, 20);
                Controls.Add(field.Item2);
                y += 28;
            }
            // OK has no DialogResult of its own, so a failed check leaves the dialog open. Only
            // the click handler closes it.
            var btn_OK = new Button { Name = "btn_OK", Text = "OK", Left = 184, Top = y + 4 };
            var btn_Cancel = new Button { Name = "btn_Cancel", Text = "Cancel", Left = 265, Top = y + 4, DialogResult = DialogResult.Cancel };
            btn_OK.Click += btn_OK_Click;
            Controls.Add(btn_OK);
            Controls.Add(btn_Cancel);
            // Enter fires btn_OK's click handler and Escape fires Cancel.
            AcceptButton = btn_OK;
            CancelButton = btn_Cancel;
        }

        /// <summary>A code that is blank or already a location is refused; otherwise the location is stored.</summary>
        private void btn_OK_Click(object sender, EventArgs e)
        {
            // Clears any earlier message so a corrected code is not still flagged.
            err.SetError(tb_Code, "");
            if (tb_Code.Text.Trim() == string.Empty || LocationModel.Exists(tb_Code.Text))
            {
                err.SetError(tb_Code, "Enter a code that is not a location yet");
                return;
            }
            // The facility comes from QSCommonEnv, not from the user's input.
            var location = new LocationDto { loc_code = tb_Code.Text, loc_name = tb_Name.Text, loc_addr1 = tb_Addr1.Text, loc_city = tb_City.Text,
                loc_state = tb_State.Text, loc_zip = tb_Zip.Text, loc_facility = QSCommonEnv.Facility };
            Success = LocationModel.InsertOrUpdate(location);
            AddedLocation = location;
            // Setting DialogResult closes the modal dialog. It is OK even when Success is false.
            DialogResult = DialogResult.OK;
        }
    }
}
