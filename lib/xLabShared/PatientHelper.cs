/*
 * Reads and writes the patient tree (patients, visits, samples, orders, cups, tests and results)
 * through MySqlClientProxy, and most public methods open their own connection. addSampleOrder,
 * removeSampleOrder and samplePrep only change records in memory and their eStatus; nothing
 * reaches the database until saveSample or updateSample passes the records to DbRecord.Save, and
 * records marked Deleted then leave their lists. New MRN, visit and accession numbers come from
 * AutoNumbers, which locks the autonum counter row while it searches for a free number.
 * calcRefRange leaves its answer in rflag and rrString, which updateReferenceRanges reads right
 * after the call, so one instance should not serve two range calculations at once.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using MySqlClient;
using xLab.Enums;

namespace xLabShared
{
    /// <summary>
    /// Reads and writes patients with their visits, samples, orders, cups and results. Errors are
    /// logged; reads then give null (or an empty list) and saves false or -1.
    /// </summary>
    public class PatientHelper
    {
        /// <summary>
        /// Error entries carry the method name and the exception message.
        /// </summary>
        private readonly xLogger logger = xLogger.Instance;
        /// <summary>
        /// Supplies mUID, which addSampleOrder stamps as the orderer of new orders.
        /// </summary>
        private readonly GlobalData globalData = GlobalData.Instance;

        /// <summary>Flag (display form) and range text of the last calcRefRange.</summary>
        public string rflag { get; set; } = string.Empty;
        /// <summary>
        /// Takes the forms "3.5 to 5.0", "&gt;3.5" or "&lt;5.0", or empty when there is no range.
        /// </summary>
        public string rrString { get; set; } = string.Empty;
        /// <summary>What the last removeSampleOrder did to the order ("D" deleted, "R" removed).</summary>
        public string removestate { get; set; } = string.Empty;

        #region generic
        /// <summary>
        /// The query runs exactly as given, with no parameters; an error gives an empty table
        /// rather than null, so callers can read Rows without a null check.
        /// </summary>
        public DataTable genericDtQuery(string sQuery_)
        {
            try
            {
                using (var dbSQL = new MySqlClientProxy())
                    return dbSQL.DtQuery(sQuery_);
            }
            catch (Exception ex)
            {
                logger.logEvnt(xLogger.ErrorType.Database, "genericDtQuery", ex.Message);
                return new DataTable();
            }
        }

        /// <summary>
        /// There is no catch here, so a failing statement throws to the caller instead of being
        /// logged.
        /// </summary>
        public bool genericNonQuery(string sQuery_)
        {
            using (var dbSQL = new MySqlClientProxy())
                return dbSQL.NonQuery(sQuery_);
        }

        /// <summary>The number the query counts (its first column), -1 on an error.</summary>
        public int genericCountQuery(string sQuery_)
        {
            try
            {
                // On an error the caller gets -1, which is also why callers test for counts above
                // 0 and not for non-zero.
                using (var dbSQL = new MySqlClientProxy())
                    return dbSQL.GetScalarInt(sQuery_);
            }
            catch (Exception ex)
            {
                logger.logEvnt(xLogger.ErrorType.Database, "genericCountQuery", ex.Message);
                return -1;
            }
        }
        #endregion

        #region patient
        public Patient readPatient(string mrn_)
        {
            try
            {
                using (var dbSQL = new MySqlClientProxy())
                {
                    // Only the first matching row is used; a missing patient gives null without a
                    // log entry.
                    DataTable dt = dbSQL.DtQuery("Select * From patient Where pt_mrn = " + dbSQL.SetAndAdd("@Mrn", mrn_));
                    if (dt.Rows.Count == 0) return null;
                    Patient patient = DbRecord.Read<Patient>(dt.Rows[0]);
                    // Loads every visit with its samples through readVisits, each on its own
                    // connection.
                    patient.visits = readVisits(mrn_);
                    return patient;
                }
            }
            catch (Exception ex)
            {
                logger.logEvnt(xLogger.ErrorType.Database, "readPatient", ex.Message);
                return null;
            }
        }

        public Patient getPatient(string mrn_)
        {
            return readPatient(mrn_);
        }

        /// <summary>Locks the patient for the user, then reads it.</summary>
        public Patient readPatientLock(string mrn_, out Locking lock_)
        {
            // The lock is requested before the read, and lock_ is set whether or not the patient
            // is found.
            lock_ = new LockingHelper().lockRecord(mrn_, LockType.PATIENT);
            return readPatient(mrn_);
        }

        /// <summary>The patient of the accession, with that visit and sample only (visits[0].samples[0], samplist[0]).</summary>
        public Patient readBySample(string accno_)
        {
            // Each link of the chain (accession to sample, sample to visit, visit to patient)
            // returns null as soon as one is missing.
            Sample sample = readSample(accno_);
            if (sample == null) return null;
            Visit visit = readVisit(sample.s_visit.Get());
            if (visit == null) return null;
            Patient patient = readPatientOnly(visit.v_ptmrn.Get());
            if (patient == null) return null;
            // readVisit loaded all of the visit's samples; clearing leaves only the one read by
            // accession.
            visit.samples.Clear();
            visit.samples.Add(sample);
            // readPatientOnly loads no visits, so this visit is the patient's only one.
            patient.visits.Add(visit);
            // The same Sample object sits in both lists, so an edit through either shows in both.
            patient.samplist.Add(sample);
            return patient;
        }

        public bool mrnExists(string mrn_)
        {
            // Also used as the test of whether a number is taken when AutoNumbers.Next numbers a
            // patient; it runs on its own connection while the counter row is locked.
            using (var dbSQL = new MySqlClientProxy())
                return dbSQL.GetScalarInt("Select Count(*) From patient Where pt_mrn = " + dbSQL.SetAndAdd("@Mrn", mrn_)) > 0;
        }

        /// <summary>Inserts a New patient (an MRN of "&lt;AUTO&gt;" takes the next number), updates any other.</summary>
        public bool savePatient(Patient patient_)
        {
            try
            {
                using (var dbSQL = new MySqlClientProxy())
                {
                    if (patient_.status == eStatus.New)
                    {
                        // "<AUTO>" is matched without regard to case.
                        if (string.Equals(patient_.pt_mrn.Get(), "<AUTO>", StringComparison.OrdinalIgnoreCase))
                            patient_.pt_mrn.Set(AutoNumbers.Next(dbSQL, "MRN", n => mrnExists(n)));
                        // Success means Insert returned a number above 0; pt_idx is the key column
                        // passed to it.
                        return DbRecord.Insert(dbSQL, "patient", patient_, "pt_idx") > 0;
                    }
                    // Any status but New updates the row whose pt_mrn matches, so pt_mrn must not
                    // have changed since the read.
                    return DbRecord.Update(dbSQL, "patient", patient_, "pt_mrn");
                }
            }
            catch (Exception ex)
            {
                logger.logEvnt(xLogger.ErrorType.Database, "savePatient", ex.Message);
                return false;
            }
        }

        /// <summary>Deletes the patient row (its visits are deleted by deleteVisit).</summary>
        public bool deletePatient(Patient patient_)
        {
            // Only the patient row with this pt_mrn is deleted.
            using (var dbSQL = new MySqlClientProxy())
                return DbRecord.Delete(dbSQL, "patient", "pt_mrn", patient_.pt_mrn.Get());
        }

        private Patient readPatientOnly(string mrn_)
        {
            using (var dbSQL = new MySqlClientProxy())
            {
                // Gives the patient without visits; unlike readPatient, errors are not caught
                // here.
                DataTable dt = dbSQL.DtQuery("Select * From patient Where pt_mrn = " + dbSQL.SetAndAdd("@Mrn", mrn_));
                return dt.Rows.Count == 0 ? null : DbRecord.Read<Patient>(dt.Rows[0]);
            }
        }
        #endregion

        #region visit
        /// <summary>A new visit of the patient, added to its visits; saveVisit inserts it.</summary>
        public Visit addNewVisit(Patient patient_)
        {
            // Only in memory: the visit is linked by MRN, stamped as admitted now, and added to
            // the patient; saveVisit writes it.
            Visit visit = new Visit();
            visit.v_ptmrn.Set(patient_.pt_mrn.Get());
            visit.v_dtadmit.Set(DateTime.Now);
            patient_.visits.Add(visit);
            return visit;
        }

        /// <summary>The patient's visits with their samples, newest admission first.</summary>
        public List<Visit> readVisits(string mrn_)
        {
            using (var dbSQL = new MySqlClientProxy())
            {
                // Newest admission first; each visit then gets its samples and insurance.
                DataTable dt = dbSQL.DtQuery("Select * From visit Where v_ptmrn = " + dbSQL.SetAndAdd("@Mrn", mrn_) + " Order By v_dtadmit Desc");
                List<Visit> visits = DbRecord.ReadAll<Visit>(dt);
                foreach (Visit v in visits)
                    completeVisit(dbSQL, v);
                return visits;
            }
        }

        /// <summary>The visit with its samples; with a patient it also replaces or joins the patient's copy.</summary>
        public Visit readVisit(string vid_, Patient patient_ = null)
        {
            try
            {
                using (var dbSQL = new MySqlClientProxy())
                {
                    DataTable dt = dbSQL.DtQuery("Select * From visit Where v_id = " + dbSQL.SetAndAdd("@Vid", vid_));
                    if (dt.Rows.Count == 0) return null;
                    Visit visit = DbRecord.Read<Visit>(dt.Rows[0]);
                    completeVisit(dbSQL, visit);
                    if (patient_ != null)
                    {
                        // Any earlier copy with the same v_id is dropped and the fresh one
                        // appended, so the patient's list is no longer ordered by admission.
                        patient_.visits.RemoveAll(v => v.v_id.Get() == visit.v_id.Get());
                        patient_.visits.Add(visit);
                    }
                    return visit;
                }
            }
            catch (Exception ex)
            {
                logger.logEvnt(xLogger.ErrorType.Database, "readVisit", ex.Message);
                return null;
            }
        }

        /// <summary>Inserts a New visit (a visit id of "&lt;AUTO&gt;" or none takes the next number), updates any other; then its insurance.</summary>
        public bool saveVisit(Visit visit_)
        {
            try
            {
                using (var dbSQL = new MySqlClientProxy())
                {
                    bool ok;
                    if (visit_.status == eStatus.New)
                    {
                        string vid = visit_.v_id.Get();
                        // An empty id or "<AUTO>" (in any case) takes the next VISIT counter
                        // value.
                        if (string.IsNullOrEmpty(vid) || string.Equals(vid, "<AUTO>", StringComparison.OrdinalIgnoreCase))
                            visit_.v_id.Set(AutoNumbers.Next(dbSQL, "VISIT", n => visitExists(n)));
                        ok = DbRecord.Insert(dbSQL, "visit", visit_, "idx") > 0;
                        // A saved visit becomes Unchanged, so the next save updates it; on failure
                        // it stays New and a retry inserts again.
                        visit_.status = ok ? eStatus.Unchanged : eStatus.New;
                    }
                    else
                    {
                        ok = DbRecord.Update(dbSQL, "visit", visit_, "v_id");
                    }
                    // Copies the visit id, which may have been numbered just now, so the visitins
                    // row links to the saved visit.
                    visit_.insurance.vins_vid.Set(visit_.v_id.Get());
                    // Insurance is written only after the visit row succeeded and only when it
                    // changed; Save reports failure as -1.
                    if (ok && visit_.insurance.status != eStatus.Unchanged)
                        ok = DbRecord.Save(dbSQL, "visitins", visit_.insurance, "vins_idx") != -1;
                    return ok;
                }
            }
            catch (Exception ex)
            {
                logger.logEvnt(xLogger.ErrorType.Database, "saveVisit", ex.Message);
                return false;
            }
        }

        public bool deleteVisit(Visit visit_)
        {
            // Only the visit row with this v_id is deleted.
            using (var dbSQL = new MySqlClientProxy())
                return DbRecord.Delete(dbSQL, "visit", "v_id", visit_.v_id.Get());
        }

        /// <summary>Name of a visit type (visittypestatic).</summary>
        public string returnVisitType(int type_)
        {
            using (var dbSQL = new MySqlClientProxy())
                return dbSQL.GetScalarString("Select vt_desc From visittypestatic Where vt_id = " + dbSQL.SetAndAdd("@Type", type_));
        }

        private bool visitExists(string vid_)
        {
            // The test AutoNumbers.Next uses to skip visit ids already in use.
            using (var dbSQL = new MySqlClientProxy())
                return dbSQL.GetScalarInt("Select Count(*) From visit Where v_id = " + dbSQL.SetAndAdd("@Vid", vid_)) > 0;
        }

        private void completeVisit(MySqlClientProxy dbSQL, Visit visit_)
        {
            // Samples are read through their own connections.
            visit_.samples = readSamplesByVisit(visit_);
            // The connection still holds the parameter of the visit query, and readVisits calls
            // this once per visit, so without clearing @Vid would be added again from the second
            // visit on.
            dbSQL.ClearParameters();
            DataTable dt = dbSQL.DtQuery("Select * From visitins Where vins_vid = " + dbSQL.SetAndAdd("@Vid", visit_.v_id.Get()));
            // With no visitins row the visit keeps its empty insurance record.
            if (dt.Rows.Count > 0)
                visit_.insurance = DbRecord.Read<VisitInsurance>(dt.Rows[0]);
        }
        #endregion

        #region sample
        /// <summary>A new sample of the visit, added to its samples; saveSample inserts it.</summary>
        public Sample addNewSample(Visit visit_)
        {
            // Only in memory: the sample is linked to the visit, stamped with the creation time,
            // and added to the visit's samples.
            Sample sample = new Sample();
            sample.s_visit.Set(visit_.v_id.Get());
            sample.s_dtcreate.Set(DateTime.Now);
            visit_.samples.Add(sample);
            return sample;
        }

        /// <summary>The visit's samples with their orders, cups and results.</summary>
        public List<Sample> readSamplesByVisit(Visit visit_)
        {
            using (var dbSQL = new MySqlClientProxy())
            {
                // Only ids are selected here; each sample is then read in full by
                // ReadAllSampleData on its own connection.
                DataTable dt = dbSQL.DtQuery("Select s_id From samples Where s_visit = " + dbSQL.SetAndAdd("@Vid", visit_.v_id.Get()) + " Order By s_id");
                // A sample that fails to read is logged and left out, so the list can be shorter
                // than the rows found.
                return dt.Rows.Cast<DataRow>().Select(r => ReadAllSampleData(Convert.ToInt32(r["s_id"]))).Where(s => s != null).ToList();
            }
        }

        public Sample readSample(int sid_)
        {
            return ReadAllSampleData(sid_);
        }

        public Sample readSample(string accno_)
        {
            using (var dbSQL = new MySqlClientProxy())
            {
                // A result below 0 is taken as no sample with this accession.
                int sid = dbSQL.GetScalarInt("Select s_id From samples Where s_accno = " + dbSQL.SetAndAdd("@Accno", accno_));
                return sid < 0 ? null : ReadAllSampleData(sid);
            }
        }

        /// <summary>Locks the sample for the user, then reads it.</summary>
        public Sample readSampleLock(string accno_, Patient patient_, out Locking lock_)
        {
            Sample sample = readSample(accno_);
            // A lock is requested even when the sample is missing, with id -1.
            lock_ = new LockingHelper().lockRecord(sample == null ? -1 : sample.s_id.Get() ?? -1, LockType.SAMPLE);
            return sample;
        }

        /// <summary>The sample with its orders, cups, results, medications, diagnoses, copies and attachments.</summary>
        public Sample ReadAllSampleData(int sid_)
        {
            try
            {
                using (var dbSQL = new MySqlClientProxy())
                {
                    // A missing sample gives null without a log entry.
                    DataTable dt = dbSQL.DtQuery("Select * From samples Where s_id = " + dbSQL.SetAndAdd("@Sid", sid_));
                    if (dt.Rows.Count == 0) return null;
                    Sample sample = DbRecord.Read<Sample>(dt.Rows[0]);
                    // Each Children call clears the parameters and binds sid_ again as @Sid.
                    sample.orders = Children<Order>(dbSQL, "Select * From orders Where o_sid = @Sid Order By o_id", sid_);
                    sample.resultList = Children<DResult>(dbSQL, "Select * From results Where r_sid = @Sid Order By r_id", sid_);
                    sample.sampleMeds = Children<SampleDrugs>(dbSQL, "Select * From sampledrug Where sd_sid = @Sid", sid_);
                    sample.ICDlist = Children<ICD>(dbSQL, "Select * From xsamptoicd Where x_sid = @Sid Order By x_seq", sid_);
                    // The left join keeps links to physicians whose row is gone; MySQL Concat with
                    // a null name gives NULL, and DBNull's ToString makes that "".
                    sample.copyTo = Rows(dbSQL, "Select x_docid, Concat(doc_lname, ', ', doc_fname) As doc_name From xsamptodoc Left Join physicians On doc_id = x_docid Where x_sid = @Sid", sid_)
                        .Select(r => new DOCSELECT { doc_id = r["x_docid"] as int?, doc_name = r["doc_name"].ToString(), status = eStatus.Unchanged }).ToList();
                    // Attachments are matched by the sample's accession through the subquery on
                    // s_id, and rows whose exclude is '1' are skipped; each file's data is pulled
                    // separately.
                    foreach (DataRow dr in Rows(dbSQL, "Select * From samplepdf Where `key` = (Select s_accno From samples Where s_id = @Sid) And (exclude Is Null Or exclude <> '1')", sid_))
                        sample.SampleAttachments.Add(new Sample_Pdf { Sid = sid_, file = dr["file"].ToString(), Data_ = dbSQL.PullAttachment(dr["file"].ToString()) });
                    // Cups are read last because completeCup looks for each result in the sample's
                    // resultList, so a cup result and the list share one DResult.
                    readCups4Sample(sample);
                    return sample;
                }
            }
            catch (Exception ex)
            {
                logger.logEvnt(xLogger.ErrorType.Database, "ReadAllSampleData", ex.Message);
                return null;
            }
        }

        /// <summary>Reads the sample's orders into the sample of that accession held by the patient.</summary>
        public void readOrders(string accno_, Patient patient_)
        {
            // Searches every visit's samples first and then samplist, and takes the first sample
            // with this accession.
            Sample sample = patient_.visits.SelectMany(v => v.samples).Concat(patient_.samplist).FirstOrDefault(s => s.s_accno.Get() == accno_);
            // Nothing changes when no sample matches or the sample has no s_id yet.
            if (sample == null || !sample.s_id.Get().HasValue) return;
            using (var dbSQL = new MySqlClientProxy())
                sample.orders = Children<Order>(dbSQL, "Select * From orders Where o_sid = @Sid Order By o_id", sample.s_id.Get().Value);
        }

        public bool accnoExists(string accno_)
        {
            using (var dbSQL = new MySqlClientProxy())
                return dbSQL.GetScalarInt("Select Count(*) From samples Where s_accno = " + dbSQL.SetAndAdd("@Accno", accno_)) > 0;
        }

        /// <summary>
        /// Writes the sample row (an accession of "&lt;AUTO&gt;" takes the next number), then its
        /// orders, medications, diagnoses and copies. Returns s_id, -1 when the sample row fails.
        /// </summary>
        public int saveSample(Sample sample_)
        {
            try
            {
                using (var dbSQL = new MySqlClientProxy())
                {
                    if (string.Equals(sample_.s_accno.Get(), "<AUTO>", StringComparison.OrdinalIgnoreCase))
                        sample_.s_accno.Set(AutoNumbers.Next(dbSQL, "ACCNO", a => accnoExists(a)));
                    // When the sample row fails, nothing else is written; afterwards s_id must
                    // hold a value, because .Value is read from it.
                    if (DbRecord.Save(dbSQL, "samples", sample_, "s_id") == -1) return -1;
                    int sid = sample_.s_id.Get().Value;
                    // The loop runs over a copy, and each order gets the sample's id and visit
                    // before it is saved, so new orders link to this sample.
                    foreach (Order o in sample_.orders.ToList())
                    {
                        o.o_sid.Set(sid);
                        o.o_vid.Set(sample_.s_visit.Get());
                        DbRecord.Save(dbSQL, "orders", o, "o_id");
                    }
                    // After saving, orders marked Deleted leave the list so they are not written
                    // again.
                    sample_.orders.RemoveAll(o => o.status == eStatus.Deleted);
                    foreach (SampleDrugs d in sample_.sampleMeds)
                    {
                        d.sd_sid.Set(sid);
                        DbRecord.Save(dbSQL, "sampledrug", d, "sd_idx");
                    }
                    sample_.sampleMeds.RemoveAll(d => d.status == eStatus.Deleted);
                    // Writes each diagnosis with its seq, or its position plus one; three codes
                    // with no seq are written with x_seq 1, 2 and 3.
                    replaceLinks(dbSQL, "xsamptoicd", sid, sample_.ICDlist.Select((i, n) => new object[] { "x_icd", i.icd_code.Get(), "x_seq", i.seq.Get() ?? n + 1 }));
                    // REMOVE entries are left out, so rewriting the table removes their links.
                    replaceLinks(dbSQL, "xsamptodoc", sid, sample_.copyTo.Where(d => d.status != eStatus.REMOVE).Select(d => new object[] { "x_docid", d.doc_id }));
                    return sid;
                }
            }
            catch (Exception ex)
            {
                logger.logEvnt(xLogger.ErrorType.Database, "saveSample", ex.Message);
                return -1;
            }
        }

        /// <summary>Writes the sample row only.</summary>
        public bool writeSample(Sample sample_)
        {
            using (var dbSQL = new MySqlClientProxy())
            {
                // An Unchanged sample is raised to Modified so the row is written anyway; a New
                // sample stays New and is inserted.
                if (sample_.status == eStatus.Unchanged) sample_.status = eStatus.Modified;
                return DbRecord.Save(dbSQL, "samples", sample_, "s_id") != -1;
            }
        }

        /// <summary>Writes the sample row and its cups with their tests and results; the result rows too when fWriteResults_.</summary>
        public void updateSample(Sample sample_, bool fWriteResults_)
        {
            try
            {
                using (var dbSQL = new MySqlClientProxy())
                {
                    // The sample row is written only when it is not Unchanged.
                    if (sample_.status != eStatus.Unchanged)
                        DbRecord.Save(dbSQL, "samples", sample_, "s_id");
                    int? sid = sample_.s_id.Get();
                    if (fWriteResults_)
                    {
                        foreach (DResult r in sample_.resultList)
                        {
                            r.r_sid.Set(sid);
                            DbRecord.Save(dbSQL, "results", r, "r_id");
                        }
                    }
                    foreach (Cup cup in sample_.cuplist)
                    {
                        cup.cup_sid.Set(sid);
                        // The cup is saved first, so its tests and results take the cup_idx the
                        // cup holds after its save.
                        DbRecord.Save(dbSQL, "cups", cup, "cup_idx");
                        // A deleted cup's tests and results are not written.
                        if (cup.status == eStatus.Deleted) continue;
                        foreach (ctests ct in cup.ctlist)
                        {
                            ct.ct_cup.Set(cup.cup_idx.Get());
                            DbRecord.Save(dbSQL, "ctests", ct, "ct_idx");
                        }
                        foreach (cresults cr in cup.crlist)
                        {
                            cr.cr_cup.Set(cup.cup_idx.Get());
                            if (cr.resultdata.r_id.Get().HasValue) cr.cr_rid.Set(cr.resultdata.r_id.Get());
                            DbRecord.Save(dbSQL, "cresults", cr, "cr_idx");
                        }
                        // Records marked Deleted leave the lists only after their save.
                        cup.ctlist.RemoveAll(ct => ct.status == eStatus.Deleted);
                        cup.crlist.RemoveAll(cr => cr.status == eStatus.Deleted);
                    }
                    // Deleted cups leave the sample only after every cup has been written.
                    sample_.cuplist.RemoveAll(c => c.status == eStatus.Deleted);
                }
            }
            catch (Exception ex)
            {
                logger.logEvnt(xLogger.ErrorType.Database, "updateSample", ex.Message);
            }
        }

        /// <summary>
        /// Carries the sample's collection onto its orders, cups, tests and results: open ("O")
        /// and collected ("C") items become "C" when the sample is collected, else "O".
        /// </summary>
        public void samplePrep(Sample sample_)
        {
            if (sample_ == null) return;
            // For example, with s_collected true an open "O" order becomes "C"; with false a "C"
            // order goes back to "O".
            string state = sample_.s_collected.Get() ? "C" : "O";
            // Orders in any other status, such as ones already verified, are left alone together
            // with their tests and results.
            foreach (Order order in sample_.orders.Where(o => o.o_status.Get() == "C" || o.o_status.Get() == "O"))
            {
                order.o_collected.Set(sample_.s_collected.Get());
                order.o_collectedby.Set(sample_.s_bycollected.Get());
                order.o_dtcollected.Set(sample_.s_dtcollected.Get());
                // An orderer already on the order is kept.
                if (!order.o_orderedby.Get().HasValue) order.o_orderedby.Set(sample_.s_byordered.Get());
                order.o_status.Set(state);
                Touch(order);
                foreach (Cup cup in sample_.cuplist)
                {
                    // Tests matching the order's test id take the new state whatever their current
                    // status.
                    foreach (ctests ct in cup.ctlist.Where(ct => ct.ct_tsid.Get() == order.o_testid.Get()))
                    {
                        ct.ct_status.Set(state);
                        Touch(ct);
                    }
                    // Cup results are changed only while "C" or "O", and their result row is
                    // changed with them.
                    foreach (cresults cr in cup.crlist.Where(cr => cr.cr_ctest.Get() == order.o_testid.Get() && (cr.cr_rstatus.Get() == "C" || cr.cr_rstatus.Get() == "O")))
                    {
                        cr.cr_rstatus.Set(state);
                        cr.resultdata.r_status.Set(state);
                        Touch(cr);
                        Touch(cr.resultdata);
                    }
                    // A cup in another status keeps it; otherwise it is "O" while any of its tests
                    // is open, else "C", and it takes the sample's collection values.
                    if (cup.cup_status.Get() == "O" || cup.cup_status.Get() == "C" || string.IsNullOrEmpty(cup.cup_status.Get()))
                    {
                        cup.cup_status.Set(cup.ctlist.Any(ct => ct.ct_status.Get() == "O") ? "O" : "C");
                        cup.cup_collected.Set(sample_.s_collected.Get());
                        cup.cup_dtcollected.Set(sample_.s_dtcollected.Get());
                        Touch(cup);
                    }
                }
            }
            // Covers every open or collected result of the sample, including ones no cup reaches.
            foreach (DResult r in sample_.resultList.Where(r => r.r_status.Get() == "C" || r.r_status.Get() == "O"))
            {
                r.r_status.Set(state);
                Touch(r);
            }
        }
        #endregion

        #region orders
        /// <summary>
        /// Orders the test on the sample: an open order, a test on the cup of the test's primary
        /// container (a new cup when the sample has none of it) and an open result per result of
        /// the test.
        /// </summary>
        public void addSampleOrder(Sample sample_, int testid_)
        {
            // A test already ordered is ignored, but one whose order is marked Deleted can be
            // ordered again.
            if (sample_.orders.Any(o => o.o_testid.Get() == testid_ && o.status != eStatus.Deleted)) return;
            using (var dbSQL = new MySqlClientProxy())
            {
                DataTable test = dbSQL.DtQuery("Select ts_primarycontainer From teststatic Where ts_id = " + dbSQL.SetAndAdd("@Tsid", testid_));
                // The container is null when the test is unknown or has no primary container.
                int? container = test.Rows.Count == 0 || test.Rows[0][0] is DBNull ? (int?)null : Convert.ToInt32(test.Rows[0][0]);
                Order order = new Order();
                order.o_testid.Set(testid_);
                order.o_status.Set("O");
                order.o_vid.Set(sample_.s_visit.Get());
                order.o_containerid.Set(container);
                order.o_dtordered.Set(DateTime.Now);
                order.o_orderedby.Set(globalData.mUID);
                sample_.orders.Add(order);

                // The test joins the sample's cup for that container; a null container matches a
                // cup whose container is also null, since two null int? values compare equal.
                Cup cup = sample_.cuplist.Find(c => c.cup_container.Get() == container && c.status != eStatus.Deleted);
                if (cup == null)
                {
                    cup = new Cup();
                    cup.cup_container.Set(container);
                    cup.cup_status.Set("O");
                    cup.cup_id.Set(string.Empty);
                    sample_.cuplist.Add(cup);
                }
                ctests ct = new ctests();
                ct.ct_tsid.Set(testid_);
                ct.ct_status.Set("O");
                cup.ctlist.Add(ct);
                // @Tsid is still bound from the teststatic query and is added again below.
                dbSQL.ClearParameters();
                DataTable results = dbSQL.DtQuery("Select rs_id, rs_type, rs_code, rs_name, rs_resultrequired From xtsrs Join resultstatic On rs_id = x_rs Where x_ts = "
                    + dbSQL.SetAndAdd("@Tsid", testid_) + " Order By x_order");
                foreach (DataRow dr in results.Rows)
                {
                    // The row's rs_type, rs_code and rs_name columns match the cresults fields of
                    // those names; the status is set to New after the read.
                    cresults cr = DbRecord.Read<cresults>(dr);
                    cr.status = eStatus.New;
                    cr.cr_rsid.Set(dr["rs_id"]);
                    cr.cr_ctest.Set(testid_);
                    cr.cr_rstatus.Set("O");
                    cr.cr_resultsrequired.Set(dr["rs_resultrequired"]);
                    cr.resultdata.r_rsid.Set(dr["rs_id"]);
                    cr.resultdata.r_status.Set("O");
                    cr.resultdata.r_type_.Set(dr["rs_type"]);
                    cup.crlist.Add(cr);
                    // The same DResult goes into the cup result and the sample's resultList, so
                    // updateSample saves it once and copies its r_id onto cr_rid.
                    sample_.resultList.Add(cr.resultdata);
                }
            }
        }

        /// <summary>
        /// Takes the test off the sample. A saved order is deleted only while it is open ("O" or
        /// "C"); the answer is false (removestate "N") when its work has started.
        /// </summary>
        public bool removeSampleOrder(Sample sample_, int testid_)
        {
            Order order = sample_.orders.Find(o => o.o_testid.Get() == testid_ && o.status != eStatus.Deleted);
            // No live order for the test: nothing changes and removestate is "N".
            if (order == null) { removestate = "N"; return false; }
            // A New order can always be removed; a saved one only while "O" or "C".
            if (order.status != eStatus.New && order.o_status.Get() != "O" && order.o_status.Get() != "C") { removestate = "N"; return false; }
            // "R" when the order was never saved and just leaves the list, "D" when it is marked
            // for deletion.
            removestate = order.status == eStatus.New ? "R" : "D";
            Drop(sample_.orders, order);
            foreach (Cup cup in sample_.cuplist)
            {
                // ToList takes a copy because Drop can remove items from the list being
                // enumerated.
                foreach (ctests ct in cup.ctlist.Where(ct => ct.ct_tsid.Get() == testid_).ToList())
                    Drop(cup.ctlist, ct);
                foreach (cresults cr in cup.crlist.Where(cr => cr.cr_ctest.Get() == testid_).ToList())
                {
                    Drop(cup.crlist, cr);
                    // The cup result's row in the sample's resultList is dropped with it.
                    Drop(sample_.resultList, cr.resultdata);
                }
                // All is true on an empty list, so a cup whose tests were all New, and thus
                // removed, is dropped too.
                if (cup.ctlist.All(ct => ct.status == eStatus.Deleted))
                    Drop(sample_.cuplist, cup);
            }
            return true;
        }

        /// <summary>Inserts the order; its new o_id, -1 when it fails.</summary>
        public int InsertOrder(Order order_)
        {
            using (var dbSQL = new MySqlClientProxy())
                return DbRecord.Insert(dbSQL, "orders", order_, "o_id");
        }

        public void setOrder(int oid_, string status_, DateTime verified_)
        {
            // Writes the status and verification time straight to the order row, with no record
            // involved.
            using (var dbSQL = new MySqlClientProxy())
                dbSQL.Update("Update orders Set o_status = " + dbSQL.SetAndAdd("@Status", status_) + ", o_dtverified = "
                    + dbSQL.SetAndAdd("@Dt", verified_) + " Where o_id = " + dbSQL.SetAndAdd("@Oid", oid_));
        }

        public void setResult(int rid_, string status_, DateTime verified_, int? by_ = null)
        {
            // A null by_ writes null into r_verifiedby.
            using (var dbSQL = new MySqlClientProxy())
                dbSQL.Update("Update results Set r_status = " + dbSQL.SetAndAdd("@Status", status_) + ", r_dtverified = " + dbSQL.SetAndAdd("@Dt", verified_)
                    + ", r_verifiedby = " + dbSQL.SetAndAdd("@By", by_) + " Where r_id = " + dbSQL.SetAndAdd("@Rid", rid_));
        }
        #endregion

        #region cups
        /// <summary>Reads the sample's cups, each with its tests and results.</summary>
        public void readCups4Sample(Sample sample_)
        {
            using (var dbSQL = new MySqlClientProxy())
            {
                // With no s_id yet, -1 is bound as the key.
                sample_.cuplist = Children<Cup>(dbSQL, "Select * From cups Where cup_sid = @Sid Order By cup_idx", sample_.s_id.Get() ?? -1);
                foreach (Cup cup in sample_.cuplist)
                    completeCup(dbSQL, cup, sample_.resultList);
            }
        }

        public Cup readCup(int cupid_)
        {
            using (var dbSQL = new MySqlClientProxy())
            {
                // Children binds the id as @Sid, so the cup_idx condition uses that name.
                Cup cup = Children<Cup>(dbSQL, "Select * From cups Where cup_idx = @Sid", cupid_).FirstOrDefault();
                // No result list is passed, so each cup result reads its own result row.
                if (cup != null) completeCup(dbSQL, cup, null);
                return cup;
            }
        }

        /// <summary>The cups of the workstation in the given status, with their tests and results.</summary>
        public List<Cup> readCups4Workstation(Workstation workstation_, string status_)
        {
            using (var dbSQL = new MySqlClientProxy())
            {
                // Only cups of this workstation in exactly this status are returned, in cup_idx
                // order.
                DataTable dt = dbSQL.DtQuery("Select * From cups Where cup_wid = " + dbSQL.SetAndAdd("@Wid", workstation_.w_id.Get())
                    + " And cup_status = " + dbSQL.SetAndAdd("@Status", status_) + " Order By cup_idx");
                List<Cup> cups = DbRecord.ReadAll<Cup>(dt);
                foreach (Cup cup in cups)
                    completeCup(dbSQL, cup, null);
                return cups;
            }
        }

        public bool updateCupOnly(Cup cup_)
        {
            // Only the cup row is written, not its tests or results.
            using (var dbSQL = new MySqlClientProxy())
                return DbRecord.Update(dbSQL, "cups", cup_, "cup_idx");
        }

        public ctests readCTest(int ctid_)
        {
            // The ctests key is bound under the name @Sid that Children uses.
            using (var dbSQL = new MySqlClientProxy())
                return Children<ctests>(dbSQL, "Select * From ctests Where ct_idx = @Sid", ctid_).FirstOrDefault();
        }

        public bool updateCTest(ctests ctest_)
        {
            using (var dbSQL = new MySqlClientProxy())
                return DbRecord.Update(dbSQL, "ctests", ctest_, "ct_idx");
        }

        /// <summary>The last result of the same test of the patient before this sample, null when there is none.</summary>
        public DResult getPreviousResult(int sid_, int rsid_, int rid_)
        {
            using (var dbSQL = new MySqlClientProxy())
            {
                // Only verified ('V') results of the same definition qualify, other than this
                // result and this sample, from any visit of the same patient; the newest by
                // r_dtresultin wins. @Sid is bound once and used twice.
                DataTable dt = dbSQL.DtQuery("Select r.* From results r Join samples s On s.s_id = r.r_sid Join visit v On v.v_id = s.s_visit"
                    + " Where r.r_rsid = " + dbSQL.SetAndAdd("@Rsid", rsid_) + " And r.r_id <> " + dbSQL.SetAndAdd("@Rid", rid_)
                    + " And r.r_sid <> " + dbSQL.SetAndAdd("@Sid", sid_) + " And r.r_status = 'V'"
                    + " And v.v_ptmrn = (Select v2.v_ptmrn From samples s2 Join visit v2 On v2.v_id = s2.s_visit Where s2.s_id = @Sid)"
                    + " Order By r.r_dtresultin Desc Limit 1");
                return dt.Rows.Count == 0 ? null : DbRecord.Read<DResult>(dt.Rows[0]);
            }
        }

        private void completeCup(MySqlClientProxy dbSQL, Cup cup_, List<DResult> results_)
        {
            // A cup with no key uses -1, so its tests and results are looked up with that id.
            int cupid = cup_.cup_idx.Get() ?? -1;
            cup_.ctlist = Children<ctests>(dbSQL, "Select * From ctests Where ct_cup = @Sid Order By ct_idx", cupid);
            cup_.crlist = Children<cresults>(dbSQL, "Select cresults.*, rs_type, rs_code, rs_name From cresults Left Join resultstatic On rs_id = cr_rsid Where cr_cup = @Sid Order By cr_idx", cupid);
            foreach (cresults cr in cup_.crlist)
            {
                // Results with no r_id are skipped; otherwise an unsaved result would match a cup
                // result that has no cr_rid either.
                DResult r = results_ == null ? null : results_.Find(x => x.r_id.Get() != null && x.r_id.Get() == cr.cr_rid.Get());
                // When the sample's list has no match, the result row is read by cr_rid.
                if (r == null && cr.cr_rid.Get().HasValue)
                    r = Children<DResult>(dbSQL, "Select * From results Where r_id = @Sid", cr.cr_rid.Get().Value).FirstOrDefault();
                // With no result found, the empty resultdata record stays.
                if (r != null) cr.resultdata = r;
            }
        }
        #endregion

        #region reference ranges
        /// <summary>Hours from the older to the newer time.</summary>
        public int returnHourDiff(DateTime oldest_, DateTime newest_)
        {
            // Truncated toward zero, e.g. 47.9 hours gives 47; newest_ before oldest_ gives a
            // negative number.
            return (int)(newest_ - oldest_).TotalHours;
        }

        /// <summary>
        /// Works out rflag and rrString of a value of the result: numeric ("N", "C") values against
        /// the range (refrngnum) of the patient's sex (else "U"), species and age in hours; critical
        /// limits first. An alpha ("A") value is the ars_id chosen, flagged as that alpha result says.
        /// </summary>
        public void calcRefRange(DateTime dob_, DateTime collected_, string sex_, int? race_, int rsid_, string value_, string resultType_)
        {
            // Both are cleared first, so every early return leaves them empty.
            rflag = string.Empty;
            rrString = string.Empty;
            using (var dbSQL = new MySqlClientProxy())
            {
                if (resultType_ == "A")
                {
                    int ars;
                    // For alpha results value_ must be an ars_id number; anything else leaves both
                    // empty.
                    if (!int.TryParse(value_, out ars)) return;
                    DataTable at = dbSQL.DtQuery("Select ars_flag From alpharesultstatic Where ars_id = " + dbSQL.SetAndAdd("@Ars", ars));
                    if (at.Rows.Count > 0 && !(at.Rows[0][0] is DBNull))
                        rflag = new TestHelper().returnDispFlag4ID(Convert.ToInt32(at.Rows[0][0]));
                    return;
                }
                decimal value;
                if (!decimal.TryParse(value_, out value)) return;
                // A negative answer, for example when the definition is missing, becomes 0
                // decimals.
                int dp = Math.Max(0, dbSQL.GetScalarInt("Select rs_dp From resultstatic Where rs_id = " + dbSQL.SetAndAdd("@Rsid", rsid_)));
                int age = returnHourDiff(dob_, collected_);
                // Relies on @Rsid still being bound from the rs_dp query; no ClearParameters comes
                // in between.
                List<DataRow> ranges = dbSQL.DtQuery("Select * From refrngnum Where refrng_rsid = @Rsid").Rows.Cast<DataRow>().ToList();
                List<DataRow> bySex = ranges.Where(r => r["refrng_sex"].ToString() == sex_).ToList();
                // With no range for the patient's sex, the rows marked "U" are used.
                if (bySex.Count == 0) bySex = ranges.Where(r => r["refrng_sex"].ToString() == "U").ToList();
                // race_ narrows by refrng_species only when more than one range is left and at
                // least one matches, so the list never becomes empty here.
                if (bySex.Count > 1 && race_ != null && bySex.Any(r => r["refrng_species"] as int? == race_))
                    bySex = bySex.Where(r => r["refrng_species"] as int? == race_).ToList();
                // The first band with agelow <= age < agehigh wins, an empty bound counting as 0
                // or int.MaxValue; an age of 48 hours falls in 0 to 720, not 720 to 8760.
                DataRow range = bySex.FirstOrDefault(r => age >= Convert.ToInt32(r["refrng_agelow"] is DBNull ? 0 : r["refrng_agelow"])
                                                       && age < Convert.ToInt32(r["refrng_agehigh"] is DBNull ? int.MaxValue : r["refrng_agehigh"]));
                // With no band for the age, flag and range stay empty.
                if (range == null) return;
                decimal? low = range["refrng_low"] as decimal?, high = range["refrng_high"] as decimal?;
                decimal? clow = range["refrng_criticallow"] as decimal?, chigh = range["refrng_criticalhigh"] as decimal?;
                // Critical limits come first: with criticallow 2.5, low 3.5, high 5.0 and
                // criticalhigh 7.0, a value of 2.0 gives "CL", 3.0 gives "L", 6.0 gives "H", 8.0
                // gives "CH" and 4.0 no flag.
                string code = clow != null && value < clow ? "CL" : low != null && value < low ? "L"
                            : chigh != null && value > chigh ? "CH" : high != null && value > high ? "H" : string.Empty;
                if (code != string.Empty)
                    rflag = new TestHelper().returnDispFlag4Code(code);
                // Limits show with rs_dp decimals, e.g. a low of 3.5 with 2 decimals gives "3.50".
                string lo = low.HasValue ? low.Value.ToString("F" + dp) : string.Empty, hi = high.HasValue ? high.Value.ToString("F" + dp) : string.Empty;
                // Both limits give "3.50 to 5.00", only a low gives ">3.50", only a high gives
                // "<5.00".
                rrString = lo != string.Empty && hi != string.Empty ? lo + " to " + hi : lo != string.Empty ? ">" + lo : hi != string.Empty ? "<" + hi : string.Empty;
            }
        }

        /// <summary>Sets the result's flag and range text from the patient and the sample's collection time.</summary>
        public void updateReferenceRanges(Patient patient_, Sample sample_, DResult result_)
        {
            // A result with no definition or no value is left unchanged.
            if (!result_.r_rsid.Get().HasValue || string.IsNullOrEmpty(result_.r_raw.Get())) return;
            // Every type other than Alpha is treated as numeric.
            string type = result_.r_type == ResultTypes.Alpha ? "A" : "N";
            calcRefRange(patient_.pt_dob.Get(), sample_.s_dtcollected.Get(), patient_.pt_sex.Get(), patient_.pt_race.Get(), result_.r_rsid.Get().Value, result_.r_raw.Get(), type);
            // calcRefRange gives the display form; the result stores the code.
            result_.r_refflag.Set(new TestHelper().returnCode4DispFlag(rflag));
            result_.r_range.Set(rrString);
            // Marks a read result as Modified so the new flag and range get saved.
            Touch(result_);
        }
        #endregion

        #region numbers, users, output lists
        /// <summary>The autonum counter of an instrument's sequence numbers, e.g. 7 gives "0007_SEQ".</summary>
        public string makeAutoNumSeqId(int? instrument_)
        {
            // A null instrument gives 0 and so "0000_SEQ"; numbers wider than four digits are not
            // cut, e.g. 12345 gives "12345_SEQ".
            return Convert.ToInt32(instrument_).ToString("0000") + "_SEQ";
        }

        public AutoNum getAutoNum(string anid_)
        {
            using (var dbSQL = new MySqlClientProxy())
            {
                DataTable dt = dbSQL.DtQuery("Select * From autonum Where an_id = " + dbSQL.SetAndAdd("@Anid", anid_));
                if (dt.Rows.Count == 0) return null;
                DataRow dr = dt.Rows[0];
                // Null text columns come back as "" through DBNull's ToString.
                return new AutoNum { an_start = dr["an_start"].ToString(), an_max = dr["an_max"].ToString(), an_num = dr["an_num"].ToString(), an_wrap = Convert.ToBoolean(dr["an_wrap"]) };
            }
        }

        /// <summary>Writes the counter, inserting it when it is not there yet.</summary>
        public void updateAutoNum(string anid_, AutoNum autonum_)
        {
            using (var dbSQL = new MySqlClientProxy())
            {
                // The same parameters feed both the insert and the update part of the statement.
                dbSQL.AddWithValue("@Anid", anid_);
                dbSQL.AddWithValue("@Start", autonum_.an_start);
                dbSQL.AddWithValue("@Max", autonum_.an_max);
                dbSQL.AddWithValue("@Num", autonum_.an_num);
                dbSQL.AddWithValue("@Wrap", autonum_.an_wrap);
                // MySQL's On Duplicate Key Update turns the insert into an update when an_id
                // already exists, which needs a unique key on an_id.
                dbSQL.NonQuery("Insert Into autonum (an_id, an_start, an_max, an_num, an_wrap) Values (@Anid, @Start, @Max, @Num, @Wrap)"
                    + " On Duplicate Key Update an_start = @Start, an_max = @Max, an_num = @Num, an_wrap = @Wrap");
            }
        }

        /// <summary>The instrument's next sequence number, zero padded to the width of its maximum; "" when it would wrap and wrapping is not allowed.</summary>
        public string getNextInstSeq(int? instrument_, bool allowWrap_)
        {
            using (var dbSQL = new MySqlClientProxy())
                return AutoNumbers.NextSeq(dbSQL, makeAutoNumSeqId(instrument_), allowWrap_);
        }

        /// <summary>The user code (users.ucode) of a user id.</summary>
        public string returnTechCode(int? uid_)
        {
            using (var dbSQL = new MySqlClientProxy())
                return dbSQL.GetScalarString("Select ucode From users Where UID = " + dbSQL.SetAndAdd("@Uid", uid_));
        }

        public bool insertSoutlist(solist list_)
        {
            using (var dbSQL = new MySqlClientProxy())
                return dbSQL.Insert("Insert Into soutlist (so_devid, so_dt, so_outtype, so_rpttype, so_sid) Values ("
                    + dbSQL.SetAndAdd("@Dev", list_.so_devid.Get()) + ", " + dbSQL.SetAndAdd("@Dt", list_.so_dt.Get()) + ", " + dbSQL.SetAndAdd("@Out", (int)list_.so_outtype)
                    + ", " + dbSQL.SetAndAdd("@Rpt", (int)list_.so_rpttype) + ", " + dbSQL.SetAndAdd("@Sid", list_.so_sid.Get()) + ")") > 0;
        }

        public bool insetOoutlist(oolist list_)
        {
            using (var dbSQL = new MySqlClientProxy())
                return dbSQL.Insert("Insert Into ooutlist (oo_devid, oo_dt, oo_outtype, oo_rpttype, oo_oid) Values ("
                    + dbSQL.SetAndAdd("@Dev", list_.oo_devid.Get()) + ", " + dbSQL.SetAndAdd("@Dt", list_.oo_dt.Get()) + ", " + dbSQL.SetAndAdd("@Out", (int)list_.oo_outtype)
                    + ", " + dbSQL.SetAndAdd("@Rpt", (int)list_.oo_rpttype) + ", " + dbSQL.SetAndAdd("@Oid", list_.oo_oid.Get()) + ")") > 0;
        }

        public bool removeSoutlist(int devid_, int sid_)
        {
            using (var dbSQL = new MySqlClientProxy())
                return dbSQL.Delete("Delete From soutlist Where so_devid = " + dbSQL.SetAndAdd("@Dev", devid_) + " And so_sid = " + dbSQL.SetAndAdd("@Sid", sid_));
        }

        public bool removeOoutlist(int devid_, int oid_)
        {
            using (var dbSQL = new MySqlClientProxy())
                return dbSQL.Delete("Delete From ooutlist Where oo_devid = " + dbSQL.SetAndAdd("@Dev", devid_) + " And oo_oid = " + dbSQL.SetAndAdd("@Oid", oid_));
        }
        #endregion

        #region helpers
        /// <summary>Rows of a query on one id bound as @Sid.</summary>
        private static IEnumerable<DataRow> Rows(MySqlClientProxy dbSQL, string query_, int id_)
        {
            // Cleared first so that parameters left by earlier queries on the shared connection do
            // not clash; every query passed here must name its id @Sid, even a cup, test or result
            // id.
            dbSQL.ClearParameters();
            dbSQL.AddWithValue("@Sid", id_);
            return dbSQL.DtQuery(query_).Rows.Cast<DataRow>();
        }

        private static List<T> Children<T>(MySqlClientProxy dbSQL, string query_, int id_) where T : new()
        {
            return Rows(dbSQL, query_, id_).Select(r => DbRecord.Read<T>(r)).ToList();
        }

        /// <summary>Rewrites a link table of the sample: its rows go, one row per item comes in.</summary>
        private static void replaceLinks(MySqlClientProxy dbSQL, string table_, int sid_, IEnumerable<object[]> items_)
        {
            dbSQL.ClearParameters();
            // All of the sample's rows go first, so an empty item list leaves the sample with no
            // links in this table.
            dbSQL.Delete(string.Format("Delete From `{0}` Where x_sid = {1}", table_, dbSQL.SetAndAdd("@Sid", sid_)));
            foreach (object[] item in items_)
            {
                // Cleared for each item because every insert reuses the names @Sid, @V1 and @V2.
                dbSQL.ClearParameters();
                dbSQL.AddWithValue("@Sid", sid_);
                dbSQL.AddWithValue("@V1", item[1]);
                // An item is {column, value} or {column, value, column, value}; for example
                // {"x_icd", code, "x_seq", 2} gives Insert Into `xsamptoicd` (x_sid, `x_icd`,
                // `x_seq`) Values (@Sid, @V1, @V2).
                string cols = "x_sid, `" + item[0] + "`", vals = "@Sid, @V1";
                if (item.Length > 2)
                {
                    dbSQL.AddWithValue("@V2", item[3]);
                    cols += ", `" + item[2] + "`";
                    vals += ", @V2";
                }
                dbSQL.Insert(string.Format("Insert Into `{0}` ({1}) Values ({2})", table_, cols, vals));
            }
        }

        /// <summary>A read record that changed is to be updated.</summary>
        private static void Touch(LabRecord record_)
        {
            // New and Deleted records keep their status, so a new record is still inserted and a
            // dropped one still deleted.
            if (record_.status == eStatus.Unchanged) record_.status = eStatus.Modified;
        }

        /// <summary>A saved record is marked for deletion, an unsaved one just leaves the list.</summary>
        private static void Drop<T>(List<T> list_, T record_) where T : LabRecord
        {
            if (record_ == null) return;
            // An unsaved record has no row to delete, so it simply leaves the list.
            if (record_.status == eStatus.New) list_.Remove(record_);
            else record_.status = eStatus.Deleted;
        }
        #endregion
    }

    /// <summary>Next numbers of the autonum counters (an_id MRN, VISIT, ACCNO, nnnn_SEQ), taken under a row lock.</summary>
    internal static class AutoNumbers
    {
        /// <summary>The counter's next number that taken_ says is free; the counter keeps the last one handed out.</summary>
        public static string Next(MySqlClientProxy dbSQL, string anid_, Func<string, bool> taken_)
        {
            dbSQL.ClearParameters();
            // Starts the transaction and locks the counter row in one statement; the lock holds
            // until the Commit.
            DataTable dt = dbSQL.DtQuery("Start Transaction; Select * From autonum Where an_id = " + dbSQL.SetAndAdd("@Anid", anid_) + " For Update");
            if (dt.Rows.Count == 0)
            {
                // Commits before throwing so the row lock is released.
                dbSQL.NonQuery("Commit");
                throw new InvalidOperationException("No autonum counter " + anid_);
            }
            // an_num is the last number handed out, so the search starts one above it.
            long next = Convert.ToInt64(dt.Rows[0]["an_num"]);
            // A null or empty an_max means no limit.
            long max = dt.Rows[0]["an_max"] is DBNull || dt.Rows[0]["an_max"].ToString() == string.Empty ? long.MaxValue : Convert.ToInt64(dt.Rows[0]["an_max"]);
            do
            {
                // For example, with an_num 41 and an_max 100, 42 is tried first and then 43 if 42
                // is taken; reaching 100 throws, so the maximum itself is never handed out.
                next++;
                if (next >= max)
                {
                    dbSQL.NonQuery("Commit");
                    throw new InvalidOperationException("Reached maximum of autonum " + anid_);
                }
            } while (taken_(next.ToString()));
            // @Anid is still bound from the select above.
            dbSQL.Update("Update autonum Set an_num = " + dbSQL.SetAndAdd("@Num", next.ToString()) + " Where an_id = @Anid");
            dbSQL.NonQuery("Commit");
            return next.ToString();
        }

        /// <summary>An instrument sequence: wraps to 1 at an_max (or gives "" when not allowed), padded to an_max's width.</summary>
        public static string NextSeq(MySqlClientProxy dbSQL, string anid_, bool allowWrap_)
        {
            dbSQL.ClearParameters();
            DataTable dt = dbSQL.DtQuery("Start Transaction; Select * From autonum Where an_id = " + dbSQL.SetAndAdd("@Anid", anid_) + " For Update");
            // "" is returned when there is no counter or when the sequence would wrap and that is
            // not allowed.
            string next = string.Empty;
            if (dt.Rows.Count > 0)
            {
                int num = Convert.ToInt32(dt.Rows[0]["an_num"]) + 1;
                string max = dt.Rows[0]["an_max"].ToString();
                // Compared as text: with an_num 9998 and an_max "9999", 9999 matches and becomes 1
                // when wrapping is allowed, or -1 (no number, counter unchanged) when it is not.
                if (num.ToString() == max)
                    num = allowWrap_ ? 1 : -1;
                if (num > 0)
                {
                    // Padded to the width of an_max, e.g. 42 with "9999" gives "0042", and the
                    // wrapped 1 gives "0001".
                    next = num.ToString().PadLeft(max.Length, '0');
                    dbSQL.Update("Update autonum Set an_num = " + dbSQL.SetAndAdd("@Num", next) + " Where an_id = @Anid");
                }
            }
            // Always commits, releasing the row lock even when no number was taken.
            dbSQL.NonQuery("Commit");
            return next;
        }
    }
}
