/*
 * Holds the record classes for the patient tree that PatientHelper reads and writes. A patient
 * holds its visits, and a visit holds its samples and one insurance row. A sample holds its
 * orders, its cups (each with tests and results), its result rows, diagnoses, medications, copy-to
 * physicians and attachments. Each column is a value container field named after its database
 * column, or carries a Column attribute where the field name differs; PatientHelper sets each
 * record's status to New, Modified or Deleted before saving. A cresults row and its sample's
 * resultList hold the same DResult object, so an edit through one shows through the other;
 * Sample.Clone copies a sample by reflection over its fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using xLab.Enums;

namespace xLabShared
{
    /// <summary>A row of patient, with the visits (and their samples) read with it.</summary>
    public class Patient : LabRecord
    {
        /// <summary>
        /// The patient's key: readPatient and mrnExists look a patient up by it, savePatient
        /// replaces "&lt;AUTO&gt;" with the next MRN counter value, and updates find the row by it,
        /// so it must not change on a saved patient.
        /// </summary>
        public StringContainer pt_mrn = new StringContainer();
        public StringContainer pt_placermrn = new StringContainer();
        public StringContainer pt_fname = new StringContainer();
        public StringContainer pt_lname = new StringContainer();
        public StringContainer pt_mi = new StringContainer();
        /// <summary>
        /// Birth time; calcRefRange measures the age in hours from it to the sample's collection
        /// time to choose an age band.
        /// </summary>
        public DateTimeContainer pt_dob = new DateTimeContainer();
        public StringContainer pt_tob = new StringContainer();
        /// <summary>
        /// Compared as text with refrng_sex when choosing a reference range; rows marked "U" are
        /// used when none match it.
        /// </summary>
        public StringContainer pt_sex = new StringContainer();
        /// <summary>
        /// Passed to calcRefRange, which matches it against refrng_species to narrow the reference
        /// ranges.
        /// </summary>
        public NullableInt32Container pt_race = new NullableInt32Container();
        public NullableInt32Container pt_species = new NullableInt32Container();
        public NullableInt32Container pt_primarylocation = new NullableInt32Container();
        public NullableInt32Container pt_primaryphysician = new NullableInt32Container();
        public StringContainer pt_ssn = new StringContainer();
        public StringContainer pt_maidenname = new StringContainer();
        public StringContainer pt_addr1 = new StringContainer();
        public StringContainer pt_addr2 = new StringContainer();
        public StringContainer pt_city = new StringContainer();
        public StringContainer pt_city2 = new StringContainer();
        public StringContainer pt_state = new StringContainer();
        public StringContainer pt_zip = new StringContainer();
        public StringContainer pt_country = new StringContainer();
        public StringContainer pt_hphone = new StringContainer();
        public StringContainer pt_wphone = new StringContainer();
        public StringContainer pt_cell = new StringContainer();
        public StringContainer pt_email = new StringContainer();
        public StringContainer pt_comments = new StringContainer();
        public NullableInt32Container pt_createby = new NullableInt32Container();
        public DateTimeContainer pt_dtcreate = new DateTimeContainer();

        /// <summary>
        /// readPatient fills it with every visit, newest admission first; readBySample leaves just
        /// the one visit of the accession; readVisit with a patient replaces that visit's entry by
        /// v_id.
        /// </summary>
        public List<Visit> visits = new List<Visit>();
        /// <summary>The samples read with the patient by accession (readBySample).</summary>
        public List<Sample> samplist = new List<Sample>();

        /// <summary>
        /// Returns the field's own list, so adding to it changes the patient.
        /// </summary>
        public List<Visit> Visits
        {
            get { return visits; }
        }
    }

    /// <summary>A row of visit, with its samples and insurance.</summary>
    public class Visit : LabRecord
    {
        /// <summary>
        /// The visit's key; saveVisit numbers it from the VISIT counter when empty or
        /// "&lt;AUTO&gt;", then copies it onto the insurance row, and new samples copy it into
        /// s_visit.
        /// </summary>
        public StringContainer v_id = new StringContainer();
        /// <summary>
        /// Links the visit to Patient.pt_mrn; readVisits selects by it and addNewVisit copies it
        /// from the patient.
        /// </summary>
        public StringContainer v_ptmrn = new StringContainer();
        public NullableInt32Container v_type = new NullableInt32Container();
        /// <summary>
        /// Sort key of readVisits (newest first); addNewVisit sets it to the current time.
        /// </summary>
        public DateTimeContainer v_dtadmit = new DateTimeContainer();
        public NullableInt32Container v_billtype = new NullableInt32Container();
        public StringContainer v_emr = new StringContainer();
        public StringContainer v_placerVisit = new StringContainer();
        public StringContainer v_room = new StringContainer();
        public StringContainer v_ward = new StringContainer();
        public NullableDecimalContainer v_height = new NullableDecimalContainer();
        public NullableDecimalContainer v_weight = new NullableDecimalContainer();
        public StringContainer v_heightunits = new StringContainer();
        public StringContainer v_weightunits = new StringContainer();

        /// <summary>
        /// Filled by readSamplesByVisit in s_id order; readBySample cuts it down to the single
        /// sample read by accession.
        /// </summary>
        public List<Sample> samples = new List<Sample>();
        /// <summary>
        /// An empty record stays here when the visit has no visitins row; saveVisit writes it only
        /// when its status is not Unchanged.
        /// </summary>
        public VisitInsurance insurance = new VisitInsurance();

        /// <summary>
        /// Returns the field's own list, not a copy.
        /// </summary>
        public List<Sample> Samples
        {
            get { return samples; }
        }
    }

    /// <summary>A row of visitins: the guarantor and the primary and secondary insurance of a visit.</summary>
    public class VisitInsurance : LabRecord
    {
        /// <summary>
        /// Key that DbRecord.Save is given when saveVisit writes this row.
        /// </summary>
        public NullableInt32Container vins_idx = new NullableInt32Container();
        /// <summary>
        /// Set by saveVisit to the visit's v_id before every save, so a visit numbered on insert
        /// still links its insurance.
        /// </summary>
        public StringContainer vins_vid = new StringContainer();
        public StringContainer vins_glname = new StringContainer();
        public StringContainer vins_gfname = new StringContainer();
        public StringContainer vins_gmi = new StringContainer();
        public StringContainer vins_gaddr1 = new StringContainer();
        public StringContainer vins_gaddr2 = new StringContainer();
        public StringContainer vins_gcity = new StringContainer();
        public StringContainer vins_gcity2 = new StringContainer();
        public StringContainer vins_gstate = new StringContainer();
        public StringContainer vins_gcountry = new StringContainer();
        public StringContainer vins_gzip = new StringContainer();
        public NullableInt32Container vins_grelationship = new NullableInt32Container();
        public BooleanContainer vins_workmanscomp = new BooleanContainer();
        /// <summary>
        /// vins_pinsurance to vins_prelationship and vins_sinsurance to vins_srelationship are two
        /// groups of the same shape.
        /// </summary>
        public NullableInt32Container vins_pinsurance = new NullableInt32Container();
        public StringContainer vins_pfname = new StringContainer();
        public StringContainer vins_plname = new StringContainer();
        public StringContainer vins_pmi = new StringContainer();
        public StringContainer vins_pgroup = new StringContainer();
        public StringContainer vins_pplancode = new StringContainer();
        public StringContainer vins_ppolicy = new StringContainer();
        public NullableInt32Container vins_prelationship = new NullableInt32Container();
        public NullableInt32Container vins_sinsurance = new NullableInt32Container();
        public StringContainer vins_sfname = new StringContainer();
        public StringContainer vins_slname = new StringContainer();
        public StringContainer vins_smi = new StringContainer();
        public StringContainer vins_sgroup = new StringContainer();
        public StringContainer vins_splancode = new StringContainer();
        /// <summary>
        /// The field name vins_spolocy differs from the column vins_spolicy, which is named here;
        /// code uses the field name, SQL the column name.
        /// </summary>
        [Column("vins_spolicy")]
        public StringContainer vins_spolocy = new StringContainer();
        public NullableInt32Container vins_srelationship = new NullableInt32Container();
    }

    /// <summary>A row of samples with everything ordered on it.</summary>
    public class Sample : LabRecord
    {
        public NullableInt32Container s_id = new NullableInt32Container();
        /// <summary>
        /// Accession number: readSample and readBySample find the sample by it, samplepdf rows are
        /// keyed by it, and saveSample replaces "&lt;AUTO&gt;" with the next ACCNO counter value.
        /// </summary>
        public StringContainer s_accno = new StringContainer();
        /// <summary>
        /// Points at Visit.v_id; saveSample and addSampleOrder copy it into each order's o_vid.
        /// </summary>
        public StringContainer s_visit = new StringContainer();
        public StringContainer s_placersample = new StringContainer();
        public StringContainer s_status = new StringContainer();
        public StringContainer s_comments = new StringContainer();
        /// <summary>
        /// samplePrep carries it onto the orders and cups, and turns open and collected items into
        /// "C" when it is true, else "O".
        /// </summary>
        public BooleanContainer s_collected = new BooleanContainer();
        /// <summary>
        /// Copied onto orders and cups by samplePrep, and the end of the age used by
        /// updateReferenceRanges.
        /// </summary>
        public DateTimeContainer s_dtcollected = new DateTimeContainer();
        public DateTimeContainer s_dtordered = new DateTimeContainer();
        public DateTimeContainer s_dtreceived = new DateTimeContainer();
        public DateTimeContainer s_dtcreate = new DateTimeContainer();
        public DateTimeContainer s_dtbilled = new DateTimeContainer();
        public NullableInt32Container s_bycollected = new NullableInt32Container();
        /// <summary>
        /// samplePrep uses it only for orders that have no orderer yet.
        /// </summary>
        public NullableInt32Container s_byordered = new NullableInt32Container();
        public NullableInt32Container s_byreceived = new NullableInt32Container();
        public NullableInt32Container s_bycreated = new NullableInt32Container();
        public NullableInt32Container s_orderlocation = new NullableInt32Container();
        public NullableInt32Container s_orderphysician = new NullableInt32Container();
        public NullableDecimalContainer s_vol = new NullableDecimalContainer();
        public StringContainer s_volunit = new StringContainer();
        public BooleanContainer s_fasting = new BooleanContainer();
        public NullableDecimalContainer s_fastinghrs = new NullableDecimalContainer();

        /// <summary>
        /// Written by saveSample; orders marked Deleted leave the list once they are saved.
        /// </summary>
        public List<Order> orders = new List<Order>();
        /// <summary>
        /// Written by updateSample, each cup with its tests and results.
        /// </summary>
        public List<Cup> cuplist = new List<Cup>();
        /// <summary>
        /// Holds the same DResult objects as the cups' cresults.resultdata, so updateSample can
        /// copy each saved r_id onto cr_rid.
        /// </summary>
        public List<DResult> resultList = new List<DResult>();
        public List<DContainer> containerList = new List<DContainer>();
        /// <summary>
        /// saveSample rewrites all xsamptoicd rows of the sample from this list.
        /// </summary>
        public List<ICD> ICDlist = new List<ICD>();
        /// <summary>
        /// saveSample rewrites xsamptodoc from the entries whose status is not REMOVE.
        /// </summary>
        public List<DOCSELECT> copyTo = new List<DOCSELECT>();
        public List<SPANELS> panels = new List<SPANELS>();
        public List<SampleDrugs> sampleMeds = new List<SampleDrugs>();
        public List<Sample_Pdf> SampleAttachments = new List<Sample_Pdf>();

        /// <summary>The order location as a number, 0 for none.</summary>
        public int s_orderlocation_
        {
            // A null order location reads as 0; the setter always stores the number it is given,
            // so 0 is stored as 0, not as null.
            get { return s_orderlocation.Get() ?? 0; }
            set { s_orderlocation.Set(value); }
        }

        /// <summary>A copy of the sample's own values and lists (the records in the lists are shared).</summary>
        public Sample Clone()
        {
            // Walks every public field of Sample: a value container gets the source's value in the
            // copy's own container, and a list gets the source's items added to the copy's fresh
            // list. For example, a sample with 3 orders gives a clone with a new list of the same
            // 3 Order objects; adding to the clone's list leaves the original alone, but editing
            // an order shows in both.
            Sample copy = new Sample();
            foreach (var f in typeof(Sample).GetFields())
            {
                object v = f.GetValue(this);
                if (v is IValueContainer)
                    ((IValueContainer)f.GetValue(copy)).Set(((IValueContainer)v).Value);
                else if (v is System.Collections.IList)
                {
                    var list = (System.Collections.IList)f.GetValue(copy);
                    foreach (object o in (System.Collections.IList)v)
                        list.Add(o);
                }
            }
            // Status is set last so the clone saves the way the source would, e.g. a New source
            // gives a clone that inserts.
            copy.status = status;
            return copy;
        }
    }

    /// <summary>A row of orders: one test ordered on a sample.</summary>
    public class Order : LabRecord
    {
        public NullableInt32Container o_id = new NullableInt32Container();
        /// <summary>
        /// Set by saveSample to the sample's s_id before each order is saved.
        /// </summary>
        public NullableInt32Container o_sid = new NullableInt32Container();
        public StringContainer o_vid = new StringContainer();
        /// <summary>
        /// The test id that ties the order to its cup tests (ct_tsid) and cup results (cr_ctest) in
        /// samplePrep and removeSampleOrder.
        /// </summary>
        public NullableInt32Container o_testid = new NullableInt32Container();
        /// <summary>
        /// "O" and "C" count as open: samplePrep only touches orders in these states, and
        /// removeSampleOrder deletes a saved order only in them.
        /// </summary>
        public StringContainer o_status = new StringContainer();
        /// <summary>
        /// The test's ts_primarycontainer, set by addSampleOrder; null when the test has none.
        /// </summary>
        public NullableInt32Container o_containerid = new NullableInt32Container();
        public BooleanContainer o_collected = new BooleanContainer();
        public NullableInt32Container o_collectedby = new NullableInt32Container();
        public DateTimeContainer o_dtcollected = new DateTimeContainer();
        public DateTimeContainer o_dtordered = new DateTimeContainer();
        public NullableInt32Container o_orderedby = new NullableInt32Container();

        public List<ICD> ICDlist = new List<ICD>();
    }

    /// <summary>A row of cups: a container of a sample on a worklist.</summary>
    public class Cup : LabRecord
    {
        /// <summary>
        /// The cup's key; updateSample copies it onto ct_cup and cr_cup after saving the cup.
        /// </summary>
        public NullableInt32Container cup_idx = new NullableInt32Container();
        /// <summary>
        /// addSampleOrder leaves it empty on a new cup.
        /// </summary>
        public StringContainer cup_id = new StringContainer();
        public NullableInt32Container cup_sid = new NullableInt32Container();
        /// <summary>
        /// readCups4Workstation selects cups by this workstation id together with cup_status.
        /// </summary>
        public NullableInt32Container cup_wid = new NullableInt32Container();
        public NullableInt32Container cup_instrument = new NullableInt32Container();
        /// <summary>
        /// addSampleOrder puts a test on the sample's cup with the same container, so each
        /// container gives at most one cup not marked Deleted.
        /// </summary>
        public NullableInt32Container cup_container = new NullableInt32Container();
        /// <summary>
        /// samplePrep resets it from the tests only when it is "O", "C" or empty; it becomes "O"
        /// while any test is open, else "C".
        /// </summary>
        public StringContainer cup_status = new StringContainer();
        public BooleanContainer cup_collected = new BooleanContainer();
        public DateTimeContainer cup_dtcollected = new DateTimeContainer();

        public List<ctests> ctlist = new List<ctests>();
        public List<cresults> crlist = new List<cresults>();
    }

    /// <summary>A row of ctests: a test of a cup.</summary>
    public class ctests : LabRecord
    {
        public NullableInt32Container ct_idx = new NullableInt32Container();
        public NullableInt32Container ct_cup = new NullableInt32Container();
        public NullableInt32Container ct_oid = new NullableInt32Container();
        /// <summary>
        /// Test id, matched against Order.o_testid.
        /// </summary>
        public NullableInt32Container ct_tsid = new NullableInt32Container();
        public NullableInt32Container ct_wid = new NullableInt32Container();
        public StringContainer ct_status = new StringContainer();
    }

    /// <summary>A row of cresults: a result of a cup, with the result row it points to.</summary>
    public class cresults : LabRecord
    {
        public NullableInt32Container cr_idx = new NullableInt32Container();
        public NullableInt32Container cr_cup = new NullableInt32Container();
        /// <summary>
        /// Holds the test id (addSampleOrder stores testid_ here), not a ctests key; samplePrep and
        /// removeSampleOrder match it to o_testid.
        /// </summary>
        public NullableInt32Container cr_ctest = new NullableInt32Container();
        public NullableInt32Container cr_rsid = new NullableInt32Container();
        /// <summary>
        /// Points at results.r_id; updateSample copies it from resultdata once that result has an
        /// id.
        /// </summary>
        public NullableInt32Container cr_rid = new NullableInt32Container();
        public NullableInt32Container cr_wid = new NullableInt32Container();
        public StringContainer cr_rstatus = new StringContainer();
        public StringContainer cr_raw = new StringContainer();
        public StringContainer cr_comment = new StringContainer();
        public DateTimeContainer cr_dtdwn = new DateTimeContainer();
        /// <summary>
        /// The field cr_resultsrequired is stored in the column cr_resultrequired.
        /// </summary>
        [Column("cr_resultrequired")]
        public BooleanContainer cr_resultsrequired = new BooleanContainer();
        /// <summary>Of the result definition (resultstatic), read with the row.</summary>
        public NullableInt32Container rs_type = new NullableInt32Container();
        public StringContainer rs_code = new StringContainer();
        public StringContainer rs_name = new StringContainer();

        /// <summary>
        /// completeCup replaces this empty record with the matching result when one is found;
        /// addSampleOrder puts the same object into the sample's resultList.
        /// </summary>
        public DResult resultdata = new DResult();
    }

    /// <summary>A row of results: the value of one result of a sample.</summary>
    public class DResult : LabRecord
    {
        public NullableInt32Container r_id = new NullableInt32Container();
        public NullableInt32Container r_sid = new NullableInt32Container();
        /// <summary>
        /// The result definition (resultstatic rs_id); getPreviousResult and calcRefRange look
        /// ranges and history up by it.
        /// </summary>
        public NullableInt32Container r_rsid = new NullableInt32Container();
        /// <summary>
        /// The value as text: a number for numeric results, or the ars_id for alpha results, as
        /// calcRefRange reads it.
        /// </summary>
        public StringContainer r_raw = new StringContainer();
        /// <summary>
        /// Stored in code form; updateReferenceRanges turns calcRefRange's display flag back into a
        /// code.
        /// </summary>
        public StringContainer r_refflag = new StringContainer();
        public StringContainer r_range = new StringContainer();
        public StringContainer r_status = new StringContainer();
        public StringContainer r_units = new StringContainer();
        public StringContainer r_comment = new StringContainer();
        public StringContainer r_resultinfrom = new StringContainer();
        public NullableInt32Container r_resultinby = new NullableInt32Container();
        public DateTimeContainer r_dtresultin = new DateTimeContainer();
        public NullableInt32Container r_verifiedby = new NullableInt32Container();
        public DateTimeContainer r_dtverified = new DateTimeContainer();
        /// <summary>
        /// The column r_type is held in r_type_ so that the property r_type can give it as a
        /// ResultTypes value.
        /// </summary>
        [Column("r_type")]
        public NullableInt32Container r_type_ = new NullableInt32Container();

        public ResultTypes r_type
        {
            // A null type reads as ResultTypes value 0.
            get { return (ResultTypes)(r_type_.Get() ?? 0); }
            set { r_type_.Set((int)value); }
        }
    }

    /// <summary>A diagnosis code of a sample (xsamptoicd) or an order.</summary>
    public class ICD : LabRecord
    {
        /// <summary>
        /// Stored in xsamptoicd.x_icd.
        /// </summary>
        [Column("x_icd")]
        public StringContainer icd_code = new StringContainer();
        /// <summary>
        /// When null, saveSample writes the item's position plus one, e.g. the third code gets
        /// x_seq 3.
        /// </summary>
        [Column("x_seq")]
        public NullableInt32Container seq = new NullableInt32Container();
    }

    /// <summary>A medication taken before the sample (sampledrug).</summary>
    public class SampleDrugs : LabRecord
    {
        public NullableInt32Container sd_idx = new NullableInt32Container();
        /// <summary>
        /// Set by saveSample to the sample's s_id before each save.
        /// </summary>
        public NullableInt32Container sd_sid = new NullableInt32Container();
        public NullableInt32Container sd_mid = new NullableInt32Container();
        public NullableInt32Container sd_hrs = new NullableInt32Container();
    }

    /// <summary>A physician a sample's report is copied to (xsamptodoc).</summary>
    public class DOCSELECT
    {
        /// <summary>
        /// Filled from xsamptodoc.x_docid with an "as int?" cast, so a value of any other type
        /// reads as null.
        /// </summary>
        public int? doc_id { get; set; }
        public string doc_name { get; set; }
        /// <summary>
        /// Not a LabRecord; saveSample only looks for REMOVE here and leaves those physicians out
        /// when it rewrites xsamptodoc.
        /// </summary>
        public eStatus status { get; set; }
    }

    /// <summary>A panel ordered on a sample.</summary>
    public class SPANELS : LabRecord
    {
        public NullableInt32Container pan_id = new NullableInt32Container();
    }

    /// <summary>A container row of a sample.</summary>
    public class DContainer : LabRecord
    {
        public BooleanContainer cont_collected = new BooleanContainer();
    }
}
