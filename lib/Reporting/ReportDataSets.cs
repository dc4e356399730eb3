using System.Data;

namespace Reporting
{
    /// <summary>
    /// Base of the typed report data sets: a DataSet named after the report, with one table per
    /// section of the layout and a text column per field the report code writes.
    /// </summary>
    public class ReportDataSet : DataSet
    {
        protected ReportDataSet(string name_) : base(name_)
        {
        }

        protected void AddTable(string name_, params string[] columns_)
        {
            DataTable table = Tables.Add(name_);
            foreach (string column in columns_)
                table.Columns.Add(column, typeof(string));
        }
    }

    /// <summary>The result report of a sample: lab header, patient, sample, results.</summary>
    public class crSampleReport : ReportDataSet
    {
        public crSampleReport() : base("crSampleReport")
        {
            AddTable("Header", "Facility", "Address", "City", "State", "Zip", "Phone", "ReportType", "Printed");
            AddTable("Patient", "Name", "Mrn", "Dob", "Sex", "Physician", "Location");
            AddTable("Sample", "Accession", "Collected", "Received", "Status", "Comments");
            AddTable("Results", "Test", "TestName", "Result", "Name", "Value", "Units", "Range", "Flag", "Status", "Verified");
        }
    }

    /// <summary>The rejection notice of a sample: lab header, patient, sample and the reason.</summary>
    public class crSampleReject : ReportDataSet
    {
        public crSampleReject() : base("crSampleReject")
        {
            AddTable("Header", "Facility", "Address", "City", "State", "Zip", "Phone", "ReportType", "Printed");
            AddTable("Patient", "Name", "Mrn", "Dob", "Sex", "Physician", "Location");
            AddTable("Sample", "Accession", "Collected", "Received", "Status", "Comments");
            AddTable("Reason", "Reason");
        }
    }

    /// <summary>The page that tells a fax recipient which physician or location the faxes are for.</summary>
    public class FaxValidation : ReportDataSet
    {
        public FaxValidation() : base("FaxValidation")
        {
            AddTable("Header", "Facility", "Address", "City", "State", "Zip", "Phone", "ReportType", "Printed");
            AddTable("Recipient", "Code", "Name", "Fax", "Phone");
        }
    }

    /// <summary>A requisition of an order: the client, the patient with the accession barcode and the
    /// physician's signature (images), the medications, the insurance, and the tests of each
    /// container.</summary>
    public class xRequisition : ReportDataSet
    {
        public xRequisition() : base("xRequisition")
        {
            AddTable("ClientInformation", "ID", "Name", "Addr1", "Addr2", "City", "State", "Zip", "Phone", "Country", "Island", "ClientId");
            AddTable("Patient", "Client", "ID", "FirstName", "LastName", "Middle", "Sex", "DOB", "Mrn", "OrderDt", "CollectedDt", "OrderingPhysician", "Fasting");
            Tables["Patient"].Columns.Add("Requisition", typeof(byte[]));
            Tables["Patient"].Columns.Add("SignatureImage", typeof(byte[]));
            AddTable("Medications", "RequisitionId", "Medications");
            AddTable("Insurance", "RequisitionId", "gLastName", "gFirstName", "gInitial", "gAddr1", "gAddr2", "gCity", "gState", "gRelationship",
                "pCompanyName", "pPolicy", "pGroup", "pCarrier", "pAddress", "pCityStateZip", "pFirstName", "pLastName", "pRelationship",
                "sCompanyName", "sPolicy", "sGroup", "sCarrier", "sAddress", "sCityStateZip", "sFirstName", "sLastName", "sRelationship");
            AddTable("SampleContainer", "SampleContainerId", "ID", "Name");
            AddTable("Tests", "id", "TestName", "TestCode");
        }
    }

    /// <summary>Pain-management screen report.</summary>
    public class crPMReport : ReportDataSet { public crPMReport() : base("crPMReport") { } }

    /// <summary>Pain-management cumulative report.</summary>
    public class crPMCumulative : ReportDataSet { public crPMCumulative() : base("crPMCumulative") { } }

    /// <summary>Cumulative report of a patient.</summary>
    public class crPatientCumulative : ReportDataSet { public crPatientCumulative() : base("crPatientCumulative") { } }

    /// <summary>Pain-management summary.</summary>
    public class Millennium : ReportDataSet { public Millennium() : base("Millennium") { } }

    /// <summary>Fax cover sheet.</summary>
    public class FaxCover : ReportDataSet { public FaxCover() : base("FaxCover") { } }

    /// <summary>A drug's metabolites.</summary>
    public class Metabolites : ReportDataSet { public Metabolites() : base("Metabolites") { } }

    /// <summary>A drug's class.</summary>
    public class DrugClass : ReportDataSet { public DrugClass() : base("DrugClass") { } }

    /// <summary>Related drugs.</summary>
    public class DrugRelationship : ReportDataSet { public DrugRelationship() : base("DrugRelationship") { } }

    /// <summary>The top part of a combined report.</summary>
    public class SubReport : ReportDataSet { public SubReport() : base("SubReport") { } }

    /// <summary>The collection list of received containers: per site (Link) its containers, their counts and total, and the samples.</summary>
    public class SampleCollection : ReportDataSet
    {
        public SampleCollection() : base("SampleCollection")
        {
            AddTable("dt_Site", "Site", "Link");
            AddTable("dt_Containers", "Link", "Container", "Count");
            AddTable("Totals", "TotalContainers", "Link");
            AddTable("dt_Samples", "Site", "Link", "Patient", "Sex", "Accession", "Site_ID", "Container", "Group");
        }
    }

