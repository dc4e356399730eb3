/*
 * Loads and saves the medications recorded for a sample in the sampledrug table. FromSid reads a
 * sample's rows joined to medication and turns each one into a DTO through Create. The
 * InsertOrUpdate overloads walk a list and insert, update or delete each entry according to its
 * eStatus, building the insert and update text with SetQuery. Every public call resets the shared
 * Status and marks it Error if the database work throws, so callers check Status rather than catch
 * exceptions.
 */
using System;
using System.Data;
using System.Collections.Generic;

using xLab.Types;
using prineTia.Framework;

using xLab.Types;
using MySqlClient;
using xLab.Enums;

using xLab.Common;

namespace xLab.Common
{
    public class SampleMedicationsModel
    {
        public static List<SampleMedicationsDto> SampleMeds = new List<SampleMedicationsDto>();
        /// <summary>
        /// Shared by every caller; FromSid and both overloads of InsertOrUpdate replace it on
        /// each call, so read it right after the call it describes.
        /// </summary>
        public static DataBaseStatus Status = new DataBaseStatus();

        public static List<SampleMedicationsDto> FromSample(SampleDto dtoSample_)
        {
            // dtoSample_ must not be null: it is read here, outside FromSid's try block, so a null
            // throws straight to the caller.
            return FromSid(dtoSample_.s_id);
        }

        public static List<SampleMedicationsDto> FromSid(int? sid_)
        {
            try
            {
                Status = new DataBaseStatus();
             
                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {
                    List<SampleMedicationsDto> qDto = new List<SampleMedicationsDto>();
                    // The left join keeps every sampledrug row for the sample even when no
                    // medication row matches sd_mid; the pmed fields are then read from empty
                    // columns.
                    var query = $@"Select *
From sampledrug sd
Left Join medication m on m.pmed_idx = sd.sd_mid
Where sd.sd_sid = {sid_}";

                    DataTable dt = dbSQL.DtQuery(query);
                    foreach (DataRow dr in dt.Rows)
                        qDto.Add(Create(dr));

                    return qDto;
                }
            }
            catch (Exception e_)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "SampleMedicationsModel-FromSid", e_.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "SampleMedicationsModel-FromSId, " + e_.Message;
                // An empty list comes back both when the sample has no medications and on failure;
                // only Status tells the two apart.
                return new List<SampleMedicationsDto>();
            }
        }

