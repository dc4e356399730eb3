/*
 * Loads a patient graph from one joined query over patient, visit, insurance, samples, orders,
 * results and document links, then splits the rows into a PatientDto, its VisitDtos and their
 * samples. The filter is chosen by ePatientRead and bound as @Key, except for the report reads,
 * which first collect sample ids with the caller's WHERE text. Saving runs the other way: the
 * patient row is inserted or updated by MRN, then each visit is saved through VisitModel under
 * that MRN. The lock helpers pair these reads with LockingModel.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using MySqlClient;
using prineTia.Framework;
using xLab.Enums;

namespace xLab.Common
{
    /// <summary>
    /// Reads a patient with its visits, samples and what the flags ask for of each sample, found
    /// by the key the read type names; saves the patient row.
    /// </summary>
    public static class PatientModel
    {
        public static PatientDto Read(object key_, ePatientRead read_, eModelFlags flags_ = eModelFlags.All, string where_ = "")
        {
            return Read(key_, null, read_, flags_, where_);
        }

        /// <summary>
        /// A sample, visit or placer key reads only that visit and its matching samples; an MRN
        /// reads every visit. FinalReport and IntrimReport take the samples where_ selects (a
        /// WHERE clause over samples and soutlist) of the first patient found. Nothing found gives
        /// an empty PatientDto.
        /// </summary>
        public static PatientDto Read(object key_, int? facility_, ePatientRead read_, eModelFlags flags_ = eModelFlags.All, string where_ = "")
        {
            try
            {
                using (var dbSQL = new MySqlClientProxy())
                {
                    // Starts from an empty parameter list; each key case below binds key_ as @Key
                    // and puts its placeholder into the filter.
                    dbSQL.ClearParameters();
                    string filter;
                    switch (read_)
                    {
                        case ePatientRead.Mrn: filter = "pt.pt_mrn = " + dbSQL.SetAndAdd("@Key", key_, dbSQL); break;
                        case ePatientRead.Visit: filter = "vs.v_id = " + dbSQL.SetAndAdd("@Key", key_, dbSQL); break;
                        case ePatientRead.VisitPlacer: filter = "vs.v_placerVisit = " + dbSQL.SetAndAdd("@Key", key_, dbSQL); break;
                        case ePatientRead.SampleId: filter = "s.s_id = " + dbSQL.SetAndAdd("@Key", key_, dbSQL); break;
                        case ePatientRead.SampleAccno: filter = "s.s_accno = " + dbSQL.SetAndAdd("@Key", key_, dbSQL); break;
                        case ePatientRead.SamplePlacer: filter = "s.s_placersample = " + dbSQL.SetAndAdd("@Key", key_, dbSQL); break;
                        case ePatientRead.FinalReport:
                        case ePatientRead.IntrimReport:
                            // where_ is appended as is after the join, so it must carry its own
                            // Where keyword; an empty where_ takes every sample id.
                            var sids = dbSQL.DtQuery("Select Distinct s_id From samples Left Join soutlist On so_sid = s_id " + where_);
                            if (sids.Rows.Count == 0) return new PatientDto();
                            // The ids become a literal list, e.g. rows 12 and 40 give s.s_id In
                            // (12,40).
                            filter = "s.s_id In (" + string.Join(",", sids.AsEnumerable().Select(r => r.ToInt("s_id").Value)) + ")";
                            break;
                        default: return new PatientDto();
                    }
                    // Left joins keep a patient without visits, or a visit without samples, as
                    // rows with null columns on the right. Each row is one combination of the
                    // joined rows, so patient and visit columns repeat, and the Order By keeps a
                    // visit's rows together for the grouping below.
                    var dt = dbSQL.DtQuery($@"Select *
From patient pt
Left Join visit vs on vs.v_ptmrn = pt.pt_mrn
Left Join visitins vi on vi.vins_vid = vs.v_id
Left Join samples s on s.s_visit = vs.v_id
Left Join orders o On o.o_sid = s.s_id
Left Join xtsrs xts on xts.x_ts = o.o_testid
Left Join results rsl on rsl.r_rsid = xts.x_rs AND rsl.r_sid = s.s_id
Left Join xsamptodoc xs ON xs.x_sid = s.s_id
Where {filter}
Order By vs.v_id,s.s_accno,o.o_testid,rsl.r_rsid");
                    if (dt.Rows.Count == 0) return new PatientDto();
                    string mrn = dt.Rows[0].ToDbString("pt_mrn");
                    // When the filter matches several patients, only the rows of the patient on
                    // the first sorted row are kept.
                    var rows = dt.AsEnumerable().Where(r => r.ToDbString("pt_mrn") == mrn).ToList();
                    // Patient columns are the same on every kept row, so the first row alone is
                    // converted.
                    PatientDto patient = rows.Take(1).CopyToDataTable().ConvertToList<PatientDto>()[0];
                    patient.status = eStatus.Existing;
                    // Rows with a null v_id come from a patient without visits and are skipped,
                    // which leaves Visits empty. Groups come in the order of their first row,
                    // which is visit id order.
                    foreach (var vrows in rows.Where(r => !r.IsNull("v_id")).GroupBy(r => r.ToDbString("v_id")))
                    {
                        DataTable dtVisit = vrows.CopyToDataTable();
                        // The visit and its insurance are both taken from the visit's first row.
                        VisitDto visit = dtVisit.ConvertToList<VisitDto>()[0];
                        visit.insurance = dtVisit.ConvertToList<VisitInsuranceDto>()[0];
                        visit.Status = eStatus.Existing;
                        // All rows of the visit go to SampleModel, which builds the samples with
                        // what flags_ selects.
                        visit.Samples.AddRange(SampleModel.Initialize(dtVisit, flags_));
                        patient.Visits.Add(visit);
                    }
                    return patient;
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged and returns the same empty PatientDto as a read that found
                // nothing.
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "PatientModel-Read", ex.Message);
                return new PatientDto();
            }
        }

        /// <summary>
        /// True when at least one patient row has this MRN; database errors are not caught here.
        /// </summary>
        public static bool MrnExists(string mrn_)
        {
            using (var dbSQL = new MySqlClientProxy())
            {
                dbSQL.ClearParameters();
                return dbSQL.GetScalarInt("Select Count(*) From patient Where pt_mrn = " + dbSQL.SetAndAdd("@Mrn", mrn_, dbSQL)) > 0;
            }
        }

        /// <summary>
        /// Reads the patient, then locks the record; false when another user holds the lock.
        /// </summary>
        public static bool LockAndRead(int? id_, LockType lockType_, UserDto user_, ePatientRead read_, eModelFlags flags_, out LockingDto locking_, out PatientDto patient_)
        {
            // The read runs before the lock is tried, so patient_ is filled even when false is
            // returned. id_ serves as the read key, matched as read_ says, and as the lock key.
            patient_ = Read(id_, read_, flags_);
            locking_ = LockingModel.Lock(id_, lockType_, user_);
            return locking_.Lockstatus != LockStatus.IsLocked;
        }

        /// <summary>
        /// Locks the patient (by its MRN) for the user; false when another user holds the lock,
        /// whose holder lock_ then names.
        /// </summary>
        public static bool Lock(LockType lockType_, UserDto user_, PatientDto patient_, out LockingDto lock_)
        {
            // The lock key is pt_mrn, so the patient must already carry its MRN.
            lock_ = LockingModel.Lock(patient_.pt_mrn, lockType_, user_);
            return lock_.Lockstatus != LockStatus.IsLocked;
        }

        /// <summary>
        /// Inserts the patient when it is new, else updates the row of its MRN; with fVisits_ the
        /// visits are saved too.
        /// </summary>
        public static bool InsertOrUpdate(PatientDto dto_, bool fVisits_ = true)
        {
            try
            {
                // "<AUTO>", in any letter case, is replaced by the next MRN before a new patient is
                // inserted; its visits below take that MRN.
                if (dto_.status == eStatus.New && string.Equals(dto_.pt_mrn, "<AUTO>", StringComparison.OrdinalIgnoreCase))
                    dto_.pt_mrn = AutoNumberModel.GetNextMRN();
                // Opened after any MRN is generated, so the set clause binds the final MRN.
                using (var dbSQL = new MySqlClientProxy())
                {
                    dbSQL.ClearParameters();
                    // One set clause serves both insert and update, with every column bound as its
                    // own parameter.
                    string set = " Set pt_mrn = " + dbSQL.SetAndAdd("@Mrn", dto_.pt_mrn, dbSQL) +
                        ", pt_fname = " + dbSQL.SetAndAdd("@Fname", dto_.pt_fname, dbSQL) +
                        ", pt_lname = " + dbSQL.SetAndAdd("@Lname", dto_.pt_lname, dbSQL) +
                        ", pt_mi = " + dbSQL.SetAndAdd("@Mi", dto_.pt_mi, dbSQL) +
                        ", pt_dob = " + dbSQL.SetAndAdd("@Dob", dto_.pt_dob, dbSQL) +
                        ", pt_sex = " + dbSQL.SetAndAdd("@Sex", dto_.pt_sex, dbSQL) +
                        ", pt_ssn = " + dbSQL.SetAndAdd("@Ssn", dto_.pt_ssn, dbSQL) +
                        ", pt_maidenname = " + dbSQL.SetAndAdd("@Maiden", dto_.pt_maidenname, dbSQL) +
                        ", pt_race = " + dbSQL.SetAndAdd("@Race", dto_.pt_race, dbSQL) +
                        ", pt_ethnicgroup = " + dbSQL.SetAndAdd("@Ethnic", dto_.pt_ethnicgroup, dbSQL) +
                        ", pt_species = " + dbSQL.SetAndAdd("@Species", dto_.pt_species, dbSQL) +
                        ", pt_addr1 = " + dbSQL.SetAndAdd("@Addr1", dto_.pt_addr1, dbSQL) +
                        ", pt_addr2 = " + dbSQL.SetAndAdd("@Addr2", dto_.pt_addr2, dbSQL) +
                        ", pt_city = " + dbSQL.SetAndAdd("@City", dto_.pt_city, dbSQL) +
                        ", pt_city2 = " + dbSQL.SetAndAdd("@City2", dto_.pt_city2, dbSQL) +
                        ", pt_state = " + dbSQL.SetAndAdd("@State", dto_.pt_state, dbSQL) +
                        ", pt_zip = " + dbSQL.SetAndAdd("@Zip", dto_.pt_zip, dbSQL) +
                        ", pt_country = " + dbSQL.SetAndAdd("@Country", dto_.pt_country, dbSQL) +
                        ", pt_hphone = " + dbSQL.SetAndAdd("@Hphone", dto_.pt_hphone, dbSQL) +
                        ", pt_wphone = " + dbSQL.SetAndAdd("@Wphone", dto_.pt_wphone, dbSQL) +
                        ", pt_cell = " + dbSQL.SetAndAdd("@Cell", dto_.pt_cell, dbSQL) +
                        ", pt_email = " + dbSQL.SetAndAdd("@Email", dto_.pt_email, dbSQL) +
                        ", pt_facility = " + dbSQL.SetAndAdd("@Facility", dto_.pt_facility, dbSQL) +
                        ", pt_placermrn = " + dbSQL.SetAndAdd("@Placer", dto_.pt_placermrn, dbSQL) +
                        ", pt_primaryphysician = " + dbSQL.SetAndAdd("@Physician", dto_.pt_primaryphysician, dbSQL) +
                        ", pt_primarylocation = " + dbSQL.SetAndAdd("@Location", dto_.pt_primarylocation, dbSQL) +
                        ", pt_salesrep = " + dbSQL.SetAndAdd("@SalesRep", dto_.pt_salesrep, dbSQL) +
                        ", pt_comments = " + dbSQL.SetAndAdd("@Comments", dto_.pt_comments, dbSQL) +
                        ", pt_emrmrn = " + dbSQL.SetAndAdd("@Emr", dto_.pt_emrmrn, dbSQL) +
                        ", pt_tob = " + dbSQL.SetAndAdd("@Tob", dto_.pt_tob, dbSQL);
                    // New patients are inserted with creator and creation time. Others update the
                    // row whose pt_mrn equals @Mrn, the same value the set clause writes, so an
                    // existing patient is found by its current pt_mrn.
                    if (dto_.status == eStatus.New)
                    {
                        // @Createby is bound here to QSCommonEnv.mUID and named directly in the
                        // insert text.
                        dbSQL.SetAndAdd("@Createby", QSCommonEnv.mUID, dbSQL);
                        // Insert returns the new row's id, which is stored in pt_idx; a value
                        // below 1 means the insert failed.
                        dto_.pt_idx = dbSQL.Insert("Insert Into patient" + set + ", pt_createby = @Createby, pt_dtcreate = NOW(), lastmodified = NOW()");
                        if (dto_.pt_idx < 1) return false;
                    }
                    else if (!dbSQL.Update("Update patient" + set + ", lastmodified = NOW() Where pt_mrn = @Mrn"))
                        return false;
                    // The patient is marked Existing only after its row is written, so a second
                    // call updates instead of inserting again.
                    dto_.status = eStatus.Existing;
                }
                // Visits are saved only after the patient row, and the loop stops at the first
                // visit that fails, so later visits stay unsaved.
                if (fVisits_)
                {
                    foreach (var visit in dto_.Visits)
                    {
                        // Each visit takes the patient's MRN, which may just have been generated
                        // from <AUTO>.
                        visit.v_ptmrn = dto_.pt_mrn;
                        if (!VisitModel.InsertOrUpdate(visit)) return false;
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                // Failures are logged and returned as false.
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "PatientModel-InsertOrUpdate", ex.Message);
                return false;
            }
        }
    }
}