    /// <summary>A report of the lab's own design.</summary>
    public class CustomReports : ReportDataSet { public CustomReports() : base("CustomReports") { } }

    /// <summary>The billing report: patients, their visits, samples and billed orders.</summary>
    public class crBilling : ReportDataSet
    {
        public crBilling() : base("crBilling")
        {
            AddTable("Patient", "pat_Name", "pat_PID", "pat_DOB", "DateRange");
            AddTable("Visit", "v_id", "v_billtype", "v_ptmrn", "v_ins_name", "Show");
            AddTable("Sample", "s_accno", "s_dtcollected", "s_orderdoc", "s_ordloc", "s_upin", "s_visit", "s_id", "s_icd1", "s_icd2", "s_icd3");
            AddTable("Order", "TestName", "ICD", "Price", "o_sid", "CPT");
        }
    }

    /// <summary>The test compendium: tests, their results, alpha codes and ranges.</summary>
    public class TestReport : ReportDataSet
    {
        public TestReport() : base("TestReport")
        {
            AddTable("Test", "ts_id", "ts_code", "ts_name", "ts_type", "ts_cpt", "Tube", "Notes");
            AddTable("Results", "ts_id", "rs_id", "rs_code", "rs_name", "rs_units", "rs_resultrequired", "ts_dp", "TechnicalRange", "Calculation", "ResultType");
            AddTable("AlphaResults", "Code", "Description", "Flag", "rs_id");
            AddTable("ReferenceRanges", "AgeLow", "AgeHi", "Sex", "Species", "CriticalLow", "Low", "High", "CriticalHigh", "rs_id");
            AddTable("DeltaRanges", "AgeLow", "AgeHi", "Sex", "Species", "RangeA", "RangeB", "rs_id");
        }
    }

    /// <summary>The list of results by result type.</summary>
    public class ResultReport : ReportDataSet
    {
        public ResultReport() : base("ResultReport")
        {
            AddTable("Results", "rs_id", "rts_name", "rs_code", "rs_name", "rs_units", "rs_dp", "rs_techrnglow", "rs_techrnghigh", "drgf_name", "usedby");
        }
    }

    /// <summary>Medications with the metabolites they are related to.</summary>
    public class RelationshipReport : ReportDataSet
    {
        public RelationshipReport() : base("RelationshipReport")
        {
            AddTable("Medication", "Medication", "Class", "link");
            AddTable("Metabolite", "Code", "Name", "Link", "ActiveHrs", "Cutoff", "UpperLimit", "DecimalPoint", "Units", "UsedIn");
        }
    }

    /// <summary>The metabolites with their detection times and medications.</summary>
    public class MetaboliteSummary : ReportDataSet
    {
        public MetaboliteSummary() : base("MetaboliteSummary")
        {
            AddTable("Metabolite", "Code", "Name", "IncludeText", "TakenFrom", "TakenTo", "DetectionWindow", "Inconsistent", "Present", "link", "Medications");
        }
    }

    /// <summary>Drug parents with their metabolites or medications.</summary>
    public class ParentBy : ReportDataSet
    {
        public ParentBy() : base("ParentBy")
        {
            AddTable("Parent", "IDX", "Name", "Link");
            AddTable("Metabolite", "IDX", "Code", "Name", "link", "TakenFrom", "TakenTo", "DetectionWindow", "Inconsistent", "Present");
            AddTable("Medication", "IDX", "Name", "link");
        }
    }
    /// <summary>The QC report: the lab header, instruments, control materials, per procedure its
    /// statistics and Levey-Jennings chart (image), and the runs.</summary>
    public class dsQCReport : ReportDataSet
    {
        public dsQCReport() : base("dsQCReport")
        {
            AddTable("Header", "Facility", "Address", "City", "State", "Zip", "Phone", "RptName", "link");
            AddTable("Instrument", "Inst_name", "INST_ID", "link");
            AddTable("QCM", "QCM_Name", "QCM_LOT", "QCM_Exp", "QCM_ID", "INST_ID");
            AddTable("Procedures", "Comments", "Proc_name", "Rs_ID", "QCM_ID", "Rs_ID_QCM_ID", "N", "Mean", "SD", "CV", "Entered_Mean", "Entered_2sd");
            Tables["Procedures"].Columns.Add("LJ_Image", typeof(byte[]));
            AddTable("QCTabular", "RunDateTime", "Value", "Status", "SD", "Tech", "Comment", "Rs_ID", "Rs_ID_QCM_ID", "sdOut", "AutoInc");
        }
    }

    /// <summary>The container list of a worklist.</summary>
    public class Worklist_SampleList : ReportDataSet
    {
        public Worklist_SampleList() : base("Worklist_SampleList")
        {
            AddTable("Header", "Worklist", "Instrument", "IDX");
            AddTable("SampleList", "ContainerID", "Accession", "Patient", "MRN", "DOB", "Tests", "Sex", "IDX");
        }
    }

    /// <summary>The critical results called to a location: the lab header, patient, sample and results.</summary>
    public class CriticalCallReport : ReportDataSet
    {
        public CriticalCallReport() : base("CriticalCallReport")
        {
            AddTable("Header", "Facility", "Address", "City", "State", "Zip", "Phone", "ReportType", "Printed");
            AddTable("Patient", "Name", "Mrn", "Dob", "Sex", "Physician", "Location");
            AddTable("Sample", "Accession", "Collected", "Received", "Status", "Comments");
            AddTable("Results", "Name", "Value", "Flag", "Acknowledged");
        }
    }
}
