/*
 * Loads the host setup screen. InitControl fills the fixed pick lists and the host list once, with
 * no host chosen. Choosing a host in cb_hosts copies that host's parameters into the controls. It
 * also builds one translation table per lab code table, binds each table to its grid and keeps it
 * in a dt field. The initialize flag is true while this code fills controls and false again once
 * filling ends. Each translation table has its changes accepted at load, so it starts with no
 * pending edits.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using MySqlClient;
using xLabShared;

namespace xLab
{
    /// <summary>
    /// The host chosen in the list shows its parameters on the first tab and, on the others, each
    /// code table of the lab beside the code the host uses for it (its translation).
    /// </summary>
    public partial class cHostSetup
    {
        private HostHelper hh = new HostHelper();
        /// <summary>
        /// Filled by fillHostListBox; cb_hosts shows these hosts' names in the same order.
        /// </summary>
        private List<Host> hostList = new List<Host>();
        /// <summary>
        /// Null until a host is picked in cb_hosts; setupListBoxs leaves this host out of the copy
        /// list.
        /// </summary>
        private Host currentHost;
        /// <summary>
        /// labelprinters[i] appears at cb_LabelPrinter index i + 1, because "None" sits at index 0.
        /// </summary>
        private List<xLabelPrinter> labelprinters = new List<xLabelPrinter>();
        private TabPage currentTab;
        private bool initialize;
        /// <summary>
        /// Each table is returned by translation and is the DataSource of its grid, so grid edits
        /// land in these tables.
        /// </summary>
        private DataTable dtTests, dtPanels, dtResults, dtDoctors, dtLocations, dtRaces, dtRelationships, dtTechCodes;

        public cHostSetup()
        {
            InitializeComponent();
        }

        /// <summary>
        /// fillHostListBox must run before setupListBoxs, since the copy list is built from
        /// hostList. currentHost is still null here, so every host is offered as a copy source.
        /// </summary>
        public void InitControl()
        {
            MenuColors.SetScreenToolStrip(menuStrip1);
            labelprinters = new xDeviceHelper().readLabelPrinterAll();
            cb_LabelPrinter.Items.Clear();
            cb_LabelPrinter.Items.Add("None");
            // The printers are added in list order after "None", which gives the i + 1 index that
            // cb_hosts_SelectedIndexChanged relies on.
            labelprinters.ForEach(p => cb_LabelPrinter.Items.Add(p.device.dev_name.Get()));
            foreach (ComboBox cb in new[] { cb_OrderBy, cb_ReceivedBy, cb_CollectedBy })
                cb.Items.AddRange(new object[] { "None", "Use Host" });
            cb_PatientClass.Items.Add("None");
            cb_PatientLocation.Items.Add("None");
            // Location codes are sorted and placed after "None".
            cb_PatientLocation.Items.AddRange(xLab.Common.LocationModel.Persistent.Select(l => l.loc_code).OrderBy(c => c).ToArray<object>());
            // Copies the patient location items, "None" included, so this must come after they are
            // added.
            cb_SampleLocation.Items.AddRange(cb_PatientLocation.Items.Cast<object>().ToArray());
            currentTab = Tab_Translation;
            fillHostListBox();
            setupListBoxs();
        }

        /// <summary>
        /// Never keeps the user here: the save leaves the translation tables' changes pending, so
        /// they can't tell unsaved edits apart.
        /// </summary>
        public bool isDirty()
        {
            return false;
        }

        /// <summary>
        /// Rebuilds the host combo from a fresh read of all hosts. SelectedIndex -1 leaves no host
        /// chosen, so the selection handler returns at once and no host loads until the user picks
        /// one.
        /// </summary>
        private void fillHostListBox()
        {
            cb_hosts.Items.Clear();
            cb_hosts.Text = string.Empty;
            hostList = hh.readAllHosts(true);
            foreach (Host h in hostList)
                cb_hosts.Items.Add(h.dev_name.Get());
            cb_hosts.SelectedIndex = -1;
        }

        /// <summary>The hosts whose tech codes can be copied: "0" copies the lab's own codes.</summary>
        private void setupListBoxs()
        {
            // Assigning DataSource can raise selection changes, so initialize stays true while the
            // copy source list is rebound.
            initialize = true;
            var sources = new List<KeyValuePair<string, string>> { new KeyValuePair<string, string>("0", "Lab codes") };
            // Compares by reference, so the selected host never appears as its own source. Each
            // key is a host id as a string, and "0" stands for the lab's codes.
            sources.AddRange(hostList.Where(h => h != currentHost).Select(h => new KeyValuePair<string, string>(h.host_id.Get().ToString(), h.dev_name.Get())));
            cb_CopyTechCodes.DataSource = sources;
            cb_CopyTechCodes.ValueMember = "Key";
            cb_CopyTechCodes.DisplayMember = "Value";
            // Leaves no copy source preselected after each rebind.
            cb_CopyTechCodes.SelectedIndex = -1;
            initialize = false;
        }

        /// <summary>The message header of the parameters tab goes into the host's parameters.</summary>
        private void updateParms()
        {
            // Does nothing before a host is chosen. Only these three fields are written back; the
            // rest of the header is not touched here.
            if (currentHost == null) return;
            currentHost.parms.hostparmencoding.Set(tb_Encoding.Text);
            currentHost.parms.hostparmsendapp.Set(tb_SendingApp.Text);
            currentHost.parms.hostparmrecapp.Set(tb_ReceivingApp.Text);
        }

        /// <summary>The attribute bits (hostparmAttrib) the check boxes and radio buttons show, as the save sets them.</summary>
        private IEnumerable<(Action<bool> set, int bit)> attributeBits()
        {
            // Each control is paired with the mask that selects its flag in hostparmAttrib, and
            // the control is shown checked when (attributes & mask) is non-zero. Mask 8 is not in
            // this list because cb_VerifDOB reads it separately.
            foreach (var (box, bit) in new[] { (ckb_Qualitative, 67108864), (ckb_Quantative, 134217728), (ckb_MismatchDOB, 2), (ckb_MissMatchName, 1),
                (ckb_MismatchLog, 4), (ckb_eAddICD, 32), (ckb_LogTestCodes, 16), (ckb_Accession, 1024), (ckb_SendPanels, 16384),
                (ckb_IncludePanelTest, 32768), (ckb_PDF, 4194304), (ckb_NoLimitZEF, 8388608), (ckb_SendInsInfo, 16777216),
                (ckb_CollateOnFiller, 33554432), (ckb_DG1FollowsPV1, 268435456) })
                yield return (v => box.Checked = v, bit);
            // Every radio button receives a value, so a group whose masks are all clear ends with
            // all its buttons unchecked.
            foreach (var (rb, bit) in new[] { (rb_CollDT, 128), (rb_CollAll, 65536), (rb_CollNever, 131072), (rb_eLabelAlways, 256),
                (rb_eLabelCollected, 512), (rb_AllORC, 8192), (rb_NoORC, 2048), (rb_OneOrc, 4096), (rb_FacilityInZPS, 262144),
                (rb_FacilityInOBX, 524288), (rb_FacilityNone, 1048576), (rb_Guid, 2097152) })
                yield return (v => rb.Checked = v, bit);
        }

        private void cb_hosts_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Returns on -1, which fillHostListBox sets after clearing the list.
            if (cb_hosts.SelectedIndex == -1) return;
            // Stays true until the end of the method, while every control and grid is filled.
            initialize = true;
            // Matches by display name, so when two hosts share a name the first one in hostList is
            // chosen.
            currentHost = hostList.Find(h => h.dev_name.Get() == cb_hosts.SelectedItem.ToString());
            HostParameters p = currentHost.parms;
            tb_Encoding.Text = p.hostparmencoding.Get();
            tb_SendingApp.Text = p.hostparmsendapp.Get();
            tb_SendingFacility.Text = p.hostparmsendfacility.Get();
            tb_ReceivingApp.Text = p.hostparmrecapp.Get();
            tb_ReceivingFacility.Text = p.hostparmrecfacility.Get();
            // A hostparmtest value other than "P" or "T" leaves both radio buttons unchecked.
            rb_Production.Checked = p.hostparmtest.Get() == "P";
            rb_Test.Checked = p.hostparmtest.Get() == "T";
            ckb_RequireAck.Checked = p.hostparmack.Get();
            int attributes = p.hostparmAttrib.Get();
            // For example, attributes = 3 checks ckb_MissMatchName (mask 1) and ckb_MismatchDOB
            // (mask 2) and clears every other control.
            foreach (var (set, bit) in attributeBits())
                set((attributes & bit) != 0);
            // Mask 8 set selects item 0; otherwise item 1 is selected.
            cb_VerifDOB.SelectedIndex = (attributes & 8) != 0 ? 0 : 1;
            tb_VerifLastName.Text = p.hostparmLastName.Get()?.ToString();
            tb_VerifFirstName.Text = p.hostparmFirstName.Get()?.ToString();
            // The enum values are used directly as combo indexes, so the combo items must stay in
            // enum order.
            cb_ConnectionType.SelectedIndex = (int)p.hostparmconnection;
            tb_Path.Text = p.hostparmpath.Get();
            cb_NameType.SelectedIndex = (int)p.hostparmnametype;
            tb_Name.Text = p.hostparmfilename.Get();
            cb_ExtensionType.SelectedIndex = (int)p.hostparmexttype;
            tb_Extension.Text = p.hostparmextname.Get();
            // A null IP shows as empty in both the plain and the masked box.
            tb_IP.Text = mtb_IP.Text = p.hostparmip.Get() ?? string.Empty;
            tb_Port.Text = p.hostparmport.Get();
            // FindIndex returns -1 when no printer has this id, which gives index 0, "None". A
            // match at position i gives i + 1.
            cb_LabelPrinter.SelectedIndex = labelprinters.FindIndex(lp => lp.lpd_id.Get() == p.hostparmlabel.Get()) + 1;
            foreach (var (cb, key) in new[] { (cb_OrderDT, "default_OrderDT"), (cb_OrderBy, "default_OrderBy"), (cb_ReceivedDT, "default_ReceivedDT"),
                (cb_ReceivedBy, "default_ReceivedBy"), (cb_CollectedDT, "default_CollectedDT"), (cb_CollectedBy, "default_CollectedBy"),
                (cb_PatientClass, "default_PatientClass"), (cb_PatientLocation, "default_PatientLocation"), (cb_SampleLocation, "default_SampleLocation") })
                cb.SelectedItem = currentHost.hostDefaults.ParamString(key);
            tb_AccountNo.Text = currentHost.hostDefaults.ParamString("account_num", string.Empty);

            // Tests, panels and results carry an Order column. The other tables only pair the lab
            // code with the host code.
            dtTests = translation(fg_Tests, "Select ts_id, ts_code As Code, ts_name As Name From teststatic Order By ts_code",
                currentHost.x_order.Select(o => (o.hxo_tsid.Get(), o.hxo_code.Get(), o.hxo_order.Get())), true);
            dtPanels = translation(fg_Panels, "Select pan_id, pan_code As Code, pan_name As Name From panels Order By pan_code",
                currentHost.x_panel.Select(o => (o.hxp_pid.Get(), o.hxp_code.Get(), o.hxp_order.Get())), true);
            dtResults = translation(fg_Results, "Select rs_id, rs_code As Code, rs_name As Name From resultstatic Order By rs_code",
                currentHost.x_result.Select(o => (o.hxr_rsid.Get(), o.hxr_code.Get(), o.hxr_order.Get())), true);
            dtDoctors = translation(fg_Doctors, "Select doc_id, doc_code As Code, doc_lname As Name From physicians Order By doc_code",
                currentHost.x_doctor.Select(o => (o.hxd_docid.Get(), o.hxd_code.Get(), (int?)null)), false);
            dtLocations = translation(fg_Locations, "Select loc_id, loc_code As Code, loc_name As Name From locations Order By loc_code",
                currentHost.x_location.Select(o => (o.locid.Get(), o.code.Get(), (int?)null)), false);
            dtRaces = translation(fg_Races, "Select sr_idx, sr_code As Code, sr_desc As Name From racestatic Order By sr_code",
                currentHost.x_race.Select(o => (o.raceid.Get(), o.code.Get(), (int?)null)), false);
            dtRelationships = translation(fg_Relationships, "Select rel_id, rel_code As Code, rel_codecode As Name From relationships Order By rel_code",
                currentHost.x_relationship.Select(o => (o.hxrel_relid.Get(), o.hxrel_code.Get(), (int?)null)), false);
            dtTechCodes = translation(fg_TechCodes, "Select UID, ucode As Code, Concat_WS(' ', UFname, ULname) As Name From users Order By ucode",
                currentHost.x_techcode.Select(o => (o.hxt_UID.Get(), o.hxt_code.Get(), (int?)null)), false);
            // Rebuilt now that currentHost is set, so this host drops out of its own copy list.
            setupListBoxs();

            // The tab and parameter panels appear only once a host has been loaded.
            tabControl1.Visible = true;
            gb_InBound.Visible = true;
            gb_LocalParameters.Visible = true;
            initialize = false;
        }

        /// <summary>
        /// The lab's codes (first column the key, then Code and Name) with the host's code beside
        /// each (and its order when withOrder_); only Host Code and Order can be edited.
        /// </summary>
        private static DataTable translation(C1FlexGrid grid_, string sql_, IEnumerable<(int? key, string code, int? order)> host_, bool withOrder_)
        {
            // The query's first column must be the integer key, because rows are matched and
            // hidden by position 0.
            DataTable dt;
            using (var dbSQL = new MySqlClientProxy())
                dt = dbSQL.DtQuery(sql_);
            // Locks the lab's own columns, so only the columns added below can be edited.
            foreach (DataColumn c in dt.Columns)
                c.ReadOnly = true;
            dt.Columns.Add("Host Code", typeof(string));
            if (withOrder_)
                dt.Columns.Add("Order", typeof(int));
            foreach (var (key, code, order) in host_)
            {
                // A linear search on the first column. A null key never equals an int, so such
                // entries find no row. If two host entries share a key, the later one overwrites
                // the earlier.
                DataRow row = dt.Rows.Cast<DataRow>().FirstOrDefault(r => Convert.ToInt32(r[0]) == key);
                // Host entries whose lab row is gone are skipped silently.
                if (row == null) continue;
                row["Host Code"] = code;
                // A null order is stored as DBNull, because a DataRow cannot hold a C# null.
                if (withOrder_) row["Order"] = (object)order ?? DBNull.Value;
            }
            // Makes the loaded host codes the baseline, so only the user's later edits show as
            // Modified rows.
            dt.AcceptChanges();
            grid_.DataSource = dt;
            // Hides the key column by its name from the query.
            grid_.Cols[dt.Columns[0].ColumnName].Visible = false;
            grid_.AutoSizeCols();
            return dt;
        }
    }
}
