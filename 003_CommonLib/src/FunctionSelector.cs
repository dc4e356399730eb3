/*
 * Shows a borderless picker form listing every function read by FunctionHelper in a grid, placed
 * at the on-screen top-left corner of the owner control. Hovering over a row shows that function's
 * tooltip text, which is stored as user data on the row's func_key cell. Clicking a data cell
 * stores that row's func_key in selectedKey and closes the form. Cancel closes it with selectedKey
 * left empty, so callers read selectedKey after the form closes.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using C1.Win.C1FlexGrid;
using xLabShared;

namespace CommonLib
{
    public partial class FunctionSelector : Form
    {
        public string selectedKey { get; set; }
        public Control OwnerControl { get; set; }
        // tool tip row and col for fg_Functions
        int TTLastrow, TTLastcol;
        public FunctionSelector(Control control)
        {
            InitializeComponent();
            OwnerControl = control;
            selectedKey = string.Empty;
        }

        private Point thisLocation { get; set; }
        private int x { get; set; }
        private int y { get; set; }

        private void FunctionSelector_Load(object sender, EventArgs e)
        {
            setupFunctionList();
            this.Location = this.OwnerControl.PointToScreen(new Point(0, 0));
        }

        private void setupFunctionList()
        {
            string usage = string.Empty;
            // Keeps only the header row 0; column 0 stays hidden by the designer settings, so data
            // uses columns 1 and 2.
            fg_Functions.Rows.Count = 1;
            fg_Functions.Cols.Count = 3;
            fg_Functions.Cols[1].Name = "func_key";
            fg_Functions.Cols[2].Name = "func_description";
            fg_Functions.Rows[0][1] = "Function";
            fg_Functions.Rows[0][2] = "Description";
            fg_Functions.ExtendLastCol = true;

            FunctionHelper fh = new FunctionHelper();
            ABList<Function> flist = fh.readFunctions();
            // On a read failure the grid keeps only its header, and the mouse handlers below are
            // never attached.
            if (flist == null)
                return;

            foreach (Function thisFunc in flist)
            {
                fg_Functions.Rows.Add();
                fg_Functions.Rows[fg_Functions.Rows.Count - 1]["func_key"] = thisFunc.func_key.Get();
                fg_Functions.Rows[fg_Functions.Rows.Count - 1]["func_description"] = thisFunc.func_description.Get();
                usage = thisFunc.func_tooltip.Get();
                fg_Functions.SetUserData(fg_Functions.Rows.Count - 1, "func_key", usage);
            }
            fg_Functions.AutoSizeCols();
            // Handlers are attached here, after the rows are filled.
            fg_Functions.MouseMove += fg_Functions_MouseMove;
            fg_Functions.MouseUp += fg_Functions_MouseUp;
        }

        private void fg_Functions_MouseUp(object sender, MouseEventArgs e)
        {
            int mouserow = fg_Functions.MouseRow;
            int mousecol = fg_Functions.MouseCol;

            // Ignores the header row, column 0, and the -1 that MouseRow or MouseCol give outside
            // any cell.
            if (mouserow < 1 || mouserow > fg_Functions.Rows.Count - 1 || mousecol < 1)
                return;

            selectedKey = fg_Functions.Rows[mouserow]["func_key"].ToString();
            Close();
        }

        private void fg_Functions_MouseMove(object sender, MouseEventArgs e)
        {
            string usage;
            int mouserow = fg_Functions.MouseRow;
            int mousecol = fg_Functions.MouseCol;

            // stop wadering mouse tooltip
            if (fg_Functions.MouseRow < 1 || fg_Functions.MouseCol < 1)
            {
                TT.RemoveAll();
                TTLastcol = mousecol;
                TTLastrow = mouserow;
                return;
            }
            // first, check if there is a movement
            if (mouserow != TTLastrow || mousecol != TTLastcol)
            {
                usage = (string)fg_Functions.GetUserData(fg_Functions.MouseRow, "func_key");
                TT.SetToolTip(fg_Functions, usage);
                TTLastcol = mousecol;
                TTLastrow = mouserow;
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
