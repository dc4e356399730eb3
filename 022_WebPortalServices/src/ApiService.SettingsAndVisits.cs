/*
 * Serves one client's settings, autonumbers and visits from that client's own database. Each call
 * reaches that database through apidb, either as a short-lived connection or as a transaction
 * callback whose result is an exception or null. Record numbers come from Base36RecordNumber or
 * from the autonumber table; for accessions, ClaimNextSampleRn picks the mode from the
 * SystemSettings module before GetAutoNumber counts up. Settings reads turn param rows into view
 * models, and the code/value lists reuse the module query. Visit saves run parent first: the
 * visit, then its insurance, then each sample, each child taking the visit's key once it is known.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Dapper;
using Dapper.Contrib.Extensions;
using WebPortal.Types;

namespace WebPortal.Services
{
    /// <summary>
    /// Stores a user's permission list as the int of its OR-ed flags.
    /// </summary>
    public class PermissionListTypeHandler : SqlMapper.TypeHandler<WebPortalUser.PermissionList>
    {
        /// <summary>
        /// Writes the flags as an Int32 parameter; a null list is stored as 0.
        /// </summary>
        public override void SetValue(IDbDataParameter parameter, WebPortalUser.PermissionList value)
        {
            parameter.DbType = DbType.Int32;
            parameter.Value = value?.Serialize() ?? 0;
        }

        /// <summary>
        /// Convert.ToInt32 accepts the boxed int, long or decimal a driver may return for the
        /// column, and FromAcl rebuilds the flags from it.
        /// </summary>
        public override WebPortalUser.PermissionList Parse(object value)
            => WebPortalUser.PermissionList.FromAcl(Convert.ToInt32(value));
    }

    public partial class ApiService
    {
        private readonly ApiDatabase apidb;

        /// <summary>
        /// Dapper type handlers are global, so registering once here makes every PermissionList
        /// column in any query use this handler before the first ApiService is built.
        /// </summary>
        static ApiService()
        {
            SqlMapper.AddTypeHandler(new PermissionListTypeHandler());
        }

        public ApiService(ApiDatabase apidb_)
        {
            apidb = apidb_;
        }

        #region Record numbers

        /// <summary>
        /// MRNs and VRNs both take the unprefixed base-36 time number; neither reads the database.
        /// </summary>
        private string ClaimNextMrn() => Base36RecordNumber.Next();

        private string ClaimNextVrn() => Base36RecordNumber.Next();

        /// <summary>
        /// The next accession from the client's ACCNO autonumber; no number available fails the save.
        /// </summary>
        private async Task<string> ClaimNextSampleRn(string clientId_)
        {
            var settings = await GetSettingsByModule(clientId_, WellKnown.Module.SystemSettings);
            // AutoSelectType reads the ACCNO entry of these settings to choose the select passed
            // on, so each client's own settings set the accession mode.
            var autoItem = await GetAutoNumber(clientId_, "ACCNO", AutoNumber.AutoSelectType(settings, "ACCNO"));
            // Any error, from a missing autonumber row or a failed transaction, becomes an
            // exception here instead of an empty accession.
            if (!string.IsNullOrWhiteSpace(autoItem.Error))
                throw new WP2OrderSaveException(autoItem.Error);
            return autoItem.Value;
        }

        /// <summary>
        /// Select "0" counts up the autonumber row of type_ and gives its prefix plus the new
        /// number; any other select gives a base-36 time number with that prefix.
        /// </summary>
        private async Task<AutoNumber> GetAutoNumber(string clientId_, string type_, string select_)
        {
            var result = new AutoNumber();
            // An exception inside the callback comes back as ex instead of being thrown; the early
            // returns below only set result and end the callback normally.
            var ex = await apidb.ClientTransaction(clientId_, async (db, txn, ct) =>
            {
                // FOR UPDATE locks the type's row for this transaction, so a second concurrent
                // claim waits until the first transaction ends before it reads the count.
                var prefix = await db.QueryFirstOrDefaultAsync<string>("SELECT `prefix` FROM `autonumber` WHERE `type` = @type FOR UPDATE", new { type = type_ }, txn);
                if (prefix == null)
                {
                    result.Error = $"No autonumber of type '{type_}'";
                    return;
                }
                // Any select other than "0", null included, takes the time-based number and leaves
                // the counter untouched.
                if (select_ != "0")
                {
                    result.Value = Base36RecordNumber.Next(prefix);
                    return;
                }
                // The increment comes first and the read follows inside the same locked
                // transaction. With prefix "S" and value 41, the row becomes 42 and the result is
                // "S42".
                await db.ExecuteAsync("UPDATE `autonumber` SET `value` = `value` + 1 WHERE `type` = @type", new { type = type_ }, txn);
                result.Value = prefix + await db.ExecuteScalarAsync<long>("SELECT `value` FROM `autonumber` WHERE `type` = @type", new { type = type_ }, txn);
            });
            // The exception message becomes Error, which ClaimNextSampleRn turns into a failed
            // save.
            if (ex != null) result.Error = ex.Message;
            return result;
        }

        #endregion

        #region Settings

        public async Task<List<ParamViewModel>> GetAllSettings(string clientId_)
        {
            using var clientDb = apidb.Client(clientId_);
            // Returns every param row of the client, across all modules.
            var rows = await clientDb.GetAllAsync<ParamEntity>();
            return rows.Select(r => r.ToViewModel()).ToList();
        }

        public async Task<List<ParamViewModel>> GetSettingsByModule(string clientId_, string moduleName_)
        {
            using var clientDb = apidb.Client(clientId_);
            // There is no ORDER BY, so the list follows whatever order the database returns, and
            // GetCodeValues hands its options on in that order.
            var rows = await clientDb.QueryAsync<ParamEntity>("SELECT * FROM `param` WHERE `module_name` = @module", new { module = moduleName_ });
            return rows.Select(r => r.ToViewModel()).ToList();
        }

        public async Task<ParamViewModel> GetSetting(string clientId_, string moduleName_, string paramName_)
        {
            using var clientDb = apidb.Client(clientId_);
            // Module and name together pick the row. With duplicates only the first returned is
            // used; with none, row is null when ToViewModel is called.
            var row = await clientDb.QueryFirstOrDefaultAsync<ParamEntity>("SELECT * FROM `param` WHERE `module_name` = @module AND `name` = @name",
                new { module = moduleName_, name = paramName_ });
            return row.ToViewModel();
        }

        /// <summary>
        /// Code/value lists (genders, height and weight units) are param rows of their own module:
        /// name is the code, value the text shown.
        /// </summary>
        private async Task<List<T>> GetCodeValues<T>(string clientId_, string moduleName_) where T : CodeValue, new()
        {
            var rows = await GetSettingsByModule(clientId_, moduleName_);
            // Example: a genders row with name "F" and value "Female" becomes a Gender with Code
            // "F" and Value "Female".
            return rows.Select(r => new T { Code = r.name, Value = r.value }).ToList();
        }

        public Task<List<Gender>> GetGenders(string clientId_) => GetCodeValues<Gender>(clientId_, "genders");

        public Task<List<HeightUnits>> GetHeightUnits(string clientId_) => GetCodeValues<HeightUnits>(clientId_, "height_units");

        public Task<List<WeightUnits>> GetWeightUnits(string clientId_) => GetCodeValues<WeightUnits>(clientId_, WellKnown.Module.WeightUnits);

        public async Task<List<BillingType>> GetBillingTypes(string clientId_)
        {
            using var clientDb = apidb.Client(clientId_);
            return (await clientDb.GetAllAsync<BillingType>()).ToList();
        }

        public async Task<List<OrderDefaults>> GetAllFieldMetadata(string clientId_)
        {
            using var clientDb = apidb.Client(clientId_);
            // Returns the rows of every section at once; GetFieldMetadataFor filters the same
            // table by fdto.
            return (await clientDb.QueryAsync<OrderDefaults>("SELECT * FROM `requiredfields`")).ToList();
        }

        /// <summary>
        /// The field rows of one section (fdto), e.g. "Patient" or "Sample".
        /// </summary>
        public async Task<List<OrderDefaults>> GetFieldMetadataFor(string clientId_, string section_)
        {
            using var clientDb = apidb.Client(clientId_);
            return (await clientDb.QueryAsync<OrderDefaults>("SELECT * FROM `requiredfields` WHERE `fdto` = @section", new { section = section_ })).ToList();
        }

        /// <summary>
        /// Maps a sample grid field to its column; other fields give null and are not sorted on.
        /// </summary>
        private string SampleGridSortColumn(string sortField_) => sortField_ switch
        {
            "sampleRn" => "Sample_id",
            "status" => "Status",
            "dtOrdered" => "Dtordered",
            "dtCollected" => "Dtcollected",
            _ => null
        };

        #endregion

        #region Visits

        public async Task<Visit> GetVisitById(string clientId_, string visitRn_, bool idOnly_ = false)
        {
            using var clientDb = apidb.Client(clientId_);
            // idOnly_ only switches between two fixed column lists. With "Idx", only the key is
            // filled and the other fields keep their defaults. The result is null when no visit
            // has that Visitid.
            return await clientDb.QueryFirstOrDefaultAsync<Visit>($"SELECT {(idOnly_ ? "Idx" : "*")} FROM `visit` WHERE `Visitid` = @visitRn", new { visitRn = visitRn_ });
        }

        public async Task<PagedResponse<VisitViewModel>> PagedGetVisitsForPatient(string clientId_, string patientId_, VisitListReqModel model_)
        {
            // The patient filter is a parameter; ApplySort receives the builder together with the
            // field-to-column map below.
            var sb = new StringBuilder(@"
SELECT * FROM `visit` WHERE `Patientid` = @patientId
");
            var dp = new DynamicParameters();
            dp.Add("@patientId", patientId_);
            // Grid fields visitId and admitted map to Visitid and Admitdatetime; any other field
            // gives null, the same convention as SampleGridSortColumn.
            Details.ApplySort(model_, sb, (field) => field switch { "visitId" => "Visitid", "admitted" => "Admitdatetime", _ => null });
            using var clientDb = apidb.Client(clientId_);
            // The tuple holds a row count and the rows, and the response echoes model_.Skip
            // alongside them.
            var (rowCount, rows) = await clientDb.QueryAsync_WithRowCount<Visit>(sb, dp, model_);
            return new PagedResponse<VisitViewModel>() { Result = rows.Select(r => r.ToViewModel()).ToArray(), Count = rowCount, Skip = model_.Skip };
        }

        public async Task<PagedResponse<VisitViewModel>> PagedGetVisitWithInsuranceByPk(string clientId_, string visitPk_)
        {
            using var clientDb = apidb.Client(clientId_);
            var visit = await clientDb.QueryFirstOrDefaultAsync<Visit>("SELECT * FROM `visit` WHERE `Idx` = @visitPk", new { visitPk = visitPk_ });
            // A missing visit gives an empty response with no Result, not null.
            if (visit == null)
                return new PagedResponse<VisitViewModel>();
            // At most one insurance row is read per visit; with none, VisitInsurance stays null
            // and the view model's insurance is null.
            visit.VisitInsurance = await clientDb.QueryFirstOrDefaultAsync<VisitInsurance>("SELECT * FROM `visitinsurance` WHERE `visit` = @visitPk", new { visitPk = visitPk_ });
            return new PagedResponse<VisitViewModel>() { Result = new[] { visit.ToViewModel() }, Count = 1, Skip = 0 };
        }

        /// <summary>
        /// Same contract as InsertOrUpdatePatient: "New" inserts, "Dirty" updates, each in its own
        /// transaction; then, whatever the status, the insurance (by its own status) and the
        /// samples are saved under the visit. The first child that reports errors stops the save.
        /// </summary>
        private async Task<ApiResponse<InsertOrUpdateResp>> InsertOrUpdateVisit(string clientId_, Visit visit_)
        {
            var resp = new InsertOrUpdateResp();
            // Existing or any other status skips the visit's own write but still falls through to
            // its children.
            if (visit_.recordstatus == RecordStatus.New || visit_.recordstatus == RecordStatus.Dirty)
            {
                var isNew = visit_.recordstatus == RecordStatus.New;
                var ex = await apidb.ClientTransaction(clientId_, async (db, txn, ct) =>
                {
                    // InsertAsync returns the new key, and Idx must be set here because the
                    // insurance and samples below copy it as their parent id.
                    if (isNew) visit_.Idx = await db.InsertAsync(visit_, txn);
                    else await db.UpdateAsync(visit_, txn);
                });
                if (ex != null)
                {
                    // Nothing after this is attempted, and recordstatus keeps its value, so a
                    // repeat call tries the same write again.
                    resp.Values.Add(new SaveUpdateError { ErrorCode = 3, FieldName = "", ErrorText = $"Failed to {(isNew ? "Insert" : "Update")} Visit: {ex.Message}" });
                    return new ApiResponse<InsertOrUpdateResp>(resp);
                }
                // Marking the visit Existing only after success means a second save of the same
                // object does not insert it again.
                visit_.recordstatus = RecordStatus.Existing;
            }

            var vi = visit_.VisitInsurance;
            if (vi != null && (vi.recordstatus == RecordStatus.New || vi.recordstatus == RecordStatus.Dirty))
            {
                // This is set on every save so that a new insurance takes the key just assigned to
                // a new visit.
                vi.visit = visit_.Idx;
                var ex = await apidb.ClientTransaction(clientId_, async (db, txn, ct) =>
                {
                    if (vi.recordstatus == RecordStatus.New) vi.idx = await db.InsertAsync(vi, txn);
                    else await db.UpdateAsync(vi, txn);
                });
                if (ex != null)
                {
                    resp.Values.Add(new SaveUpdateError { ErrorCode = 3, FieldName = "", ErrorText = $"Failed to save Visit Insurance: {ex.Message}" });
                    return new ApiResponse<InsertOrUpdateResp>(resp);
                }
                vi.recordstatus = RecordStatus.Existing;
            }

            // Samples are saved one after another through their own calls; samples saved before a
            // failing one are not undone here.
            foreach (var sample in visit_.Samples)
            {
                // Each sample takes the visit's key, number and patient, so it is stored under
                // this visit even when the caller left those fields blank.
                sample.Visit_id = visit_.Idx;
                sample.visit_rn = visit_.Visitid;
                sample.Patient_id = visit_.Patientid;
                sample.patient_mrn = visit_.Patient_mrn;
                var sResp = await InsertOrUpdateSample(clientId_, sample);
                // Only reported errors stop the loop, and their list becomes the visit's response.
                if (sResp.Data.Values.Count > 0)
                {
                    resp.Values.AddRange(sResp.Data.Values);
                    return new ApiResponse<InsertOrUpdateResp>(resp);
                }
            }
            return new ApiResponse<InsertOrUpdateResp>(resp);
        }

        #endregion
    }
}
