/*
 * Reads and writes physicians, reference lists, sample medications and samples in a per-client
 * MySQL database through Dapper and Dapper.Contrib, and converts ages stored as hour counts to and
 * from short text. Most methods open their own connection with apidb.Client(clientId_) and dispose
 * it when done. Writes that go through apidb.ClientTransaction get any failure back as a returned
 * exception rather than a thrown one. The save methods branch on a recordstatus of "New", "Dirty"
 * or "Delete" and set "Existing" after a successful insert or update. InsertOrUpdateSample writes
 * the sample first so its generated Sid can be copied onto each order and medication before those
 * are saved.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Dapper;
using Dapper.Contrib.Extensions;
using Microsoft.Extensions.Logging;
using WebPortal.Types;

namespace WebPortal.Services
{
    public partial class ApiService
    {
        #region Physician

        /// <summary>
        /// Returns the result of ToViewModel on the first physicians row whose physician_code
        /// equals model_. The code is sent as a query parameter, not spliced into the SQL.
        /// </summary>
        public async Task<PhysicianViewModel> GetPhysicianByCode(string clientId_, string model_)
        {
            MySqlConnector.MySqlConnection? clientDb = apidb.Client(clientId_);
            try
            {
                string sql = "SELECT * FROM `physicians` WHERE `physician_code` = @code";
                PhysicianEntity? row = await clientDb.QueryFirstOrDefaultAsync<PhysicianEntity>(sql, new { code = model_ });
                PhysicianViewModel? vm = row.ToViewModel(); return vm;
            }
            finally { if (clientDb != null) { clientDb.Dispose(); } }
        }

        public async Task<PhysicianViewModel> GetPhysicianByUpin(string clientId_, string model_)
        {
            var clientDb = apidb.Client(clientId_);
            try
            {
                string sql = "SELECT * FROM `physicians` WHERE `physician_upin` = @code";
                PhysicianEntity? row = await clientDb.QueryFirstOrDefaultAsync<PhysicianEntity>(sql, new { code = model_ });
                PhysicianViewModel? vm = row.ToViewModel(); return vm;
            }
            finally { if (clientDb != null) { clientDb.Dispose(); } }
        }

        /// <summary>
        /// Inserts a new physician and returns it with the generated key filled in. A duplicate-key
        /// error from MySQL becomes WP2ObjectExistsException, so callers can tell an existing
        /// physician apart from other database failures. Any other exception passes through
        /// unchanged.
        /// </summary>
        public async Task<PhysicianViewModel> AddPhysician(string clientId_, PhysicianAddModel model_)
        {
            try
            {
                using var clientDb = apidb.Client(clientId_);
                var entity = model_.ToEntity();
                // Dapper.Contrib's InsertAsync returns the id the database generated. Copying it
                // into Physician_id lets the returned view model carry the real key.
                var newId = await clientDb.InsertAsync(entity);
                entity.Physician_id = newId; PhysicianViewModel? vm = entity.ToViewModel(); return vm;
            }
            catch (MySqlConnector.MySqlException e) when (e.ErrorCode == MySqlConnector.MySqlErrorCode.DuplicateKeyEntry)
            {
                throw new WP2ObjectExistsException($"Phycisian with code '{model_.code}' and/or UPIN '{model_.upin}' already exists.");
            }
        }

        /// <summary>
        /// Updates the physician row matched by the entity's key. If UpdateAsync reports that
        /// nothing was updated, the method returns null instead of a view model, so callers must
        /// check for null.
        /// </summary>
        public async Task<PhysicianViewModel> EditPhysician(string clientId_, PhysicianEditModel model_)
        {
            var clientDb = apidb.Client(clientId_);
            try
            {
                var entity = model_.ToEntity();
                bool updated = await clientDb.UpdateAsync(entity);
                PhysicianViewModel? vm = updated ? entity.ToViewModel() : null; return vm;
            }
            finally { if (clientDb != null) { clientDb.Dispose(); } }
        }

        #endregion

        #region Race, Ethnic Group, Relationship
        /// <summary>
        /// Loads every row of the Race table for the client. The list comes back in whatever order
        /// the database returns it.
        /// </summary>
        public async Task<List<Race>?> GetRaces(string clientId_)
        {
            var clientDb = apidb.Client(clientId_);
            try { var rows = await clientDb.GetAllAsync<Race>(); return rows.ToList(); }
            finally { if (clientDb != null) { clientDb.Dispose(); } }
        }

        public async Task<List<EthnicGroup>?> GetEthnicGroups(string clientId_)
        {
            var clientDb = apidb.Client(clientId_);
            try { var rows = await clientDb.GetAllAsync<EthnicGroup>(); return rows.ToList(); }
            finally { if (clientDb != null) { clientDb.Dispose(); } }
        }

        /// <summary>
        /// Unlike the per-client lists, this reads from the shared xLab connection and takes no
        /// client id. That connection is disposed once the rows are loaded.
        /// </summary>
        public async Task<List<XLabEthnicGroup>?> GetXLabEthnicGroups()
        {
            var xlabDb = apidb.xLab;
            try { var rows = await xlabDb.GetAllAsync<XLabEthnicGroup>(); return rows.ToList(); }
            finally { if (xlabDb != null) { xlabDb.Dispose(); } }
        }

        public async Task<List<Relationship>?> GetRelationships(string clientId_)
        {
            var clientDb = apidb.Client(clientId_);
            try { var rows = await clientDb.GetAllAsync<Relationship>(); return rows.ToList(); }
            finally { if (clientDb != null) { clientDb.Dispose(); } }
        }

        #endregion

        #region Medications
        /// <summary>
        /// Saves one medication according to its recordstatus. Errors come back as SaveUpdateError
        /// entries with ErrorCode 3 inside a normal ApiResponse. Any exception outside the
        /// transactions is turned into Api.UnableToFetchData. A recordstatus other than the three
        /// handled values returns an empty response and changes nothing.
        /// </summary>
        private async Task<ApiResponse<InsertOrUpdateResp>> InsertOrUpdateMedication(string clientId_, SampleMedication sm_)
        {
            InsertOrUpdateResp resp = new InsertOrUpdateResp(); resp.Values = new List<SaveUpdateError>();

            var clientDb = apidb.Client(clientId_);
            try
            {
                switch (sm_.recordstatus)
                {
                    case "New":
                        // Sets hrs from the text age in sHrs before the insert, so the stored hour
                        // count comes from that text.
                        sm_.hrs = SampleMedication.ConvertAge(sm_.sHrs);
                        //Try to Insert New and Get ID
                        var exNew = await apidb.ClientTransaction(clientId_, async (db, txn, ct) =>
                        {
                            var newId = await db.InsertAsync(sm_, transaction: txn);
                            // Keeps the generated key on the medication so later updates or
                            // deletes can find this row.
                            sm_.idx = newId;
                        });
                        if (exNew != null)
                        {
                            resp.Values.Add(new SaveUpdateError() { ErrorCode = 3, FieldName = "", ErrorText = "Failed to Insert Medication: " + exNew.Message }); return new ApiResponse<InsertOrUpdateResp>(resp);
                        }
                        // After a successful insert the status becomes "Existing", so saving the
                        // same object again does not insert it twice.
                        sm_.recordstatus = "Existing";
                        break;

                    case "Dirty":
                        var exDirty = await apidb.ClientTransaction(clientId_, async (db, txn, ct) => { await db.UpdateAsync(sm_, transaction: txn); });
                        if (exDirty != null)
                        {
                            resp.Values.Add(new SaveUpdateError() { ErrorCode = 3, FieldName = "", ErrorText = "Failed to Update Medication: " + exDirty.Message }); return new ApiResponse<InsertOrUpdateResp>(resp);
                        }
                        sm_.recordstatus = "Existing";
                        break;

                    // A deleted medication keeps its "Delete" status after the row is removed.
                    case "Delete":
                        var exDelete = await apidb.ClientTransaction(clientId_, async (db, txn, ct) => { await db.DeleteAsync(sm_, transaction: txn); });
                        if (exDelete != null)
                        {
                            resp.Values.Add(new SaveUpdateError() { ErrorCode = 3, FieldName = "", ErrorText = "Failed to Delete Medication: " + exDelete.Message }); return new ApiResponse<InsertOrUpdateResp>(resp);
                        }
                        break;
                }
                return new ApiResponse<InsertOrUpdateResp>(resp);
            }
            catch (Exception e)
            {
                string tmp = e.Message;
                return Api.UnableToFetchData<InsertOrUpdateResp>();
            }
            finally { if (clientDb != null) { clientDb.Dispose(); } }
        }

        /// <summary>
        /// Formats an hour count using the largest unit that divides it evenly, trying years (8760
        /// h), then months (730 h), then days (24 h), then plain hours. The short form looks like
        /// "2Y". With fExpand set, it reads "2 Years ago" or the singular "1 Year ago". Null gives
        /// an empty string and 0 gives "0".
        /// </summary>
        public string HrsToString(int? hrs, bool fExpand = false)
        {
            if (!hrs.HasValue) { return string.Empty; }
            if (hrs == 0) { return "0"; }

            //If the Hours Value is a round multiple of Yr, Mo, Day, do conversion
            decimal yr = ((decimal)hrs.Value / 8760);
            decimal mo = ((decimal)hrs.Value / 730);
            decimal dy = ((decimal)hrs.Value / 24);
            // Years are checked first, so 8760 gives "1Y" even though it is also 12 whole months.
            // 17520 gives yr = 2, which is "2Y". For 48, yr and mo have fractions but dy = 2,
            // giving "2D". 730 gives "1M".
            if (yr != 0 && yr == Math.Truncate(yr))
            {
                if (fExpand && yr == 1) { return $"{yr} Year ago"; }
                else if (fExpand) { return $"{yr} Years ago"; }
                else { return $"{yr}Y"; }
            }
            else if (mo != 0 && mo == Math.Truncate(mo))
            {
                if (fExpand && mo == 1) { return $"{mo} Month ago"; }
                else if (fExpand) { return $"{mo} Months ago"; }
                else { return $"{mo}M"; }
            }
            else if (dy != 0 && dy == Math.Truncate(dy))
            {
                if (fExpand && dy == 1) { return $"{dy} Day ago"; }
                else if (fExpand) { return $"{dy} Days ago"; }
                else { return $"{dy}D"; }
            }
            else
            {
                // Reached when no larger unit divides evenly. For example, 25 gives "25H", or "25
                // Hours ago" when expanded.
                if (fExpand && hrs == 1) { return $"{hrs} Hour ago"; }
                else if (fExpand) { return $"{hrs} Hours ago"; }
                else { return $"{hrs}H"; }
            }
        }

        /// <summary>
        /// Parses the short strings made by HrsToString back into hours. The input is upper-cased
        /// first, so "2y" works like "2Y". A null or empty input gives null.
        /// </summary>
        public int? HrsToInt(string hrs)
        {
            int hrsInt;
            char hrsUnit = 'x';
            string hrsVal = string.Empty;

            if (string.IsNullOrEmpty(hrs)) { return null; }
            hrs = hrs.ToUpper();

            // A bare number is read as years. "3" gives 26280, and "0" gives 0.
            if (int.TryParse(hrs, out hrsInt)) { return hrsInt * 8760; }
            else
            {
                char[] charArray = hrs.ToCharArray();
                // Joins every non-letter character into the number and keeps the last letter seen
                // as the unit. For "5D", hrsVal is "5" and the unit is 'D', giving 120. For
                // "1Y2D", the digits become "12" and the unit is 'D', giving 288.
                for (int i = 0; i < charArray.Length; i++)
                {
                    if (!Char.IsLetter(charArray[i])) { hrsVal += charArray[i].ToString(); }
                    else { hrsUnit = charArray[i]; }
                }
                // Returns null when the remaining characters are not an integer, as with "1.5D".
                // Returns null when the unit is not Y, M, D or H.
                if (!int.TryParse(hrsVal, out hrsInt)) { return null; }
                else
                {
                    switch (hrsUnit)
                    {
                        case 'Y': return hrsInt * 8760;
                        // 730 hours per month is the same factor HrsToString divides by, so "3M"
                        // gives 2190 and formats back to "3M".
                        case 'M': return hrsInt * 730;
                        case 'D': return hrsInt * 24;
                        case 'H': return hrsInt;
                        default: int? ct = null; return ct;
                    }
                }
            }
        }
        #endregion

        #region Samples

        /// <summary>
        /// Returns one page of a visit's samples, leaving out rows with status 'X'. That is the
        /// status MarkSampleAsCancelled sets. Count is the total row count reported by
        /// QueryAsync_WithRowCount, and Skip echoes the grid request.
        /// </summary>
        public async Task<PagedResponse<SampleViewModel>> PagedGetSamplesByVisitPk(string clientId_, 
            string visitPk_, SyncfusionGridReqModel model_)
        {
            var dp = new Dapper.DynamicParameters();
            dp.Add("@visitPk", visitPk_);
            var sb = new StringBuilder($@"
SELECT * FROM `sample`
WHERE 1=1
    AND `visit_id` = @visitPk
    AND `status` != 'X'
");

            // Only the first sort column is used. The column name goes into the SQL text only
            // after SampleGridSortColumn maps it to a non-null value, and the direction is limited to ASC or DESC.
            if (model_.Sorted?.Length > 0)
            {
                var sortField = model_.Sorted[0];
                string? field = SampleGridSortColumn(sortField.Name);
                if (field != null)
                {
                    // Any direction text other than "descending" sorts ascending.
                    string dir = sortField.Direction switch { "ascending" => "ASC", "descending" => "DESC", _ => "ASC" };
                    sb.AppendLine($"ORDER BY {field} {dir}");
                }
            }

            var clientDb = apidb.Client(clientId_);
            try
            {
                // Passes the SQL builder, its parameters and the grid model together so the helper
                // can return both the total count and the requested rows.
                var (rowCount, rows) = await clientDb.QueryAsync_WithRowCount<Sample>(sb, dp, model_);
                return new PagedResponse<SampleViewModel>()
                    { Result = rows.Select(r => r.ToViewModel()).ToArray(), Count = rowCount, Skip = model_.Skip };
            }
            finally { if (clientDb != null) { clientDb.Dispose(); } }
        }

        /// <summary>
        /// Looks up samples by record number and wraps them in a paged response. Count is fixed at
        /// 1 and Skip at 0. Unlike the visit query, this one does not filter out status 'X'.
        /// </summary>
        public async Task<PagedResponse<SampleViewModel>> PagedGetSampleByRn(string clientId_, string sampleRn_)
        {
            var clientDb = apidb.Client(clientId_);
            try
            {
                var rows = await clientDb.QueryAsync<Sample>("SELECT * FROM sample WHERE sample_id = @sampleRn", new { sampleRn = sampleRn_ });
                return new PagedResponse<SampleViewModel>()
                    { Result = rows.Select(r => r.ToViewModel()).ToArray(), Count = 1, Skip = 0 };
            }
            finally { if (clientDb != null) { clientDb.Dispose(); } }
        }

        /// <summary>
        /// Looks up a sample by its sid key. Returns null when no row matches.
        /// </summary>
        public async Task<Sample?> GetSampleByPk(string clientId_, string samplePk_)
        {
            var clientDb = apidb.Client(clientId_);
            try
            {
                return await clientDb.QueryFirstOrDefaultAsync<Sample>("SELECT * FROM `sample` WHERE `sid` = @samplePk", new { samplePk = samplePk_ });
            }
            finally { if (clientDb != null) { clientDb.Dispose(); } }
        }

        /// <summary>
        /// With idOnly_ set, only sample_id is selected, so every other property of the returned
        /// Sample keeps its default value. This is enough to test whether a record number exists.
        /// </summary>
        public async Task<Sample?> GetSampleByRn(string clientId_, string sampleRn_, bool idOnly_ = false)
        {
            var clientDb = apidb.Client(clientId_);
            try
            {
                var row = await clientDb.QueryFirstOrDefaultAsync<Sample>(
                    "SELECT " + (idOnly_ ? "sample_id" : "*") + " FROM sample WHERE sample_id = @sampleRn", new { sampleRn = sampleRn_ });
                return row;
            }
            finally { if (clientDb != null) { clientDb.Dispose(); } }
        }

        /// <summary>
        /// Cancels a sample by record number inside a client transaction. If the transaction hands
        /// back an exception, it is rethrown to the caller.
        /// </summary>
        public async Task MarkSampleAsCancelled(string clientId_, string sampleRn_)
        {
            var ex = await apidb.ClientTransaction(clientId_, async (db, txn, ct) =>
            {
                // This multi-table update marks the sample cancelled along with any orders joined
                // through sample_sid. A sample with no orders is still marked cancelled.
                var sql = @"
UPDATE
    `sample` s LEFT JOIN `orders` o ON s.sid = o.`sample_sid`
SET 
    s.`status` = 'X',
    o.`status` = 'X'
WHERE 1=1
    AND s.`sample_id` = @sampleRn;
";
                await db.ExecuteAsync(sql, new { sampleRn = sampleRn_ }, txn);
            });

            if (ex != null) throw ex;
        }

        /// <summary>
        /// Saves a sample, then its orders, then its medications. The first child that reports
        /// errors stops the loop, and its errors are returned. "Delete" and unrecognised statuses
        /// make no changes. Any thrown exception becomes Api.UnableToFetchData. Callers detect
        /// failure by checking whether resp.Values is non-empty.
        /// </summary>
        public async Task<ApiResponse<InsertOrUpdateResp>> InsertOrUpdateSample(string clientId_, Sample sample_)
        {
            try
            {
                InsertOrUpdateResp resp = new InsertOrUpdateResp();
                switch (sample_.recordstatus)
                {
                    case "New":
                        //Get next available autonumber
                        if (sample_.Sample_id.ToUpper() == "<AUTO>")
                        {
                            List<ParamViewModel>? settings = await GetSettingsByModule(clientId_, "system_settings");
                            var autoItem = await GetAutoNumber(clientId_, "ACCNO", AutoNumber.AutoSelectType(settings, "ACCNO"));
                            // A non-blank Error from GetAutoNumber stops the save before any row
                            // is inserted.
                            if (!string.IsNullOrWhiteSpace(autoItem.Error))
                            {
                                resp.Values.Add(new SaveUpdateError()
                                    { FieldName = "Sample", ErrorText = "No available Auto Sample Record Numbers available" });
                                return new ApiResponse<InsertOrUpdateResp>(resp);
                            }
                            //Set Auto Rn to Sample
                            sample_.Sample_id = autoItem.Value;
                        }

                        //Try to Insert New and Get ID
                        var exNew = await apidb.ClientTransaction(clientId_, async (db, txn, ct) => 
                            { int newId = await db.InsertAsync(sample_, transaction: txn);
                                // The insert has to finish before the loops below, because each
                                // order and medication needs this generated Sid as its foreign
                                // key.
                                sample_.Sid = newId; });
                        if (exNew != null) {
                            resp.Values.Add(new SaveUpdateError()
                                { ErrorCode = 3, FieldName = "", ErrorText = "Failed to Insert Sample: " + exNew.Message });
                            return new ApiResponse<InsertOrUpdateResp>(resp);
                        }
                        sample_.recordstatus = "Existing";
                        // Each order's sample_sid is set before it is saved, so new orders attach
                        // to this sample. An order's errors end the save before any medications
                        // are written.
                        foreach (var itm in sample_.Orders)
                        {
                            itm.sample_sid = sample_.Sid;
                            var oResp = await InsertOrUpdateOrder(clientId_, itm);
                            if (oResp.Data.Values.Count > 0) {
                                resp.Values.AddRange(oResp.Data.Values);
                                return new ApiResponse<InsertOrUpdateResp>(resp);
                            }
                        }
                        foreach (var itm in sample_.Medications)
                        {
                            itm.sid = sample_.Sid;
                            var mResp = await InsertOrUpdateMedication(clientId_, itm);
                            if (mResp.Data.Values.Count > 0) {
                                resp.Values.AddRange(mResp.Data.Values);
                                return new ApiResponse<InsertOrUpdateResp>(resp);
                            }
                        }
                        break;

                    case "Dirty":
                        // The update runs on a plain connection, not through ClientTransaction.
                        // ErrorCode 4 means UpdateAsync matched no row, while ErrorCode 3 is used
                        // for exceptions.
                        using (var clientDb = apidb.Client(clientId_))
                        {
                            bool updated = await clientDb.UpdateAsync<Sample>(sample_);
                            if (!updated)
                            {
                                resp.Values.Add(new SaveUpdateError()
                                    { ErrorCode = 4, FieldName = "", ErrorText = "Failed to Update Sample" });
                                return new ApiResponse<InsertOrUpdateResp>(resp);
                            }
                        }
                        // Orders and medications are saved again for a dirty sample. Each child's
                        // own recordstatus decides whether it is inserted, updated, deleted or
                        // left alone.
                        foreach (var itm in sample_.Orders)
                        {
                            itm.sample_sid = sample_.Sid;
                            var oResp = await InsertOrUpdateOrder(clientId_, itm);
                            if (oResp.Data.Values.Count > 0) {
                                resp.Values.AddRange(oResp.Data.Values);
                                return new ApiResponse<InsertOrUpdateResp>(resp);
                            }
                        }
                        foreach (var itm in sample_.Medications)
                        {
                            itm.sid = sample_.Sid;
                            var mResp = await InsertOrUpdateMedication(clientId_, itm);
                            if (mResp.Data.Values.Count > 0) {
                                resp.Values.AddRange(mResp.Data.Values);
                                return new ApiResponse<InsertOrUpdateResp>(resp);
                            }
                        }
                        break;

                    case "Delete":
                        break;
            
                    default:
                        break;
                }
                return new ApiResponse<InsertOrUpdateResp>(resp);
            }
            catch (Exception e)
            {
                string tmp = e.Message;
                return Api.UnableToFetchData<InsertOrUpdateResp>();
            }
        }
        #endregion
    }
}