        public static void InsertOrUpdate(SampleDto sampledto)
        {
            try
            {
                Status = new DataBaseStatus();
                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {
                    foreach (SampleMedicationsDto Dto in sampledto.SampleMedications)
                    {
                        // Clearing here drops the previous entry's parameters, which the Deleted
                        // branch relies on because it does not go through SetQuery.
                        dbSQL.ClearParameters();
                        switch (Dto.Status)
                        {
                            case xLab.Enums.eStatus.New:
                                // The sample's id is stamped on each new row at save time, so
                                // medications added before the sample had an id still get linked
                                // to it.
                                Dto.sd_sid = sampledto.s_id;
                                Dto.sd_idx = dbSQL.Insert(SetQuery(Dto, dbSQL, "Insert Into sampledrug ", true));
                                // Only a positive id from Insert marks the entry Ok; otherwise it
                                // stays New and a later call would try the insert again.
                                if (Dto.sd_idx > 0) Dto.Status = xLab.Enums.eStatus.Ok;
                                break;

                            case xLab.Enums.eStatus.Modified: dbSQL.Update(SetQuery(Dto, dbSQL, "Update sampledrug ", false)); break;

                            case xLab.Enums.eStatus.Deleted:
                                var deleteQ = "Delete From sampledrug Where sd_idx = " + dbSQL.SetAndAdd("@Idx", Dto.sd_idx, dbSQL);
                                dbSQL.Delete(deleteQ);
                                break;
                        }
                    }
                }
            }
            catch (Exception e_)
            {
                // Like the list overload, a failure here is logged and reported through Status.
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "SampleMedicationsModel-InsertOrUpdate", e_.Message);
                // The loop stops at the first exception, so entries after the failing one are not
                // processed in this call.
                Status.Status = eDbStatus.Error;
                Status.Message = "SampleMedicationsModel-InsertOrUpdate, " + e_.Message;

            }
        }

        public static void InsertOrUpdate(List<SampleMedicationsDto> lDto_)
        {
            try
            {
                Status = new DataBaseStatus();
                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {
                    foreach (SampleMedicationsDto Dto in lDto_)
                    {
                        dbSQL.ClearParameters();
                        switch (Dto.Status)
                        {
                            case xLab.Enums.eStatus.New:
                                // Unlike the SampleDto overload, this one does not set sd_sid, so
                                // each DTO must already carry its sample id.
                                Dto.sd_idx = dbSQL.Insert(SetQuery(Dto, dbSQL, "Insert Into sampledrug ", true));
                                if (Dto.sd_idx > 0) Dto.Status = xLab.Enums.eStatus.Ok;
                                break;

                            case xLab.Enums.eStatus.Modified: dbSQL.Update(SetQuery(Dto, dbSQL, "Update sampledrug ", false)); break;

                            case xLab.Enums.eStatus.Deleted:
                                var deleteQ = "Delete From sampledrug Where sd_idx = " + dbSQL.SetAndAdd("@Idx", Dto.sd_idx, dbSQL);
                                dbSQL.Delete(deleteQ);
                                break;
                        }
                    }
                }
            }
            catch (Exception e_)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "SampleMedicationsModel-InsertOrUpdate", e_.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "SampleMedicationsModel-InsertOrUpdate, " + e_.Message;

            }
        }

        #region Privates
        /// <summary>
        /// Builds a MySQL "Insert ... Set" or "Update ... Set" statement with one parameter per
        /// column, each filled with what SetAndAdd returns. An update reads "Update sampledrug  Set
        /// sd_sid = … ,sd_mid = … ,sd_hrs = … Where sd_idx = …"; an insert has no Where part.
        /// </summary>
        private static string SetQuery(SampleMedicationsDto Dto, MySqlClientProxy dbSQL, string sQuery, bool fNew)
        {
            dbSQL.ClearParameters();
            sQuery += " Set sd_sid = " + dbSQL.SetAndAdd("@Sid", Dto.sd_sid, dbSQL);
            sQuery += " ,sd_mid = " + dbSQL.SetAndAdd("@Med", Dto.sd_mid, dbSQL);
            sQuery += " ,sd_hrs = " + dbSQL.SetAndAdd("@Hrs", Dto.sd_hrs, dbSQL);

            // Only updates need the key; an insert omits sd_idx and takes the value that Insert
            // returns.
            if (!fNew)
                sQuery += " Where sd_idx = " + dbSQL.SetAndAdd("@Idx", Dto.sd_idx, dbSQL);

            return sQuery;
        }

        /// <summary>
        /// Maps one joined row, with the sd columns from sampledrug and the pmed columns from
        /// medication, and marks the DTO Ok because it matches what the database holds.
        /// </summary>
        private static SampleMedicationsDto Create(DataRow dr)
        {
            SampleMedicationsDto Dto = new SampleMedicationsDto
            {
                sd_idx      = dr.ToInt("sd_idx"),
                sd_sid      = dr.ToInt("sd_sid"),
                sd_mid      = dr.ToInt("sd_mid"),
                sd_hrs      = dr.ToInt("sd_hrs"),

                pmed_name   = dr.ToDbString("pmed_name"),
                pmed_class  = dr.ToInt("pmed_class"),
                pmed_all    = dr.ToBool("pmed_all"),
                Status = eStatus.Ok
            };
            return Dto;
        }
        #endregion
    }

}
