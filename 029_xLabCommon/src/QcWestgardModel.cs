/*
 * Caches the assignments of Westgard rules to an instrument and QC material, and checks those
 * rules against a new QC data point. ReadPersistent loads the whole qcwestgard table into the
 * static Persistent list. InsertOrUpdate writes one row, updates the cache only after the database
 * call succeeds, and broadcasts kvPersistent.QcWestgard. getViolationWG first finds the QC
 * definition in effect and the rule codes assigned. It then fetches results within 12 days either
 * side of the point through getQCResults. Each rule is checked against the runs just before the
 * point, which PreviousNResults and HasXXViolation select.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using MySqlClient;
using prineTia.Framework;
using xLab.Enums;


namespace xLab.Common
{
    public class QcWestgardModel
    {
        /// <summary>
        /// Filled by Init inside ReadPersistent, which then copies it into Persistent.
        /// </summary>
        public List<QcWestgardDto> lDto = new List<QcWestgardDto>();
        private static DateTime DbLastModified = DateTime.MinValue;
        /// <summary>
        /// A static cache shared by all callers. ReadPersistent swaps in a new list object, while
        /// the insert, update and delete helpers change the current list in place.
        /// </summary>
        public static List<QcWestgardDto> Persistent = new List<QcWestgardDto>();

        /// <summary>
        /// Clears the list in place, so existing references to Persistent stay valid but see it
        /// empty.
        /// </summary>
        public static void Reset()
        {
            DbLastModified = DateTime.MinValue;
            Persistent.Clear();
        }
        /// <summary>
        /// Loads every qcwestgard row and records the newest lastmodified in DbLastModified, which
        /// stays MinValue when there are no rows. Persistent is then replaced with a new list. On a
        /// database error the failure is logged, an empty list is returned and Persistent keeps its
        /// old contents.
        /// </summary>
        public static List<QcWestgardDto> ReadPersistent()
        {
            try
            {
                using (var dbSQL = new MySqlClient.MySqlClientProxy())
                {
                    var oModel = new QcWestgardModel();
                    DbLastModified = DateTime.MinValue;
                    var dt = dbSQL.DtQuery("Select * from qcwestgard ");
                    if (dt.Rows.Count > 0)
                    {
                        // Compute over a column whose values are all null returns DBNull, hence
                        // the fallback to DateTime.Now.
                        var result = dt.Compute("MAX(lastmodified)", null); 
                        DbLastModified = (result == DBNull.Value) ? DateTime.Now : (DateTime)result;
                        oModel.Init(dt);
                    }
                    Persistent = oModel.lDto.ToList<QcWestgardDto>();
                    return Persistent;
                }
            }
            catch (Exception ex)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "QcDef-Persistent", ex.Message);
                return new List<QcWestgardDto>();
            }
        }

        public static List<QcWestgardDto> FromInstMaterial(int? instId_, int? materialId_) 
        {
            // Both ids must match; a null argument matches only entries whose id is also null.
            return Persistent.FindAll(w => w.qcw_instid == instId_ && w.qcw_qcmid == materialId_);
        }

        /// <summary>
        /// Returns the codes of the assigned rules that the value oSD breaks. Limits come from the
        /// QC definition in effect at datapointdt_, and with no such definition the list is empty.
        /// For example, a qcd_2sd of "4" gives 1 SD = 2, so 12S fires at |oSD| &gt;= 4 and 13S at
        /// |oSD| &gt;= 6.
        /// </summary>
        public static List<string> getViolationWG(DateTime datapointdt_, int? qcm, int? qcinst, int? qcrsid,  double oSD)
        {
            using (var dbSQL = new MySqlClient.MySqlClientProxy())
            {
                var violations = new List<string>();
                List<QcDefDto> lDefDto = QcDefModel.FromControlResultInstrument(qcm, qcrsid, qcinst);
                QcDefDto oDefDto = QcDefModel.Effective(datapointdt_, lDefDto);
                if (oDefDto == null) return violations;

                double ddSD_ = 0;
                // If qcd_2sd does not parse, ddSD_ stays 0 and every threshold below becomes 0.
                double.TryParse(oDefDto.qcd_2sd, out ddSD_);
                // qcd_2sd holds the 2 SD limit; halving it gives the 1 SD that each rule below
                // scales again.
                ddSD_ /= 2;

                // Rules are checked in the order the rows arrive. The suppressions below (13S
                // dropping 12S, larger X rules skipping smaller ones, 41S skipping 31S) take
                // effect only when the larger rule's row came first.
                string sQuery_ = string.Format("SELECT DISTINCT wg_id, wg_code FROM qcwestgard INNER JOIN wgrules ON wg_id = qcw_wgid WHERE qcw_instid = {0} AND qcw_qcmid = {1}", qcinst, qcm);
                var dt1 = dbSQL.DtQuery(sQuery_);

                double ddResult_ = oSD;
               
                List<WgResultsdto> lResults_ = new List<WgResultsdto>();
                // History is fetched from 12 days before to 12 days after the data point;
                // PreviousNResults later trims it to runs before the point itself.
                DateTime dtStart_ = datapointdt_.AddDays(-12);
                DateTime dtEnd_ = datapointdt_.AddDays(12);
                // Omitted runs are left out. The list is sorted by run time ascending, which
                // PreviousNResults and the lPrior_ lookups rely on to find the newest runs.
                lResults_ = getQCResults(qcm, qcinst, qcrsid, dtStart_, dtEnd_, false);
                // lPrior_ keeps only runs strictly before the point, still oldest first.
                List<WgResultsdto> lPrior_ = lResults_.FindAll(r => r.qcr_dtrun < datapointdt_);

                foreach (DataRow dr in dt1.Rows)
                {
                    switch (dr["wg_code"].ToString())
                    {
                        case "12S":
                            // The 12S and 13S checks compare magnitudes, so a value far below the
                            // mean counts the same as one far above it.
                            if (Math.Abs(ddResult_) >= Math.Abs(ddSD_ * 2 ))
                            {
                                if (!violations.Contains("12S"))
                                    violations.Add("12S");
                            }
                            break;
                        case "13S":
                            if (Math.Abs(ddResult_) >= Math.Abs(ddSD_ * 3))
                            {
                                if (violations.Contains("12S"))
                                    violations.Remove("12S");
                                violations.Add("13S");
                            }
                            break;
                        case "R4S": //Range
                            if (lPrior_.Count == 0) { break; } //no previous qc
                            // The last entry is the newest run before the data point.
                            var ddPreviousQCResult = lPrior_[lPrior_.Count - 1].qcr_sd;
                            // Equal signs, including two zeros, mean no R4S. The rule needs one
                            // run on each side of the mean, each at least 2 SD out. With 1 SD = 2,
                            // a previous run of +4.5 and a current value of -4.2 fire R4S.
                            if (Math.Sign(ddResult_) == Math.Sign(ddPreviousQCResult)) { break; }
                            if (Math.Abs(ddResult_) >= Math.Abs(ddSD_ * 2) && Math.Abs(ddPreviousQCResult) >= Math.Abs(ddSD_ * 2))
                                violations.Add("R4S");
                            break;
                        case "12X":
                            //12 consecutive results in a WS suggests bias, whether it is high or low end of the WS
                            if (lResults_.Count < 11) { break; }
                            // The count guard above covers the whole 24 day window, runs after the
                            // point included. HasXXViolation then needs 11 runs in the 11 days
                            // before the point, all on the same side as this value. 12X therefore
                            // means this run plus 11 before it.
                            if (HasXXViolation(ddResult_, datapointdt_, lResults_, 11))
                                violations.Add("12X");
                            break;
                        case "10X":
                            //10 consecutive results on one side of mean suggests bias
                            if (violations.Contains("12X")) { break; }
                            if (lResults_.Count < 9) { break; }
                            // Requires 9 earlier runs within 9 days on this side of the mean,
                            // which with this run makes 10 in a row.
                            if (HasXXViolation(ddResult_, datapointdt_, lResults_, 9))
                                violations.Add("10X");
                            break;
                        case "9X":
                            if (violations.Contains("12X") || violations.Contains("10X")) { break; }
                            if (lResults_.Count < 8) { break; }
                            // Requires 8 earlier runs within 8 days, which with this run makes 9X.
                            if (HasXXViolation(ddResult_, datapointdt_, lResults_, 8))
                                violations.Add("9X");
                            break;
                        case "8X":
                            if (violations.Contains("12X") || violations.Contains("10X") || violations.Contains("9X")) { break; }
                            if (lResults_.Count < 7) { break; }
                            // Requires 7 earlier runs within 7 days, which with this run makes 8X.
                            if (HasXXViolation(ddResult_, datapointdt_, lResults_, 7))
                                violations.Add("8X");
                            break;
                        case "6X":
                            if (violations.Contains("12X") || violations.Contains("10X") || violations.Contains("9X") || violations.Contains("8X")) { break; }
                            // The guard asks for only 4 results, but HasXXViolation needs 5
                            // earlier runs within 5 days and returns false when there are fewer.
                            if (lResults_.Count < 4) { break; }
                            if (HasXXViolation(ddResult_, datapointdt_, lResults_, 5))
                                violations.Add("6X");
                            break;
                        case "22S":
                            if (lPrior_.Count == 0) { break; } //no previous qc
                            // Only the sign of the newest earlier run is compared with this value,
                            // and this value itself must reach 2 SD.
                            if (Math.Sign(lPrior_[lPrior_.Count - 1].qcr_sd) == Math.Sign(ddResult_) 
                                && Math.Abs(ddResult_) >= Math.Abs(ddSD_ * 2))
                                violations.Add("22S");
                            break;
                        case "41S":
                            // 41S first requires this value to be at least 1 SD from the mean.
                            if (Math.Abs(ddResult_) < Math.Abs(ddSD_ )) { break; }
                            //assume previous 3 qcs within  1 SD have not occurred
                            if (lResults_.Count < 3) { break; } //no previous qc
                            // PreviousNResults returns an empty list when fewer than 3 results
                            // fall in the 3 days before the point, and then no violation is
                            // reported.
                            var doublesP41S = PreviousNResults(lResults_, datapointdt_, 3);
                            if (doublesP41S.Count == 0) { break; }
                            var  has41S = true;
                            foreach (WgResultsdto dp in doublesP41S)
                            {
                                // Each of the 3 earlier runs must lie on the same side as this
                                // value and at least 1 SD out. With 1 SD = 2, earlier runs of
                                // +2.1, +2.5 and +3.0 with a current +2.2 fire 41S, while an
                                // earlier +1.9 stops it.
                                if (Math.Sign(dp.qcr_sd) != Math.Sign(ddResult_) || Math.Abs(dp.qcr_sd) < Math.Abs(ddSD_))
                                {
                                    has41S = false;
                                    break;
                                }
                            }
                            if (has41S)
                                violations.Add("41S");
                            break;
                        case "31S":
                            if (violations.Contains("41S")) { break; }
                            // 31S requires this value to be at least 1 SD out.
                            if (Math.Abs(ddResult_) < Math.Abs(ddSD_)) { break; }
                            //assume previous 2 qcs within  1 SD have not occurred
                             if (lResults_.Count < 2) { break; } //no previous qc
                            // As with 41S, an empty list from PreviousNResults reports no violation.
                            var doublesP31S = PreviousNResults(lResults_, datapointdt_, 2);
                            if (doublesP31S.Count == 0) { break; }
                            var has31S = true;
                            foreach (WgResultsdto dp in doublesP31S)
                            {
                                // Applies the same test as 41S to the 2 runs taken from the 2 days
                                // before the point.
                                if (Math.Sign(dp.qcr_sd) != Math.Sign(ddResult_) || Math.Abs(dp.qcr_sd) < Math.Abs(ddSD_))
                                {
                                    has31S = false;
                                    break;
                                }
                            }
                            if (has31S)
                                violations.Add("31S");
                            break;

                        case "7T":
                            
                            //Trend seven successive qc are increasing or decreasing
                            if (lResults_.Count < 6) { break; }
                            // Takes the 6 newest runs from the 6 days before the point, oldest
                            // first, or none when fewer than 6 are there.
                            var doublesp7T = PreviousNResults(lResults_, datapointdt_, 6);
                            var hasSevenIncreasing = true;
                            var hasSevenDecreasing = true;
                            double? dbMax7T_ = null;
                            double? dbMin7T_ = null;
                            // Keeps a running maximum; any value not strictly above the one before
                            // clears hasSevenIncreasing.
                            foreach (WgResultsdto dp in doublesp7T)
                            {
                                if (dbMax7T_ == null)
                                {
                                    dbMax7T_ = dp.qcr_sd;
                                    continue;
                                }
                                
                                if (dp.qcr_sd > dbMax7T_)
                                    dbMax7T_ = dp.qcr_sd;
                                else
                                {
                                    hasSevenIncreasing = false;
                                    break;
                                }
                            }
                            // Does the same walk with a running minimum to detect a strictly
                            // falling sequence.
                            foreach (WgResultsdto dp in doublesp7T)
                            {
                                if (dbMin7T_ == null)
                                {
                                    dbMin7T_ = dp.qcr_sd;
                                    continue;
                                }

                                if (dp.qcr_sd < dbMin7T_)
                                    dbMin7T_ = dp.qcr_sd;
                                else
                                {
                                    hasSevenDecreasing = false;
                                    break;
                                }
                            }
                            // With an empty list both flags stay true and dbMax7T_ stays null;
                            // ddResult_ > null is false, so no 7T is added. Earlier runs of 0.5,
                            // 0.8, 1.1, 1.3, 1.6 and 1.9 with a current 2.2 make seven rising
                            // values and fire 7T.
                            if (hasSevenIncreasing)
                            {
                                if (ddResult_ > dbMax7T_)
                                {
                                    violations.Add("7T");
                                    break;
                                }
                            }
                            else if (hasSevenDecreasing)
                            {
                                // Reached only when the earlier runs were not rising; this value
                                // must fall below the lowest of the falling runs.
                                if (ddResult_ < dbMin7T_)
                                {
                                    violations.Add("7T");
                                    break;
                                }
                            }
                            break;
                        case "2Of32S":
                            // This value must itself reach 2 SD.
                            if (Math.Abs(ddResult_) < Math.Abs(ddSD_ * 2)) { break; }
                            if (lResults_.Count < 2) { break; } //no previous qc
                            bool has2Of32 = false;
                            // If fewer than 2 runs fall in the 2 days before the point, the list
                            // is empty and no violation is reported; the guard above counts the
                            // whole 24 day window, not this list.
                            List<WgResultsdto> doublesP2Of32 = PreviousNResults(lResults_, datapointdt_, 2);
                            if (doublesP2Of32.Count < 2) { break; }
                            // It is enough for either of the 2 earlier runs to be 2 SD or more out
                            // on the same side as this value.
                            for (int i = 0; i < 2;i++)
                            {
                                if (Math.Sign(doublesP2Of32[i].qcr_sd) == 1 && Math.Abs(doublesP2Of32[i].qcr_sd) >= Math.Abs(ddSD_ * 2) && Math.Sign(ddResult_) == 1)
                                {
                                    has2Of32 = true;
                                    break;
                                }
                                else if (Math.Sign(doublesP2Of32[i].qcr_sd) == -1 && Math.Abs(doublesP2Of32[i].qcr_sd) >= Math.Abs(ddSD_ * 2) && Math.Sign(ddResult_) == -1)
                                {
                                    has2Of32 = true;
                                    break;
                                }
                            }
                            if (has2Of32)
                                violations.Add("2Of32S");
                            break;
                    }
                }
                return violations;
            }
        }

        /// <summary>
        /// Reads the parsable results for one material, instrument and result id between the two
        /// dates, oldest first. Both bounds are cut to midnight, so the window opens at the start
        /// of start's day. Because the test is qcr_dtrun &lt;= End, runs after midnight on the end
        /// day fall outside it.
        /// </summary>
        private static List<WgResultsdto> getQCResults(int? qcm, int? qcinst, int? qcrsid, DateTime start, DateTime end, bool inclOmitted = false)
        {
            using (var dbSQL = new MySqlClient.MySqlClientProxy())
            {
                List<WgResultsdto> lResults_ = new List<WgResultsdto>();
                double dbQCResult_, dbSD_;
                DateTime start_ = start.Date;
                DateTime end_ = end.Date;
                var sQuery_ = @"
SELECT qcr_result, qcr_sd, qcr_dtrun 
FROM qcresults 
WHERE qcr_qcmid= @QCM
AND qcr_instid = @QCINST 
AND qcr_rsid= @QCRSID 
AND qcr_dtrun >= @Start
AND qcr_dtrun <= @End";
            // By default, rows with status 'O' are excluded.
            if (!inclOmitted)  sQuery_ += @"
AND qcr_status != 'O'";

            sQuery_ += @"
Order By qcr_dtrun ASC";
                // The five values are bound as query parameters rather than written into the SQL
                // text.
                dbSQL.ClearParameters();
                dbSQL.SetAndAdd("@QCM", qcm, dbSQL);
                dbSQL.SetAndAdd("@QCINST", qcinst, dbSQL);
                dbSQL.SetAndAdd("@QCRSID", qcrsid, dbSQL);
                dbSQL.SetAndAdd("@Start", start_, dbSQL);
                dbSQL.SetAndAdd("@End", end_, dbSQL);
              
                var dt1 = dbSQL.DtQuery(sQuery_);
                if (dt1.Rows.Count == 0)
                {
                    return lResults_;
                }
                foreach (DataRow dr1 in dt1.Rows)
                {
                    // A row whose result or SD does not parse as a double is skipped instead of
                    // failing the whole read.
                    if (!double.TryParse(dr1["qcr_result"].ToString(), out dbQCResult_)) { continue; }
                    if (!double.TryParse(dr1["qcr_sd"].ToString(), out dbSD_)) { continue; }
                    {
                        WgResultsdto oresult_ = new WgResultsdto();
                        oresult_.qcr_result = dbQCResult_;
                        oresult_.qcr_sd = dbSD_;
                        oresult_.qcr_dtrun = dr1.DbToDateTime("qcr_dtrun");
                        lResults_.Add(oresult_);
                    }
                }
                return lResults_;
            }
        }
        #region  Insert/Update/Delete
        /// <summary>
        /// Acts on dto_.Status. Insert and Update stamp lastmodified with the current time and, on
        /// success, set Status to Select and refresh the cache. Delete removes both the row and the
        /// cache entry. Any other status does nothing and returns true. Exceptions are logged and
        /// return false.
        /// </summary>
        public static bool InsertOrUpdate(QcWestgardDto dto_)
        {
            try
            {
                using (var dbSQL = new MySqlClient.MySqlClientProxy())
                {
                    switch (dto_.Status)
                    {
                        case eStatus.Insert:
                            dto_.lastmodified = DateTime.Now;
                            dto_.qcw_id = dbSQL.Insert(setQuery(dto_, dbSQL, @"Insert Into qcwestgard ", true));
                            // A negative id from Insert counts as failure; the dto keeps status
                            // Insert and is not added to the cache.
                            if (dto_.qcw_id < 0) { return false; }
                            dto_.Status = eStatus.Select;
                            AddPersistent(dto_);
                            break;
                        case eStatus.Update:
                            dto_.lastmodified = DateTime.Now;
                            if (!dbSQL.Update(setQuery(dto_, dbSQL, @"Update qcwestgard ", false))) { return false; }
                            dto_.Status = eStatus.Select;
                            UpdatePersistent(dto_);
                            break;
                        case eStatus.Delete:
                            if (!dbSQL.Delete(string.Format("Delete From qcwestgard Where qcw_id={0}", dto_.qcw_id))) { return false; }
                            DeletePersistent(dto_);
                            break;
                    }
                    return true;
                }
            }
            catch (Exception ex)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "qcmaterialModel-InsertOrUpdate", ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Builds an INSERT ... SET or UPDATE ... SET statement; each SetAndAdd call registers a
        /// parameter and its returned text is appended to the SQL. qcw_id appears only in the WHERE
        /// clause of an update, so an insert leaves it to the database.
        /// </summary>
        private static string setQuery(QcWestgardDto Dto_, MySqlClientProxy dbSQL, string sQuery, bool fNew)
        {
            dbSQL.ClearParameters();
            sQuery += " Set qcw_wgid = " + dbSQL.SetAndAdd("@qcw_wgid", Dto_.qcw_wgid, dbSQL);
            sQuery += " ,qcw_instid = " + dbSQL.SetAndAdd("@qcw_instid", Dto_.qcw_instid, dbSQL);
            sQuery += " ,qcw_qcmid = " + dbSQL.SetAndAdd("@qcw_qcmid", Dto_.qcw_qcmid, dbSQL);
            sQuery += " ,lastmodified = " + dbSQL.SetAndAdd("@DTlastModified", Dto_.lastmodified, dbSQL);
            if (!fNew) sQuery += " Where qcw_id = " + dbSQL.SetAndAdd("@ID", Dto_.qcw_id, dbSQL);
            return sQuery;
        }


        /// <summary>
        /// Every cache change is followed by a broadcast of kvPersistent.QcWestgard.
        /// </summary>
        private static void AddPersistent(QcWestgardDto dto_)
        {
            Persistent.Add(dto_);
            PersistentBroadcast.Broadcast(kvPersistent.QcWestgard);
        }
        private static void DeletePersistent(QcWestgardDto dto_)
        {
            // Remove matches by Equals, whereas UpdatePersistent matches by qcw_id.
            Persistent.Remove(dto_);
            PersistentBroadcast.Broadcast(kvPersistent.QcWestgard);
        }
        private static void UpdatePersistent(QcWestgardDto dto_)
        {
            // If no cached entry has this qcw_id, FindIndex returns -1 and RemoveAt throws.
            // InsertOrUpdate then logs the error and returns false, even though the database row
            // was already updated.
            int index = Persistent.FindIndex(i => i.qcw_id == dto_.qcw_id);
            Persistent.RemoveAt(index);
            // The updated dto is appended at the end, so its position in the cache changes;
            // AddPersistent sends the broadcast.
            AddPersistent(dto_);
        }
        #endregion


        #region Utility methods


        /// <summary>
        /// True only when n_ earlier runs exist within n_ days and each has the same nonzero sign
        /// as thissd. A zero thissd or too few runs gives false.
        /// </summary>
        private static bool HasXXViolation(double thissd, DateTime dtPoint, List<WgResultsdto> doubleList, int n_)
        {
            var doubles = PreviousNResults(doubleList, dtPoint, n_);
            if (doubles.Count == 0) return false;
            var hasViolation = true;
            foreach (WgResultsdto dp in doubles)
            {
                if (Math.Sign(dp.qcr_sd) != Math.Sign(thissd) || Math.Sign(thissd) == 0)
                {
                    hasViolation = false;
                    break;
                }
            }
            return hasViolation;
        }
        /// <summary>
        /// Returns the newest n_ runs from the n_ days before dtDataPoint, oldest first, or an
        /// empty list when fewer than n_ fall in that window. With n_ = 3, five runs in the window
        /// return the last 3, and two runs return none.
        /// </summary>
        private static List<WgResultsdto> PreviousNResults(List<WgResultsdto> doubleList, DateTime dtDataPoint, int n_)
        {
            var previous1 = new List<WgResultsdto>();
            var dtPrevious = dtDataPoint.AddDays(-n_);

            // The lower bound is inclusive and the point itself is excluded, so a run at exactly
            // dtDataPoint never counts.
            var toCheck = doubleList.FindAll(l => l.qcr_dtrun >= dtPrevious && l.qcr_dtrun < dtDataPoint);
            if (toCheck.Count < n_) return previous1;
            // Relies on doubleList being sorted by run time, so the last n_ entries are the
            // newest.
            return toCheck.Skip(Math.Max(0, toCheck.Count() - n_)).ToList();
        }
    
        #endregion
    }
}
