/*
 * Fills a dashboard panel with pairs of a count box and a caption, built at run time rather than
 * in the designer. InitControl reads the xEmrConnect parameters, may add one pair for pending host
 * orders, then adds one pair per instrument for cups awaiting review, querying each count through
 * PatientHelper. AddItemPair places each new pair 26 pixels below the previous one, using the two
 * offset fields as shared position state, so pairs appear in the order InitControl adds them.
 */
using CommonLib;
using C1.Win.C1FlexGrid;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using prineTia.Framework;
using xLabShared;

namespace xLab
{
    public partial class Dashboard : UserControl,IControlInit
    {
        private DataTable m_dtInstruments = null;
        private DataTable m_dtHosts = null;
        private PatientHelper ph;
        private ParamSysHelper psh;
        /// <summary>
        /// Next y position for a count box and for its label; the label sits 3 pixels lower than
        /// its box. Both grow by 26 per pair, so the second pair lands at 132 and 135.
        /// </summary>
        int m_TextBoxOffset = 106;
        int m_LabelOffset = 109;
        xParamDictionary m_Parameters = new xParamDictionary();

        public Dashboard()
        {
            InitializeComponent();
        }

        public void InitControl()
        {
            MenuColors.SetScreenToolStrip(menuStrip1);
            BackColor = Color.Transparent;
            ph = new PatientHelper();
            psh = new ParamSysHelper();
            // Replaces the empty dictionary created with the field by the stored xEmrConnect
            // settings; Has_Orders falls back to false when unset.
            m_Parameters = psh.readParamSys("xEmrConnect");
            if (m_Parameters.ParamBool(emrConnectKeys.Has_Orders, "false") == true)
            {                
                // Only the first returned row is used, so this expects at least one device of type
                // 4.
                m_dtHosts = ph.genericDtQuery("SELECT h.host_id, d.dev_id, d.dev_name\r\nFROM devices d\r\nLeft Join hosts h on h.host_devid = d.dev_id\r\nWHERE d.dev_type = 4");
                // Counts samples whose status is neither D nor V for that first host.
                int orderCount = ph.genericCountQuery(string.Format("Select Count(*) From samples\r\nWhere s_status != '{0}'\r\nAND s_status != '{1}'\r\nAnd s_hostid = {2}","D","V",m_dtHosts.Rows[0].ToInt("host_id")));
                AddItemPair(orderCount, $"Orders to match: {m_dtHosts.Rows[0].ToDbString("dev_name")}", "tb_hostOrders");
            }
            string strQuery = "SELECT i.*, d.dev_name\r\nFROM instruments i\r\nLEFT JOIN devices d ON d.dev_id = i.inst_devid\r\nWHERE d.dev_type = 1"; 
            m_dtInstruments = ph.genericDtQuery(strQuery);
            foreach (DataRow dr in m_dtInstruments.Rows)
            {
                // Counts cups with status U whose instrument matches this row's inst_devid, while
                // the box itself is named after inst_id.
                int cupsCount = ph.genericCountQuery(string.Format("Select Count(*) From cups\r\nWhere cup_status = '{0}'\r\nAnd cup_instrument = {1}","U",dr.ToInt("inst_devid")));
                AddItemPair(cupsCount, "Samples to Review for:" + dr.ToDbString("dev_name"), dr.ToInt("inst_id").ToString());
            }       

        }

        /// <summary>
        /// Always reports no unsaved changes.
        /// </summary>
        public bool isDirty()
        {
            return false;
        }

        void AddItemPair(int count,string label,string name)
        {
            TextBox tb = new TextBox { Text = count.ToString(), Location = new Point(68, m_TextBoxOffset), Name = name, Size = new Size(32, 20) };
            Controls.Add(tb);
            Label lbl = new Label { Text = label, Location = new Point(118, m_LabelOffset) };
            Controls.Add(lbl);
            m_TextBoxOffset += 26;
            m_LabelOffset += 26;
        }

    }
}
