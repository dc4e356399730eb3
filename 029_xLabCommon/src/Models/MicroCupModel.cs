/*
 * Saves a microbiology cup and its cresults and ctests child rows to MySQL, with each DTO's
 * eStatus deciding which statement runs. InsertOrUpdate opens one MySqlClientProxy and passes it
 * to the child helpers, so the cup and its children share one connection and one parameter
 * collection. Every query builder clears that collection before it adds its own parameters. A new
 * cup is inserted first so that its generated key can be copied into each child's foreign key
 * before the children are written. Any exception from the cup or a child is caught at the top and
 * reported as false.
 */
using System;

using MySqlClient;

using prineTia.Framework;

using xLab.Enums;

namespace xLab.Common.Models
{
    public class MicroCupModel
    {
        /// <summary>
        /// Returns true when the cup needs no work, or when its write and every child write
        /// succeed. Returns false when an insert returns 0, an update reports failure, or anything
        /// throws; children written before such a failure stay written. The sample is read only for
        /// New cups: it supplies cup_sid and, for Accession cups, the cup_id.
        /// </summary>
        public static bool InsertOrUpdate(MicroCupDto dto_, SampleDto dtoSample)
        {
            try
            {
                using (MySqlClient.MySqlClientProxy dbSQL = new MySqlClient.MySqlClientProxy())
                {
                    switch (dto_.Status)
                    {
                        case eStatus.New:
                            dto_.cup_sid = dtoSample.s_id;
                            // Sequence, TrayCup and unknown reference types keep whatever cup_id
                            // the DTO already holds, while Container draws the next number for the
                            // cup's workstation cup_wid.
                            switch ((WorkstationRefBy)dto_.cup_referenceby)
                            {
                                case WorkstationRefBy.Accession:
                                    dto_.cup_id = dtoSample.s_accno;
                                    break;
                                case WorkstationRefBy.Container:
                                    dto_.cup_id = AutoNumberModel.GetNextCup(dto_.cup_wid);
                                    break;
                                case WorkstationRefBy.Sequence:
                                    break;
                                case WorkstationRefBy.TrayCup:
                                    break;
                                default:
                                    break;
                            }
                            // Insert returns the new cup_idx. A negative value throws and so ends
                            // as false, zero returns false without touching the children, and a
                            // positive value continues. For example, a returned 57 becomes the
                            // cr_cup and ct_cup of every child before that child is inserted.
                            dto_.cup_idx = dbSQL.Insert(SetQuery(dto_, dbSQL, "Insert Into cups ", true));
                            if (dto_.cup_idx < 0) { throw new Exception("Failed to Insert Cup: " + dto_.cup_id); }
                            if (dto_.cup_idx > 0)
                            {
                                dto_.Status = eStatus.Modified;
                                foreach (MicroCresultsDto dtoMCR in dto_.cresults)
                                {
                                    dtoMCR.cr_cup = dto_.cup_idx;
                                    if (!InsertOrUpdateCresults(dtoMCR, dbSQL))
                                    {
                                        throw new Exception("Failed to Insert Cresult");
                                    }
                                }
                                foreach (MicroCtestDto dtoMCT in dto_.ctests)
                                {
                                    dtoMCT.ct_cup = dto_.cup_idx;
                                    if (!InsertOrUpdateCtests(dtoMCT, dbSQL))
                                    {
                                        throw new Exception("Failed to Insert Ctest");
                                    }
                                }
                                // The status is set to InSync only after the children, so a
                                // thrown child failure leaves the cup marked Modified and a retry
                                // updates it and writes the remaining children.
                                dto_.Status = eStatus.InSync;
                            }
                            else { return false; }
                            break;
                        case eStatus.Modified:
                            if (dbSQL.Update(SetQuery(dto_, dbSQL, "Update cups ", false)))
                            {
                                // Stamps the current cup_idx on children added since the cup was
                                // first saved, so their SetCrQuery and SetCtQuery carry the right
                                // foreign key; it has to run before the child loops below.
                                updateCupChildren(dto_);

                                // Each child follows its own Status: InSync children fall through
                                // their switch and count as success, and children marked Deleted
                                // are removed here, unlike the children of a deleted cup.
                                foreach (MicroCresultsDto dtoMCR in dto_.cresults)
                                {
                                    if (!InsertOrUpdateCresults(dtoMCR, dbSQL))
                                    {
                                        throw new Exception("Failed to Update Cresult");
                                    }
                                }
                                foreach (MicroCtestDto dtoMCT in dto_.ctests)
                                {
                                    if (!InsertOrUpdateCtests(dtoMCT, dbSQL))
                                    {
                                        throw new Exception("Failed to Update CTest");
                                    }
                                }
                                dto_.Status = eStatus.InSync;
                            }
                            else { return false; }
                            break;
                        // InSync and Hold cups are left alone, together with their children, and
                        // still return true.
                        case eStatus.InSync:
                            break;
                        case eStatus.Deleted:
                            // Deletes from cups, the table inserts and updates target. Child
                            // rows are not touched here.
                            return dbSQL.Delete(string.Format("Delete From cups Where cup_idx={0}", dto_.cup_idx));

                        case eStatus.Hold:
                            break;
                    }
                    return true;
                }

            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Copies cup_idx into the foreign key of every child in place; no database call is made.
        /// </summary>
        private static void updateCupChildren(MicroCupDto dtoCup)
        {
            foreach (MicroCtestDto dtoMCT in dtoCup.ctests)
                dtoMCT.ct_cup = dtoCup.cup_idx;

            foreach (MicroCresultsDto dtoMCR in dtoCup.cresults)
                dtoMCR.cr_cup = dtoCup.cup_idx;

        }
        /// <summary>
        /// Writes one cresults row according to its Status and throws on failure instead of
        /// returning false, so the caller's catch turns the failure into false. New and Modified
        /// rows end InSync, Deleted and InSync rows keep their status, and any other status does
        /// nothing.
        /// </summary>
        private static bool InsertOrUpdateCresults(MicroCresultsDto dto_, MySqlClient.MySqlClientProxy dbSQL)
        {
            dbSQL.ClearParameters();
            switch (dto_.Status)
            {
                case eStatus.New:
                    dto_.cr_idx = dbSQL.Insert(SetCrQuery(dto_, dbSQL, "Insert Into cresults ", true));

                    if (dto_.cr_idx < 0) { throw new Exception("Failed to Insert Cresults"); }

                    dto_.Status = eStatus.InSync;

                    break;
                case eStatus.Modified:
                    if (!dbSQL.Update(SetCrQuery(dto_, dbSQL, "Update cresults ", false))) { throw new Exception("Failed to Update Cresults"); }

                    dto_.Status = eStatus.InSync;

                    break;
                case eStatus.Deleted:
                    if (!dbSQL.Delete(string.Format("Delete From cresults Where cr_idx = {0}", dto_.cr_idx))) { throw new Exception("Failed to Delete Cresults"); }
                    break;
            }
            return true;
        }
        /// <summary>
        /// Follows the cresults pattern for ctests with two differences: a Modified row keeps its
        /// Modified status after a successful update, and a Deleted row returns the Delete result
        /// instead of throwing.
        /// </summary>
        private static bool InsertOrUpdateCtests(MicroCtestDto dto_, MySqlClient.MySqlClientProxy dbSQL)
        {
            dbSQL.ClearParameters();
            switch (dto_.Status)
            {
                case eStatus.New:
                    dto_.ct_idx = dbSQL.Insert(SetCtQuery(dto_, dbSQL, "Insert Into ctests ", true));

                    if (dto_.ct_idx < 0) { throw new Exception("Failed to Insert Ctest"); }

                    dto_.Status = eStatus.InSync;
                    break;
                case eStatus.Modified:
                    if (!dbSQL.Update(SetCtQuery(dto_, dbSQL, "Update ctests ", false))) { throw new Exception("Failed to Update Ctest"); }
                    break;
                case eStatus.Deleted:
                    string query = $@"
DELETE
FROM
    ctests
WHERE
    ct_idx = @IDX";
                    // The delete binds ct_idx as @IDX, so the collection is cleared first to drop
                    // parameters left by an earlier query on the shared proxy.
                    dbSQL.ClearParameters();
                    dbSQL.SetAndAdd("@IDX", dto_.ct_idx, dbSQL);
                    return dbSQL.Delete(query);
            }
            return true;
        }
        /// <summary>
        /// Builds a MySQL INSERT ... SET or UPDATE ... SET statement over the cup columns. For each
        /// value it registers the value on dbSQL and appends the text that SetAndAdd returns. With
        /// fNew false a Where on cup_idx is added, for example "Update cups  Set cup_sid = ...
        /// Where cup_idx = ...". With fNew true no Where is added and cup_idx is left to the
        /// database.
        /// </summary>
        private static string SetQuery(MicroCupDto Dto, MySqlClient.MySqlClientProxy dbSQL, string sQuery, bool fNew)
        {
            // Clearing first stops parameters from a previous query on the same proxy, such as a
            // child's @Cupid or @IDX, from being carried into this one.
            dbSQL.ClearParameters();
            sQuery = sQuery + " Set cup_sid = " + dbSQL.SetAndAdd("@Sid", Dto.cup_sid, dbSQL);
            sQuery = sQuery + " ,cup_container =  " + dbSQL.SetAndAdd("@Container", Dto.cup_container, dbSQL);
            // The DTO's cup_type is stored in the cup_stype column.
            sQuery = sQuery + " ,cup_stype =  " + dbSQL.SetAndAdd("@Stype", Dto.cup_type, dbSQL);
            sQuery = sQuery + " ,cup_id =  " + dbSQL.SetAndAdd("@Cupid", Dto.cup_id, dbSQL);
            sQuery = sQuery + " ,cup_wid =  " + dbSQL.SetAndAdd("@Wid", Dto.cup_wid, dbSQL);
            sQuery = sQuery + " ,cup_status =  " + dbSQL.SetAndAdd("@Status", Dto.cup_status, dbSQL);
            sQuery = sQuery + " ,cup_referenceby =  " + dbSQL.SetAndAdd("@Referenceby", Dto.cup_referenceby, dbSQL);
            sQuery = sQuery + " ,cup_dtcollected =  " + dbSQL.SetAndAdd("@Dtcollected", Dto.cup_dtcollected, dbSQL);
            sQuery = sQuery + " ,cup_collected =  " + dbSQL.SetAndAdd("@Collected", Dto.cup_collected, dbSQL);
            sQuery = sQuery + " ,cup_instrument =  " + dbSQL.SetAndAdd("@Instrument", Dto.cup_instrument, dbSQL);
            sQuery = sQuery + " ,cup_containerid =  " + dbSQL.SetAndAdd("@ContainerId", Dto.cup_containerid, dbSQL);

            if (!fNew) sQuery = sQuery + " Where cup_idx =  " + dbSQL.SetAndAdd("@IDX", Dto.cup_idx, dbSQL);

            return sQuery;
        }
        /// <summary>
        /// Builds the ctests statement in the same way as SetQuery. ct_cup must already hold the
        /// parent cup_idx, and only these four columns are written.
        /// </summary>
        private static string SetCtQuery(MicroCtestDto Dto, MySqlClient.MySqlClientProxy dbSQL, string sQuery, bool fNew)
        {
            dbSQL.ClearParameters();
            sQuery = sQuery + " Set ct_tsid = " + dbSQL.SetAndAdd("@Testid", Dto.ct_tsid, dbSQL);
            sQuery = sQuery + " ,ct_cup =  " + dbSQL.SetAndAdd("@CupId", Dto.ct_cup, dbSQL);
            sQuery = sQuery + " ,ct_oid =  " + dbSQL.SetAndAdd("@Oid", Dto.ct_oid, dbSQL);
            sQuery = sQuery + " ,ct_dtdwn =  " + dbSQL.SetAndAdd("@DTdwn", Dto.ct_dtdwn, dbSQL);

            if (!fNew) sQuery = sQuery + " Where ct_idx =  " + dbSQL.SetAndAdd("@IDX", Dto.ct_idx, dbSQL);

            return sQuery;
        }
        /// <summary>
        /// Builds the cresults statement in the same way as SetQuery; the Where on cr_idx is added
        /// only for updates.
        /// </summary>
        private static string SetCrQuery(MicroCresultsDto Dto, MySqlClient.MySqlClientProxy dbSQL, string sQuery, bool fNew)
        {
            dbSQL.ClearParameters();
            sQuery = sQuery + " Set cr_cup = " + dbSQL.SetAndAdd("@Cupid", Dto.cr_cup, dbSQL);
            sQuery = sQuery + " ,cr_rid =  " + dbSQL.SetAndAdd("@Rid", Dto.cr_rid, dbSQL);
            sQuery = sQuery + " ,cr_status =  " + dbSQL.SetAndAdd("@Status", Dto.cr_status, dbSQL);
            sQuery = sQuery + " ,cr_rsid =  " + dbSQL.SetAndAdd("@Rsid", Dto.cr_rsid, dbSQL);
            sQuery = sQuery + " ,cr_wid =  " + dbSQL.SetAndAdd("@Wid", Dto.cr_wid, dbSQL);
            sQuery = sQuery + " ,cr_dtdwn =  " + dbSQL.SetAndAdd("@DTdwn", Dto.cr_dtdwn, dbSQL);
            sQuery = sQuery + " ,cr_resultrequired =  " + dbSQL.SetAndAdd("@Required", Dto.cr_resultrequired, dbSQL);

            if (!fNew) sQuery = sQuery + " Where cr_idx =  " + dbSQL.SetAndAdd("@IDX", Dto.cr_idx, dbSQL);

            return sQuery;
        }
    }
}
