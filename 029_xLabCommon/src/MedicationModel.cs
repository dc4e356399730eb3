/*
 * Keeps an in-memory, name-sorted list of medications, each with its links to metabolite drugs,
 * loaded from the medication and xmedtomet tables, and writes changes back. ReadPersistent runs
 * one joined query, builds one MedicationDto per medication through the Init extension, then fills
 * each one's links and drugs through InitX. The lookup methods read only the static Persistent
 * list, so ReadPersistent must run first. InsertOrUpdate writes a medication according to its
 * Status, writes each link through InsertOrUpdateMedToMet on its own connection, updates
 * Persistent and may broadcast the change.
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
    /// One medication row plus its metabolite links. Status decides what InsertOrUpdate does, and
    /// it starts as New, so a freshly built dto is inserted.
    /// </summary>
    public class MedicationDto
    {
        public int? pmed_idx { get; set; } = null;
        public string pmed_name { get; set; } = string.Empty;
        public int? pmed_class { get; set; } = null;
        public bool pmed_all { get; set; } = false;
        /// <summary>
        /// Stays at MaxValue until the row is loaded or saved.
        /// </summary>
        public DateTime lastmodified { get; set; } = DateTime.MaxValue;

        public eStatus Status { get; set; } = eStatus.New;

        /// <summary>
        /// MetToMet mirrors xmedtomet rows. Metabolites holds the drug looked up for each link's
        /// met, and InitX and InsertOrUpdate keep the two lists in step.
        /// </summary>
        public List<MedToMetaboliteDto> MetToMet = new List<MedToMetaboliteDto>();
        public List<DrugsDto> Metabolites = new List<DrugsDto>();

        // Default Med: -3
        public static MedicationDto Default = new MedicationDto { pmed_idx = -3, pmed_name = "Default Medication" };

        // New Med: -1
        public static MedicationDto New = new MedicationDto { pmed_idx = -1, pmed_name = "New Medication" };

        // Select Med: -2
        public static MedicationDto Select = new MedicationDto { pmed_idx = -2, pmed_name = "Select Medication" };

        // None Med (Empty Med): -4
        public static MedicationDto None = new MedicationDto { pmed_idx = -4, pmed_name = "" };
    }

    /// <summary>
    /// One medication-to-metabolite link. The med and met pair identifies the row when it is
    /// deleted.
    /// </summary>
    public class MedToMetaboliteDto
    {
        public int? med { get; set; }

        public int? met { get; set; }

        public eStatus Status { get; set; }
    }

    public static class MedicationModelExtensions
    {
        /// <summary>
        /// Adds one Clean dto per row to the model's list; link columns, if present, are ignored
        /// here.
        /// </summary>
        public static void Init(this MedicationModel model_, DataTable dt_)
        {
            foreach (DataRow row in dt_.Rows)
            {
                model_.lDto.Add(new MedicationDto
                {
                    pmed_idx = row.ToInt("pmed_idx", true),
                    pmed_name = row.ToDbString("pmed_name"),
                    pmed_class = row.ToInt("pmed_class", true),
                    pmed_all = row.ToBool("pmed_all"),
                    lastmodified = row.DbToDateTime("lastmodified"),
                    Status = eStatus.Clean
                });
            }
        }

        /// <summary>
        /// For each row, adds a link to dtoMed and the drug found for its met. The lookup result is
        /// added without a null check, and the link's Status is not set.
        /// </summary>
        public static void InitX(this MedicationModel model_, DataTable dt_, MedicationDto dtoMed)
        {
            foreach (DataRow row in dt_.Rows)
            {
                dtoMed.MetToMet.Add(new MedToMetaboliteDto
                {
                    med = row.ToInt("med", true),
                    met = row.ToInt("met", true)
                });

                dtoMed.Metabolites.Add(PainManagementModel.FromId(row.ToInt("met", true), false));
            }
        }
    }

    public class MedicationModel
    {
        /// <summary>
        /// Latest lastmodified seen in the last load. ReadPersistent sets it and Reset clears it.
        /// </summary>
        private static DateTime DbLastModified = DateTime.MinValue;

        public static List<MedicationDto> Persistent = new List<MedicationDto>();

        /// <summary>
        /// Outcome of the last load or write. ReadPersistent starts it afresh, and the catch blocks
        /// set Error with a message.
        /// </summary>
        public static DataBaseStatus Status = new DataBaseStatus();

        public MedicationDto Dto { get; set; }

        /// <summary>
        /// Working list filled by Init during a load, then copied into Persistent.
        /// </summary>
        public List<MedicationDto> lDto { get; set; } = new List<MedicationDto>();

        /// <summary>
        /// Empties the cache without reloading, so lookups find nothing until ReadPersistent runs
        /// again.
        /// </summary>
        public static void Reset()
        {
            DbLastModified = DateTime.MinValue;
            Persistent.Clear();
        }

        public static List<MedicationDto> ReadPersistent()
        {
            try
            {
                Status = new DataBaseStatus();

                using (var connection = new MySqlClientProxy())
                {
                    var model = new MedicationModel();
                    DbLastModified = DateTime.MinValue;

                    // The LEFT JOIN yields one row per link, or one row with null link columns for
                    // a medication without links. For example, med 5 linked to mets 10 and 12
                    // gives two rows, and med 7 with no links gives one.
                    var dt = connection.DtQuery(
                        $@"SELECT
m.*,
mm.*
FROM medication m
LEFT JOIN xmedtomet mm ON mm.med = m.pmed_idx
ORDER BY m.pmed_name");

                    if (dt.Rows.Count > 0)
                    {
                        // MAX returns DBNull when no row has a lastmodified value, and the current
                        // time is used in its place.
                        var computedMax = dt.Compute("MAX(lastmodified)", null);
                        DbLastModified = computedMax == DBNull.Value
                            ? DateTime.Now
                            : (DateTime) computedMax;

                        var dataView = new DataView(dt);
                        // A distinct copy over the medication columns collapses the joined rows
                        // back to one per medication, as long as those rows agree; med 5's two
                        // rows become one.
                        var medications = dataView.ToTable(true, new[]{"pmed_idx", "pmed_name", "pmed_class", "pmed_all", "lastmodified"});
                        model.Init(medications);

                        foreach (var med in model.lDto)
                        {
                            // Keeps only this medication's rows that carry a link. That gives two
                            // rows for med 5 and none for med 7.
                            var results = dt.AsEnumerable()
                                .Where(d => d.Field<int>("pmed_idx") == med.pmed_idx && d.Field<int?>("med") != null);

                            // CopyToDataTable throws on an empty sequence, so medications without
                            // links skip it.
                            if (results.Any())
                            {
                                var t_med = results.CopyToDataTable();
                                model.InitX(t_med, med);
                            }
                        }
                    }
                    // Persistent is replaced only here, after a full load, so a failure leaves the
                    // old cache and returns an empty list.
                    Persistent = model.lDto.ToList();
                    return Persistent;
                }
            }
            catch (Exception e)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "MedicationModel-Persistent", e.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "MedicationModel-Persistent, " + e.Message;
                return new List<MedicationDto>();
            }
        }

        public static List<MedicationDto> Read()
        {
            // Returns the shared list itself, so a caller that changes it changes the cache.
            return Persistent;
        }

        /// <summary>
        ///     RETURN BEARING MEDICATION DTO OR NULL
        /// </summary>
        /// <param name="dr"></param>
        /// <returns></returns>
        public static MedicationDto FromDataRow(DataRow dr)
        {
            // The row's pmed_idx is read again for each element compared. No match gives null.
            return Persistent.Find(p => p.pmed_idx == dr.ToInt("pmed_idx", true));
        }

        /// <summary>
        ///     RETURN MEDICATIONS BY CLASS
        /// </summary>
        /// <param name="class_"></param>
        /// <returns></returns>
        public static List<MedicationDto> FromClass(int? class_)
        {
            // Int? equality means a null class_ matches medications whose class is null.
            return Persistent.FindAll(m => m.pmed_class == class_);
        }

        /// <summary>
        ///     RETURN MEDICATION FROM IDX
        /// </summary>
        /// <param name="id_"></param>
        /// <returns></returns>
        public static MedicationDto FromId(int? id_)
        {
            return Persistent.Find(m => m.pmed_idx == id_);
        }

        public static MedicationDto FromName(string medicationName)
        {
            // Compares case-insensitively through ToUpper. A null medicationName or stored name
            // throws, because nothing here catches it.
            return Persistent.Find(p => p.pmed_name.ToUpper() == medicationName.ToUpper());
        }

        /// <summary>
        /// Writes the medication according to its Status, then its links. Errors are logged and
        /// caught, so callers learn of a failure only through Status. A Clean medication causes no
        /// write and no broadcast.
        /// </summary>
        public static void InsertOrUpdate(MedicationDto dto_, bool fBroadCast=true)
        {
            try
            {
                var isDirty = false;
                using (var connection = new MySqlClientProxy())
                {
                    // This is set before the switch, so it reaches the row on insert and update,
                    // and it also changes the dto when it is Clean or being deleted.
                    dto_.lastmodified = DateTime.Now;

                    switch (dto_.Status)
                    {
                        case eStatus.New: // insert
                            // The insert uses SetQuery without a WHERE clause. A result below 1
                            // returns at once, leaving the dto New, uncached and not broadcast.
                            dto_.pmed_idx = connection.Insert(SetQuery(dto_, connection, "Insert Into medication "));
                            if (dto_.pmed_idx < 1)
                                return;

                            dto_.Status = eStatus.Clean;
                            foreach (var item in dto_.MetToMet)
                            {
                                // Each link takes the new id before it is written, so links
                                // attached to an unsaved medication point at it.
                                item.med = dto_.pmed_idx;
                                if (item.Status == eStatus.New)
                                {
                                    var d =PainManagementModel.FromId(item.met, false);
                                    if (d != null)
                                        dto_.Metabolites.Add(d);
                                }
                                InsertOrUpdateMedToMet(item);
                            }

                            AddPersistent(dto_);
                            isDirty = true;
                            break;
                        case eStatus.Dirty: // update

                            // Status becomes Clean only when the update succeeds, but links are
                            // still written and the cache is updated either way.
                            if (connection.Update(SetQuery(dto_, connection, "Update medication ", false)))
                                dto_.Status = eStatus.Clean;

                            var removed = new List<MedToMetaboliteDto>();
                            foreach (var item in dto_.MetToMet)
                            {
                                item.med = dto_.pmed_idx;
                                if (item.Status == eStatus.New)
                                {
                                    var d = PainManagementModel.FromId(item.met, false);
                                    if (d !=null)
                                        dto_.Metabolites.Add(d);
                                }
                                // A Delete link is gathered only when its write did not throw.
                                // Removal happens after the loop because a List cannot change
                                // while foreach enumerates it.
                                if (InsertOrUpdateMedToMet(item) && item.Status == eStatus.Delete)
                                    removed.Add(item);
                            }

                            foreach (var link in removed)
                            {
                                dto_.MetToMet.Remove(link);
                                // Drops every cached drug whose sdrug_idx equals the removed
                                // link's met; null entries are skipped.
                                dto_.Metabolites.RemoveAll(d => d != null && d.sdrug_idx == link.met);
                            }

                            UpdatePersistent(dto_);
                            isDirty = true;
                            break;
                        case eStatus.Delete: // delete
                            // Only the medication row is deleted; its xmedtomet links are not
                            // touched here, and the dto keeps status Delete.
                            connection.Delete("Delete From medication Where pmed_idx = " +
                                              connection.SetAndAdd(@"@IDX", dto_.pmed_idx, connection));
                            DeletePersistent(dto_);
                            isDirty = true;
                            break;
                    }

                    // The broadcast happens only after a write and only when fBroadCast is true.
                    if (isDirty && fBroadCast)
                        PersistentBroadcast.Broadcast(kvPersistent.MedicationList);
                }
            }
            catch (Exception e)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "MedicationModel-InsertOrUpdate", e.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "MedicationModel-InsertOrUpdate, " + e.Message;
            }
        }

        /// <summary>
        /// Writes one link on its own connection and returns true unless an exception is thrown.
        /// New links are inserted and marked Clean, Dirty links are left as they are, and a delete
        /// matches both med and met.
        /// </summary>
        private static bool InsertOrUpdateMedToMet(MedToMetaboliteDto dto_)
        {
            try
            {
                using (var connection = new MySqlClientProxy())
                {
                    switch (dto_.Status)
                    {
                        case eStatus.New: // insert
                            connection.Insert(SetQueryMedToMet(dto_, connection, "Insert Into xmedtomet "));
                            dto_.Status = eStatus.Clean;
                            break;
                        case eStatus.Dirty: // update
                            break;
                        case eStatus.Delete: // delete
                            connection.Delete(
                                $@"Delete From xmedtomet
Where 
    med = {connection.SetAndAdd(@"@Medi", dto_.med, connection)}
AND
    met = {connection.SetAndAdd(@"@Meti", dto_.met, connection)}");
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "MedicationModel-InsertOrUpdate", e.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "MedicationModel-InsertOrUpdate, " + e.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Appends SET-style assignments to sQuery_, splicing in the text SetAndAdd returns for
        /// each value. For example, "Update medication " with fNew false becomes "Update medication
        /// set pmed_name = … ,pmed_class = … ,pmed_all = … ,lastmodified = … Where pmed_idx = …".
        /// </summary>
        private static string SetQuery(MedicationDto dto_, MySqlClientProxy dbSQL, string sQuery_, bool fNew = true)
        {
            // Clears first because the proxy may still hold parameters from an earlier statement.
            dbSQL.ClearParameters();

            const string sSep = " ";
            sQuery_ += " set pmed_name" + " = " + dbSQL.SetAndAdd(@"@Name", dto_.pmed_name, dbSQL);
            sQuery_ += sSep + ",pmed_class" + " = " + dbSQL.SetAndAdd(@"@Class", dto_.pmed_class, dbSQL);
            sQuery_ += sSep + ",pmed_all" + " = " + dbSQL.SetAndAdd(@"@All", dto_.pmed_all, dbSQL);
            sQuery_ += sSep + ",lastmodified" + " = " + dbSQL.SetAndAdd(@"@LastModified", dto_.lastmodified, dbSQL);


            if (!fNew)
                sQuery_ += " Where pmed_idx = " + dbSQL.SetAndAdd(@"@IDX", dto_.pmed_idx, dbSQL);

            return sQuery_;
        }

        /// <summary>
        /// Builds a link statement the same way, setting med and met and adding a WHERE on both
        /// when fNew is false.
        /// </summary>
        private static string SetQueryMedToMet(MedToMetaboliteDto dto_, MySqlClientProxy dbSQL, string sQuery_, bool fNew = true)
        {
            dbSQL.ClearParameters();

            const string sSep = " ";
            sQuery_ += " set med" + " = " + dbSQL.SetAndAdd(@"@Med", dto_.med, dbSQL);
            sQuery_ += sSep + ",met" + " = " + dbSQL.SetAndAdd(@"@Met", dto_.met, dbSQL);

            if (!fNew)
                sQuery_ += $@"
Where 
    med = {dbSQL.SetAndAdd(@"@Medi", dto_.med, dbSQL)}
AND
    met = {dbSQL.SetAndAdd(@"@Meti", dto_.met, dbSQL)}";

            return sQuery_;
        }

        private static void AddPersistent(MedicationDto dto_)
        {
            Persistent.Add(dto_);
            // Re-sorts by name after each add, so the cache stays ordered by name like the load
            // query.
            Persistent.Sort((x, y) => x.pmed_name.CompareTo(y.pmed_name));
        }

        private static void DeletePersistent(MedicationDto dto_)
        {
            // List.Remove uses Equals, which MedicationDto does not override, so only the same
            // instance is removed.
            Persistent.Remove(dto_);
        }

        private static void UpdatePersistent(MedicationDto dto_)
        {
            // Replaces the entry with the same pmed_idx by the given dto, then re-sorts through
            // AddPersistent.
            var index = Persistent.FindIndex(i => i.pmed_idx == dto_.pmed_idx);
            Persistent.RemoveAt(index);
            AddPersistent(dto_);
        }
    }
}
