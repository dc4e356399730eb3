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

    /// <summary>A report of the lab's own design.</summary>
    public class CustomReports : ReportDataSet { public CustomReports() : base("CustomReports") { } }
}
