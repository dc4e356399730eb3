/*
 * Writes visit rows with their insurance rows, and caches the visit type list for combo boxes.
 * InsertOrUpdate builds one parameterized Set clause that serves both its Insert and its Update,
 * and picks between them by counting rows with the visit id. It then does the same for visitins,
 * using a clause made by reflection over VisitInsuranceDto. VisitTypeModel.Persistent is shared
 * static state: ReadPersistent replaces it, while FromId, FromCode and MakeCbOptions only read it,
 * so they see nothing until it has run.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using MySqlClient;
using prineTia.Framework;
using xLab.BsModel;
using xLab.Enums;
using xWidgets;

namespace xLab.Common
{
    /// <summary>
    /// Saves and reads visits (table visit) with their insurance (table visitins).
    /// </summary>
    public static class VisitModel
    {
        /// <summary>
        /// Creates an unsaved visit that carries the patient's MRN and an empty insurance object,
        /// and appends it to patient_.Visits. Nothing reaches the database until InsertOrUpdate
        /// runs.
        /// </summary>
        public static VisitDto AddNewVisit(PatientDto patient_)
        {
            VisitDto dto = new VisitDto { v_ptmrn = patient_.pt_mrn, insurance = new VisitInsuranceDto(), Status = eStatus.New };
            patient_.Visits.Add(dto);
            return dto;
        }

        /// <summary>
        /// Reads the patient by visit id and returns its first visit, or null when the read yields
        /// no visits.
        /// </summary>
        public static VisitDto FromVid(string vid_)
        {
            PatientDto patient = PatientModel.Read(vid_, ePatientRead.Visit, eModelFlags.None);
            return patient.Visits.Count > 0 ? patient.Visits[0] : null;
        }

        /// <summary>
        /// Inserts the visit when no row has its v_id, else updates it; the insurance row follows.
        /// </summary>
        public static bool InsertOrUpdate(VisitDto dto_)
        {
            try
            {
                // "<AUTO>", in any letter case, is replaced by the next visit number before the
                // insert, and the visit's samples take that number.
                if (string.Equals(dto_.v_id, "<AUTO>", StringComparison.OrdinalIgnoreCase))
                {
                    dto_.v_id = AutoNumberModel.GetNextVisit();
                    dto_.Samples.ForEach(s => s.s_visit = dto_.v_id);
                }
                using (var dbSQL = new MySqlClientProxy())
                {
                    // Each SetAndAdd call below registers a parameter and returns the text placed
                    // in the clause, so @Vid is already bound when the Count query and the Where
                    // clauses use it.
                    dbSQL.ClearParameters();
                    string set = " Set v_id = " + dbSQL.SetAndAdd("@Vid", dto_.v_id, dbSQL) +
                        ", v_ptmrn = " + dbSQL.SetAndAdd("@Mrn", dto_.v_ptmrn, dbSQL) +
                        ", v_type = " + dbSQL.SetAndAdd("@Type", dto_.v_type, dbSQL) +
                        ", v_billtype = " + dbSQL.SetAndAdd("@BillType", dto_.v_billtype, dbSQL) +
                        ", v_dtadmit = " + dbSQL.SetAndAdd("@Admit", dto_.v_dtadmit, dbSQL) +
                        ", v_emr = " + dbSQL.SetAndAdd("@Emr", dto_.v_emr, dbSQL) +
                        ", v_pointofcare = " + dbSQL.SetAndAdd("@Poc", dto_.v_pointofcare, dbSQL) +
                        ", v_ward = " + dbSQL.SetAndAdd("@Ward", dto_.v_ward, dbSQL) +
                        ", v_room = " + dbSQL.SetAndAdd("@Room", dto_.v_room, dbSQL) +
                        ", v_heightunits = " + dbSQL.SetAndAdd("@HeightUnits", dto_.v_heightunits, dbSQL) +
                        ", v_height = " + dbSQL.SetAndAdd("@Height", dto_.v_height, dbSQL) +
                        ", v_weightunits = " + dbSQL.SetAndAdd("@WeightUnits", dto_.v_weightunits, dbSQL) +
                        ", v_weight = " + dbSQL.SetAndAdd("@Weight", dto_.v_weight, dbSQL) +
                        ", v_placerVisit = " + dbSQL.SetAndAdd("@Placer", dto_.v_placerVisit, dbSQL);
                    bool exists = dbSQL.GetScalarInt("Select Count(*) From visit Where v_id = @Vid") > 0;
                    // The same Set clause works for both statements because MySQL accepts Insert
                    // Into ... Set. Update reports success as a bool, while Insert returns a
                    // count, so a count below 1 is a failed insert.
                    if (exists ? !dbSQL.Update("Update visit" + set + " Where v_id = @Vid") : dbSQL.Insert("Insert Into visit" + set) < 1)
                        return false;
                    if (dto_.insurance != null)
                    {
                        // vins_vid is set before the reflection below reads it, so the insurance
                        // row always points at the visit just written, including a freshly
                        // numbered one.
                        dto_.insurance.vins_vid = dto_.v_id;
                        dbSQL.ClearParameters();
                        dbSQL.SetAndAdd("@Vid", dto_.v_id, dbSQL);
                        // Every property whose name starts with vins_ becomes name = value, bound
                        // to a parameter named after it; for example, vins_vid is bound as
                        // @vins_vid. Properties without that prefix are left out.
                        string ins = string.Join(", ", typeof(VisitInsuranceDto).GetProperties()
                            .Where(p => p.Name.StartsWith("vins_"))
                            .Select(p => p.Name + " = " + dbSQL.SetAndAdd("@" + p.Name, p.GetValue(dto_.insurance), dbSQL)));
                        bool insExists = dbSQL.GetScalarInt("Select Count(*) From visitins Where vins_vid = @Vid") > 0;
                        if (insExists ? !dbSQL.Update("Update visitins Set " + ins + " Where vins_vid = @Vid") : dbSQL.Insert("Insert Into visitins Set " + ins) < 1)
                            return false;
                    }
                    // Reached only when both writes succeed; every false return leaves Status as
                    // it was.
                    dto_.Status = eStatus.Existing;
                    return true;
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one from the visit number lookup, is logged and
                // reported as false.
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "VisitModel-InsertOrUpdate", ex.Message);
                return false;
            }
        }
    }

    /// <summary>
    /// A row of visittypestatic.
    /// </summary>
    public class VisitTypeDto
    {
        public int? vt_id { get; set; } = null;
        public string vt_code { get; set; } = string.Empty;
        public string vt_desc { get; set; } = string.Empty;
        public eStatus Status { get; set; } = eStatus.New;
        /// <summary>
        /// Shared sentinel used as the Select Visit Type entry of the combo box; MakeCbOptions
        /// refers to it by its id -2.
        /// </summary>
        public static VisitTypeDto Select = new VisitTypeDto() { vt_id = -2, vt_code = BSModel.FromType(eBsAdditions.Select), vt_desc = "Select Visit Type" };
    }

    /// <summary>
    /// Cache of the visit types (visittypestatic).
    /// </summary>
    public static class VisitTypeModel
    {
        public static List<VisitTypeDto> Persistent = new List<VisitTypeDto>();

        public static List<VisitTypeDto> ReadPersistent()
        {
            try
            {
                using (var dbSQL = new MySqlClientProxy())
                {
                    // Rows arrive ordered by vt_code and are marked Existing because they came
                    // from the table.
                    Persistent = dbSQL.DtQuery("Select * From visittypestatic Order By vt_code").ConvertToList<VisitTypeDto>();
                    Persistent.ForEach(v => v.Status = eStatus.Existing);
                }
            }
            catch (Exception ex)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "VisitTypeModel-Persistent", ex.Message);
            }
            return Persistent;
        }

        /// <summary>
        /// Both lookups search only the cache and return null when nothing matches.
        /// </summary>
        public static VisitTypeDto FromId(int? id_) => Persistent.Find(v => v.vt_id == id_);
        public static VisitTypeDto FromCode(string code_) => Persistent.Find(v => v.vt_code == code_);

        /// <summary>
        /// The combo shows vt_desc, stores vt_id and lists code and description in its drop-down.
        /// Its binding source is the cache plus the Select sentinel, and Opts holds that sentinel's
        /// id, -2.
        /// </summary>
        public static ExCb MakeCbOptions()
        {
            return new ExCb
            {
                DisplayMember = "vt_desc",
                ValueMember = "vt_id",
                DropDownColumns = "vt_code,vt_desc",
                DropDownColumnsHeaders = "Code\r\nDescription",
                Opts = new List<int> { VisitTypeDto.Select.vt_id.Value },
                Bs = ModelBs.MakeBs(Persistent, new List<VisitTypeDto> { VisitTypeDto.Select }),
            };
        }
    }
}
