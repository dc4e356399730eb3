/*
 * Dialog for completing a TestData record. On load it fills the container and test-type combos
 * from two database tables. It then shows the test's code and type read-only and selects its
 * container, if one is set. Save requires a container and a volume, copies the form values into
 * localTest, saves them through TestHelper and sets returnState to true. Cancel sets returnState
 * to false; callers read it after the dialog closes.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using xLabShared;
namespace xLab
{
    public partial class dNewTest : Form
    {
        /// <summary>
        /// Save_Click edits this object in place and passes it to saveTestData, so the caller's
        /// object receives the new name, volume, container, flag and note.
        /// </summary>
        public TestData localTest { get; set; }
       

        /// <summary>
        /// False on Cancel and after a successful load; true only once Save has called
        /// saveTestData.
        /// </summary>
        public bool returnState { get; set; }

        xLogger logger = xLogger.Instance;
        DataTable dtContainers = new DataTable();
        DataTable dtTestTypes = new DataTable();

        public dNewTest(TestData localtest)
        {
            InitializeComponent();
            localTest = localtest;
        }

        private void dNewTest_Load(object sender, EventArgs e)
        {
            #region setupTests

            // Declared outside the try block so the finally block can still disconnect if a query
            // throws.
            MySQLHelper MyDB = null;
            try
            {
                MyDB = new MySQLHelper();

                // setup containers
                string strQuery = "Select cs_id,cs_code,cs_name from containerstatic";
                dtContainers = MyDB.dtQuery(strQuery);

                mcb_containers.DataSource = dtContainers;
                mcb_containers.DisplayMember = "cs_name";
                mcb_containers.ValueMember = "cs_id";
                mcb_containers.AutoComplete = true;
                mcb_containers.AutoDropdown = true;
                mcb_containers.SelectedIndex = -1;
                mcb_containers.Text = "";
                // Widths follow the query's column order (cs_id, cs_code, cs_name); the id column
                // gets width 0.
                mcb_containers.ColumnWidths = "0;60;150";

                // setup test types
                strQuery = "Select tt_idx,tt_code,tt_name from testtypestatic";
                dtTestTypes = MyDB.dtQuery(strQuery);

                mcb_TestType.DataSource = dtTestTypes;
                mcb_TestType.DisplayMember = "tt_name";
                mcb_TestType.ValueMember = "tt_idx";
                mcb_TestType.AutoComplete = true;
                mcb_TestType.AutoDropdown = true;
                mcb_TestType.ColumnWidths = "0;60;100";
                mcb_TestType.SelectedIndex = -1;

                // Runs only if both queries succeed.
                returnState = false;
            }
            catch (Exception ex)
            {
                // The error is only logged, and loading continues with whatever tables were
                // already assigned.
                logger.logEvnt(xLogger.ErrorType.Error, "Procedures", ex.Message.ToString());

            }
            finally
            {
                if (MyDB != null)
                {
                    MyDB.Disconnect();
                }
            }
            #endregion




            // display test
            this.tb_TestCode.Text = localTest.ts_code;
            tb_TestCode.Enabled = false;
            this.tb_TestName.Text = localTest.ts_name;
            // Matched against tt_idx. The combo is then disabled, so the type cannot change.
            mcb_TestType.SelectedValue = localTest.ts_type;
            mcb_TestType.Enabled = false;

            this.mtb_Volume.Text = "";
            // With no container set, the combo stays empty, so Save will ask for one.
            if (localTest.ts_primarycontainer != null)
            { 
                mcb_containers.SelectedValue = localTest.ts_primarycontainer;
           
            }
            else{
                mcb_containers.SelectedIndex = -1;

            }
            
            this.tb_Note.Text = "";

            this.tb_TestName.Focus();

        }

        private void Save_Click(object sender, EventArgs e)
        {
            lbl_TestError.Text = "";
            // The volume mask accepts up to five digits; an empty box or an unselected container
            // stops the save.
            if (mcb_containers.SelectedIndex == -1 || mtb_Volume.Text == "")
            {
                lbl_TestError.Text = "You must provide both a Volume this test requires and a Container";
                lbl_TestError.Visible = true;
                return;
            }
            
            // null is passed as the fallback value for the conversion.
            localTest.ts_volume = TypeConvert.ToOrOther<int?>(mtb_Volume.Text, null);
            
            // SelectedValue is the row's cs_id; the "as" cast gives null if that value is not a
            // boxed int.
            localTest.ts_primarycontainer = mcb_containers.SelectedValue as int?;
            localTest.ts_confidential = ck_confidential.Checked;
            localTest.ts_name = tb_TestName.Text;
            localTest.ts_note = tb_Note.Text;

            TestHelper testHelp = new TestHelper();
            // If saving throws, returnState stays unchanged and the dialog stays open.
            testHelp.saveTestData(localTest);

            returnState = true;
            Close();
        }
        private void Cancel_Click(object sender, EventArgs e)
        {
            returnState = false;
            Close();
        }

        

        
    }
}
