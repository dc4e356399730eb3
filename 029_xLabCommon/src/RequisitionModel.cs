/*
 * Reads, inserts, updates and deletes single rows of the requisition table by their idx; each row
 * holds an accession number and a binary requisition. Each call opens its own connection and
 * resets Status. On an exception it logs, marks Status as Error and returns an empty DTO or -1
 * instead of throwing.
 */
using MySqlClient;
using System;
using System.Data;
using prineTia.Framework;
using xLab.Enums;

namespace xLab.Common
{
    public class RequisitionDto
    {
        public int idx { get; set; }
        public string accno { get; set; }
        /// <summary>
        /// Raw bytes of the stored requisition; ReadFromIdx fills it with its own copy.
        /// </summary>
        public byte[] requisition { get; set; }
        public DateTime lastmodified { get; set; }
        public eStatus Status { get; set; } = eStatus.New;
    }

    public class RequisitionModel
    {
        public static DataBaseStatus Status = new DataBaseStatus();
        private static DateTime DbLastModified = DateTime.MinValue;

        /// <summary>
        /// Returns a DTO with Status Clean when the row exists. When there is no row, or after an
        /// error, the DTO is empty with Status New. The two cases can be told apart only through
        /// the static Status.
        /// </summary>
        public static RequisitionDto ReadFromIdx(int idx_)
        {
            RequisitionDto tdto = new RequisitionDto();
            try
            {
                Status = new DataBaseStatus();
                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {
                    string query_ = @"
SELECT 
    *
FROM
    requisition
WHERE
    idx = @IDX";
                    dbSQL.ClearParameters();
                    dbSQL.SetAndAdd("@IDX", idx_, dbSQL);

                    DataTable dt = dbSQL.DtQuery(query_);

                    if (dt.Rows.Count > 0)
                    {
                        DataRow dr = dt.Rows[0];
                        tdto = new RequisitionDto()
                        {
                            idx = dr.ToInt("idx").Value,
                            accno = dr.ToDbString("accno"),
                            lastmodified = dr.DbToDateTime("lastmodified"),
                        };
                        // Copies the blob into a fresh array so the DTO owns its bytes; a null
                        // blob fails the cast and also leads to the empty DTO.
                        int len = ((byte[])dr["requisition"]).Length;
                        tdto.requisition = new byte[len];
                        Buffer.BlockCopy((byte[])dr["requisition"], 0, tdto.requisition, 0, len);
                        tdto.Status = eStatus.Clean;
                    }
                }
            }
            catch (Exception ex)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "MedicationModel-Persistent", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "MedicationModel-Persistent, " + ex.Message;
                return new RequisitionDto();
            }
            return tdto;
        }

        /// <summary>
        /// Returns idx on success and -1 on failure. A DTO with another Status, such as Clean,
        /// matches no case and returns -1 with nothing written.
        /// </summary>
        public static int InsertOrUpdate(RequisitionDto dto_)
        {
            try
            {
                Status = new DataBaseStatus();
                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {
                    switch (dto_.Status)
                    {
                        case eStatus.New:
                            string iq = @"
INSERT INTO
    requisition
SET
    accno = @Accno,
    requisition = @Req,
    lastmodified = @LastModified";
                            dbSQL.ClearParameters();
                            dbSQL.SetAndAdd("@Accno", dto_.accno, dbSQL);
                            dbSQL.SetAndAdd("@Req", dto_.requisition, dbSQL);
                            // lastmodified comes from the clock, not from the DTO.
                            dbSQL.SetAndAdd("@LastModified", DateTime.Now, dbSQL);

                            // idx takes whatever Insert returns, and that value is returned as is,
                            // even if negative.
                            dto_.idx = dbSQL.Insert(iq);
                            return dto_.idx;

                        case eStatus.Update:
                            // Only the blob and lastmodified change; accno is kept.
                            string uq = @"
UPDATE
    requisition
SET
    requisition = @Req,
    lastmodified = @LastModified
WHERE
    idx = @IDX";
                            dbSQL.ClearParameters();
                            dbSQL.SetAndAdd("@IDX", dto_.idx, dbSQL);
                            dbSQL.SetAndAdd("@Req", dto_.requisition, dbSQL);
                            dbSQL.SetAndAdd("@LastModified", DateTime.Now, dbSQL);

                            if (dbSQL.Update(uq))
                                return dto_.idx;
                            return -1;



                        case eStatus.Deleted:
                            string dq = @"
DELETE FROM
    requisition
WHERE
    idx = @IDX";
                            dbSQL.ClearParameters();
                            dbSQL.SetAndAdd("@IDX", dto_.idx, dbSQL);

                            // Returns idx when Delete reports success, otherwise -1.
                            if (dbSQL.Delete(dq))
                                return dto_.idx;
                            return -1;

                    }
                }
            }
            catch (Exception ex)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "MedicationModel-Persistent", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "MedicationModel-Persistent, " + ex.Message;
                return -1;
            }
            return -1;
        }
    }
}
