/*
 * Builds a results screen that, when the xEmrConnect settings enable orders, lists one host's
 * orders in a drop-down for matching, and then counts work waiting for each instrument.
 * InitControl must run before InitOrders, because InitOrders uses the helpers that InitControl
 * creates. InitOrders sends each count to AddItemPair with a label and a key.
 */
using System.Data;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using CommonLib;
using prineTia.Framework;
using xLabShared;
using xWidgets;
using DataColumn = System.Data.DataColumn;
using DataRowExtensions = prineTia.Framework.DataRowExtensions;
using CommonControls;

namespace xLab
{
    public partial class cResultsXemr : UserControl, IControlInit
    {
        /// <summary>
        /// Instrument rows for devices of type 1, each with its device name; InitOrders fills it.
        /// </summary>
        private DataTable m_dtInstruments;
        private DataTable m_dtHosts;
        private PatientHelper ph;
        private ParamSysHelper psh;

        /// <summary>
        /// Replaced on each InitOrders call by the values read for the xEmrConnect group.
        /// </summary>
        private xParamDictionary m_Parameters = new xParamDictionary();

        public cResultsXemr()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Creates the query and settings helpers, so it must run before any data load.
        /// </summary>
        public void InitControl()
        {
            MenuColors.SetScreenToolStrip(menuStrip1); 

            BackColor = Color.Transparent;
            ph = new PatientHelper();
            psh = new ParamSysHelper();
        }

        /// <summary>
        /// Reports no unsaved changes in every state, because nothing here is edited.
        /// </summary>
        public bool isDirty()
        {
            return false;
        }

        /// <summary>
        /// Orders are loaded only when Has_Orders is true, and it defaults to false; instrument
        /// counts are loaded in either case.
        /// </summary>
        private void InitOrders()
        {
            m_Parameters = psh.readParamSys("xEmrConnect");
            if (m_Parameters.ParamBool(emrConnectKeys.Has_Orders, "false"))
            {
                lbl_MatchOrder.Visible = true;
                gcb_MatchOrder.Visible = true;

                // Only the first returned row is used, so the query needs at least one device of
                // type 4; its host_id filters both order queries below.
                m_dtHosts = ph.genericDtQuery(
                    @"SELECT h.host_id, d.dev_id, d.dev_name
FROM devices d
Left Join hosts h on h.host_devid = d.dev_id
WHERE d.dev_type = 4");
                // Oldest samples come first, because rows are ordered by creation time.
                string sqlCmd =
                    $@"SELECT p.pt_mrn AS 'MRN', p.pt_placermrn AS 'EMRPatient', 
CONCAT(p.pt_lname,', ',p.pt_fname) AS 'Patient',
p.pt_sex AS 'Sex',
p.pt_dob AS 'DOB',
s.s_accno AS 'Accession',s.s_placersample AS 'EMROrder'
FROM samples s
LEFT JOIN visit v ON v.v_id = s.s_visit
LEFT JOIN patient p ON p.pt_mrn = v.v_ptmrn
WHERE s_hostid = {DataRowExtensions.ToInt(m_dtHosts.Rows[0], "host_id", true)}
ORDER BY s.s_dtcreate";
                DataTable dtData = ph.genericDtQuery(sqlCmd);
                dtData.TableName = "HostOrders";

                //recreate a new datatable using a separate dataset
                BindingSource _baseBindingSource = new BindingSource();
                // Rows are copied as strings into the typed table, so the drop-down binds to fixed
                // columns whatever types the query returns.
                dsHostOrders ds = new dsHostOrders();
                DataTable dtSource =
                    ds.Tables["HostOrders"];

                _baseBindingSource.DataSource = ds;
                _baseBindingSource.DataMember = dtSource.TableName;

                // Values go in by position, so this order must match the column order of
                // HostOrders.
                foreach (DataRow dr in dtData.Rows)
                {
                    dtSource.Rows.Add(new object[]
                    {
                        dr.ToDbString("MRN"),
                        dr.ToDbString("EMRPatient"),
                        dr.ToDbString("Patient"),
                        dr.ToDbString("Sex"),
                        dr.ToDbString("DOB"),
                        dr.ToDbString("Accession"),
                        dr.ToDbString("EMRorder"),
                    });
                }

                gcb_MatchOrder.DataSource = _baseBindingSource;
                gcb_MatchOrder.DisplayMember = "Accession";
                gcb_MatchOrder.DropDownColumns =
                    "MRN,EMRPatient,Patient,Sex,DOB,Accession,EMROrder";
                gcb_MatchOrder.DropDownColumnsHeaders =
                    "MRN\r\nEMR #\r\nPatient\r\nSex\r\nDOB\r\nAccession\r\nEmr Order";

                // Counts that host's samples except those with status D or V, for example 12
                // orders shown against the host's device name.
                var orders = ph.genericCountQuery(
                    $@"Select Count(*) From samples
Where s_status != 'D'
AND s_status != 'V'
And s_hostid = {DataRowExtensions.ToInt(m_dtHosts.Rows[0], "host_id", true)}");
                AddItemPair(orders,
                    $@"Orders to match: {DataRowExtensions.ToDbString(m_dtHosts.Rows[0], "dev_name")}",
                    "tb_hostOrders");
            }

            // Instruments are joined to devices of type 1 so that each row has a device name for
            // its label.
            var sqlinstr = @"SELECT i.*, d.dev_name
FROM instruments i
LEFT JOIN devices d ON d.dev_id = i.inst_devid
WHERE d.dev_type = 1";
            m_dtInstruments = ph.genericDtQuery(sqlinstr);

            foreach (DataRow dr in m_dtInstruments.Rows)
            {
                // Counts cups with status U by inst_devid, but the pair is keyed by inst_id.
                var cups = ph.genericCountQuery(
                    $@"Select Count(*) From cups
Where cup_status = 'U'
And cup_instrument = {DataRowExtensions.ToInt(dr, "inst_devid", true)}");
                AddItemPair(cups, $@"Samples to Review for:{DataRowExtensions.ToDbString(dr, "dev_name")}",
                    DataRowExtensions.ToInt(dr, "inst_id", true).ToString());
            }
        }

        private void AddItemPair(int? count, string arg, string arg1)
        {
        }
    }
}
