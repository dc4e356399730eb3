using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using CommonLib;
using prineTia.Framework;
using xLab.Common;
using xLabShared;
using xWidgets;
using eBsAdditions = xLab.Enums.eBsAdditions;

namespace xLab
{
    /// <summary>
    /// The piece no other piece holds: the constructor, InitControl and the screen's state.
    /// </summary>
    public partial class cOrderEntry : UserControl, IControlInit
    {
        #region state
        // The patient, visit and sample on the screen, and the records a match picks.
        private PatientDto m_Patient = new PatientDto();
        private VisitDto m_Visit = new VisitDto();
        private SampleDto m_Sample = new SampleDto();
        private PatientDto m_PatientToMatch;
        private VisitDto m_SelectedVisitToMatch;
        private dPatientSampleLookup psl;
        private PSLookupIntention thisState = PSLookupIntention.NewPatient;
        private bool m_IsUnmatched;

        // The facility the screen was built for, the one whose order-entry defaults it uses, and
        // the facilities the chosen locations belong to.
        private int? m_facility;
        private int m_Defaultsfacility;
        private int? m_PrimaryLocationFacility;
        private int? m_OrderingLocationFacility;
        private bool m_FacilitySpecificLocsDocs;
        private ReferenceLabDto m_ReferenceLab;

        // The test tabs: the order-entry tests of the facility and each tab's orders and filter.
        private List<OETestDto> m_OeTests = new List<OETestDto>();
        private List<LabOrder> m_LabOrders = new List<LabOrder>();
        private List<LabOrder> m_MicroOrders = new List<LabOrder>();
        private List<LabOrder> m_SendOutOrders = new List<LabOrder>();
        private string m_LabOrdersFilter = string.Empty;
        private string m_MicroOrdersFilter = string.Empty;
        private string m_SendOutOrdersFilter = string.Empty;
        private List<int> reflexTestList = new List<int>();

        // What changed since the screen was filled.
        private bool initialize;
        private bool patientInitialize;
        private bool sampleInitialize;
        private bool newSample;
        private bool mPatientDirty;
        private bool mSampleDirty;
        private bool mEncounterDirty;
        private bool dobChanged;
        private bool sexChanged;
        private bool speciesChanged;
        private bool collectedChanged;
        private bool icdChanged;
        private bool ckboxskip;
        private bool fPrintLabels;
        private bool m_SampleRejectEdit;
        private eOeState m_EncounterState = eOeState.Notchanged;
        private eOeState m_SampleState = eOeState.Notchanged;
        private eOeState m_AoeState = eOeState.Notchanged;
        private icdValidating savingFlag = icdValidating.None;

        // The ICD box being edited, the tab shown, the first field of each group, the lookup's
        // target field, the medication row chosen and the cell the tooltip was last shown for.
        private TextBox currentIcdTb;
        private string currentSampleICD = string.Empty;
        private int currentSampleSeq;
        private TabPage m_CurrentTab;
        private Dictionary<string, Control> FirstTab = new Dictionary<string, Control>();
        private Control lastControl;
        private int selectedMedRow = -1;
        private int TTLastrow = -1;
        private int TTLastcol = -1;

        // The locks held on the patient, visit and sample being edited.
        private LockingDto oPatientLock;
        private LockingDto oVisitLock;
        private LockingDto oSampleLock;

        // Cell styles of the request grids (cs), the panel grid (csp) and the medication grid
        // (csMed), and the field colours of the sysparms.
        private CellStyle csSelected;
        private CellStyle csNotSelected;
        private CellStyle csPlaceHolder;
        private CellStyle csNoWorklist;
        private CellStyle csNoReimburse;
        private CellStyle cspSelected;
        private CellStyle cspNotSelected;
        private CellStyle cspNoWorklist;
        private CellStyle cspNoReimburse;
        private CellStyle csMedSelected;
        private CellStyle csMedNotSelected;
        private CellStyle csMedDeleted;
        private string requiredFieldBackColor;
        private string requiredFieldForeColor;
        private string selectedFieldBackColor;
        private string selectedFieldForeColor;

        // The helpers and the look-up tables of the combo boxes.
        private xLab.Common.PatientHelper ph;
        private xLabShared.TestHelper th;
        private xLab.Common.DateTimeHandler dth;
        private PanelHelper panh;
        private DataTable dtUnits;
        private DataTable dtSex;
        private DataTable dtRace;
        private DataTable dtSpecies;
        #endregion

        public cOrderEntry()
        {
            InitializeComponent();
            this.Readable();
        }

        /// <summary>
        /// Lists the facilities and picks the user's; that lists its label printers, and picking
        /// one builds the screen (Setup).
        /// </summary>
        public void InitControl()
        {
            MenuColors.SetScreenToolStrip(this.menuStrip1);
            ModelBs.SetComboEx(gcb_Facilities, FacilityModel.MakeCbOptions(null, null, null, null, new List<FacilityDto> { FacilityDto.Select }), AutoCompleteMode.SuggestAppend);
            gcb_Facilities.SelectedIndexChanged -= Gcb_Facilities_SelectedIndexChanged;
            gcb_Facilities.SelectedIndexChanged += Gcb_Facilities_SelectedIndexChanged;
            gcb_Facilities.Set(QSCommonEnv.Facility, eBsAdditions.select);
        }

        /// <summary>
        /// Takes the patient, visit and sample the lookup chose. The lookup holds them as the
        /// older records (xLabShared), so the screen reads the same rows as DTOs by their keys.
        /// </summary>
        private void FromLookup(dPatientSampleLookup psl_)
        {
            m_Patient = psl_.thisPatient == null ? null : PatientModel.Read(psl_.thisPatient.pt_mrn.Get(), ePatientRead.Mrn, eModelFlags.All);
            m_Visit = psl_.thisVisit == null ? null : m_Patient?.Visits.Find(v => v.v_id == psl_.thisVisit.v_id.Get());
            m_Sample = psl_.thisSample == null ? null : m_Visit?.Samples.Find(s => s.s_accno == psl_.thisSample.s_accno.Get());
        }
    }
}
