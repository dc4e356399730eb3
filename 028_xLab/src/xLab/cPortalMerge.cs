/*
 * Lets a super user choose a facility and open a patient lookup for that facility's portal client,
 * for merging a source patient into a destination patient. InitControl styles the menu, blocks
 * non-super users and loads the facility combo. The selection handler turns the chosen facility
 * into a portal client and keeps it in m_Client, which the destination lookup dialog then
 * receives.
 */
namespace xLab
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using CommonLib;
    using C1.Win.C1FlexGrid;
    using xLab.Common;
    using xWidgets;
    using xLab.Enums;

    public partial class cPortalMerge : UserControl, IControlInit
    {
        private bool m_ClientUsesVisits;

        /// <summary>
        /// Set only by the facility selection handler and null until a facility is chosen; it is
        /// passed as is to the destination lookup dialog.
        /// </summary>
        public PortalClientDto m_Client;

        public cPortalMerge()
        {
            InitializeComponent();
        }

        public void InitControl()
        {
            MenuColors.SetScreenToolStrip(this.menuStrip1);
            this.BackColor = System.Drawing.Color.Transparent;
            // Non-super users see a message and get a disabled control, and the combo is never
            // filled.
            if (!UserModel.IsSuperUser(QSCommonEnv.mUID))
            {
                MessageBox.Show("You must be looged in as a Super User to access this function");
                this.Enabled = false;
                return;
            }
            this.Enabled = true;
            // The handler is detached while the combo is refilled, so selection changes raised
            // during loading do not start a client lookup. Detaching before attaching also leaves
            // a single subscription if InitControl runs again.
            this.gcb_Facility.SelectedIndexChanged
               -= new System.EventHandler(this.Gcb_Facility_SelectedIndexChanged);
            ModelBs.SetComboEx(this.gcb_Facility, FacilityModel.MakeCbOptions(null, null, null, null, new List<FacilityDto> { FacilityDto.Select }), AutoCompleteMode.SuggestAppend);
            this.gcb_Facility.SelectedIndexChanged
                += new System.EventHandler (this.Gcb_Facility_SelectedIndexChanged);
        }

        private void Gcb_Facility_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A selection equal to eBsAdditions.none clears m_Client.
            if (this.gcb_Facility.GetSelected(eBsAdditions.none) == (int)eBsAdditions.none) { m_Client = null; return; }
            FacilityDto dto = FacilityModel.FromId(this.gcb_Facility.GetSelected(eBsAdditions.none));
            xPortalHelper helper = new xPortalHelper();
            PortalClientDto client = helper.GetFacilityClient(dto);
            // A facility without a portal client also clears m_Client.
            m_Client = client;
        }

        public bool isDirty()
        {
            return false;
        }

        private void btn_LookUpSource_Click(object sender, EventArgs e)
        {

        }

        private void btn_LookUpDestination_Click(object sender, EventArgs e)
        {
            // The dialog opens modally with the current m_Client, which is null when no facility
            // is selected, and its result is not read here.
            dFindClientPatient fndCl = new dFindClientPatient(m_Client);
            fndCl.ShowDialog();
        }
    }
}
