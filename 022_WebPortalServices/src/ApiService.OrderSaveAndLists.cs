/*
 * Order saving and the sample lists behind the web portal's dashboard, inbox and collections page,
 * plus reading stored report and requisition files. A save first gathers every validation error
 * and fails with a single 400 problem response. Only a valid order opens a client-database
 * transaction, which a SaveOperationBundle carries into the patient add or modify step. The
 * dashboard and inbox share one sample query and its search and sort maps, each adding its own
 * filters before Details appends the grid's. Collection updates and report reads also write to the
 * sample row: the first marks it collected, the second marks it reviewed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Claims;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Dapper;
using Dapper.Contrib.Extensions;
using WebPortal.Types;

namespace WebPortal.Services
{
    public partial class ApiService
    {
        #region Order save

        /// <summary>
        /// Checks the order, then saves it in one transaction of the signed-in user's client: a
        /// patient without an id is added, else modified, with its visit, insurance, sample, test
        /// orders and medications. The Try* steps commit and tell LORVOLIX. Returns the model with
        /// the new ids.
        /// </summary>
        public async Task<OrderContext> SaveOrderContextWrapper(OrderContext model_, LorvolixHttpClient lorvolix_, ClaimsPrincipal user_)
        {
            // The client comes from the user's claims, not from the model.
            var clientId = user_.GetClientId();
            var errors = await ValidateOrderContext(clientId, model_);
            if (errors.Count > 0)
            {
                // All errors are reported together: their texts are joined in Detail and the list
                // itself goes under "errors".
                throw new ApiProblemDetailsException(new ApiProblemDetails
                {
                    Status = 400,
                    Title = "Order not saved",
                    Detail = string.Join(" ", errors.Select(e => e.ErrorText)),
                    ["errors"] = errors,
                });
            }

            // The save steps get a non-null Options even when the caller sent none.
            model_.SampleOptions ??= new OrderContext.Options();
            using var clientDb = apidb.Client(clientId);
            // Opened explicitly because BeginTransactionAsync needs an open connection.
            await clientDb.OpenAsync();
            // The connection and transaction are disposed when this method returns, so the save
            // steps must commit before then. A transaction disposed without a commit is rolled
            // back.
            using var clientTxn = await clientDb.BeginTransactionAsync();
            // Bundles the model, connection, transaction and user so the save steps share them.
            // The token is None, so the save cannot be cancelled.
            var sob = new SaveOperationBundle
            {
                Model = model_,
                ClientId = clientId,
                ClientDb = clientDb,
                ClientTxn = clientTxn,
                Token = CancellationToken.None,
                User = user_,
                Lorvolix = lorvolix_,
            };
            // An id of 0 or less marks a patient that has not been saved yet.
            if (model_.Patient.id <= 0) await TryAddPatient(sob);
            else await TryModifyPatient(sob);
            // The same instance is returned, now holding the ids the save steps wrote into it.
            return model_;
        }

        /// <summary>
        /// The rules an order must meet: a patient; every field of the patient and sample that a
        /// requiredfields row marks required has a value; with require_icd = Y every test order
        /// has an ICD; with require_insurance = Y a billing type that requires insurance has it.
        /// </summary>
        private async Task<List<SaveUpdateError>> ValidateOrderContext(string clientId_, OrderContext model_)
        {
            var errors = new List<SaveUpdateError>();
            // Without a patient, nothing else is checked.
            if (model_?.Patient == null)
            {
                errors.Add(new SaveUpdateError { ErrorCode = 1, FieldName = "Patient", ErrorText = "An order needs a patient." });
                return errors;
            }

            var settings = await GetSettingsByModule(clientId_, WellKnown.Module.SystemSettings);
            // Setting names compare case-insensitively, and a setting that is missing counts as
            // off.
            bool IsSet(string name_) => settings.FirstOrDefault(s => string.Compare(s.name, name_, true) == 0)?.value.AsBool() ?? false;

            // A field is matched on its metadata tag, as the page's tag helpers match it.
            foreach (var field in (await GetAllFieldMetadata(clientId_)).Where(f => f.frequired))
            {
                // Patient and sample are each checked. A required field tagged on neither is never
                // reported, and one tagged on both can be reported twice.
                foreach (var model in new object[] { model_.Patient, model_.Sample }.Where(m => m != null))
                {
                    var property = model.GetType().GetProperties()
                        .FirstOrDefault(p => string.Compare(p.GetCustomAttribute<Wp2DynamicMetadataAttribute>()?.Tag, field.fid, true) == 0);
                    // A value that is null, or whose text is blank, counts as missing.
                    if (property != null && string.IsNullOrWhiteSpace(property.GetValue(model)?.ToString()))
                        errors.Add(new SaveUpdateError { ErrorCode = 1, FieldName = field.fid, ErrorText = $"You must enter a value for {field.fid}." });
                }
            }

            if (IsSet(WellKnown.Setting.RequireAtLeastOneIcdPerTestOrder))
            {
                // Orders pending deletion are skipped, and a null order list counts as none.
                foreach (var order in (model_.SampleTestOrders ?? new List<OrderViewModel>()).Where(o => !o.delPending && (o.icdIds == null || o.icdIds.Count == 0)))
                    errors.Add(new SaveUpdateError { ErrorCode = 1, FieldName = "icdIds", ErrorText = $"Test order {order.testId} needs at least one ICD." });
            }

            // Because of the && order, the billing types are read only when the visit has a
            // billing code and no insurance.
            if (IsSet(WellKnown.Setting.RequireInsuranceBasedOnBillingType) && model_.Visit?.billingCode != null && model_.VisitInsurance == null
                && (await GetBillingTypes(clientId_)).Any(b => b.idx == model_.Visit.billingCode && b.req_insurance))
                errors.Add(new SaveUpdateError { ErrorCode = 1, FieldName = "VisitInsurance", ErrorText = "The billing type requires insurance." });

            return errors;
        }

        #endregion

        #region Dashboard, inbox, collections

        /// <summary>
        /// Shared by the dashboard and the inbox, and it ends in a WHERE clause so later conditions
        /// start with AND. Samples with status X are left out. orders lists the test codes by
        /// ts_order. reportStatus depends only on whether any report row exists. reportedOn takes
        /// the latest reported time after 1000-01-01, so MySQL zero dates do not count.
        /// </summary>
        private const string SampleRowsSql = @"
SELECT
    s.sid AS Sid,
    s.Sample_id AS sampleId,
    CONCAT_WS(', ', p.Patient_lname, p.Patient_fname) AS patientName,
    p.Patient_mrn AS patientMrn,
    p.Patient_sex AS patientGender,
    p.Patient_dob AS patientDob,
    s.Status AS status,
    (SELECT GROUP_CONCAT(t.ts_code ORDER BY t.ts_order SEPARATOR ', ') FROM `orders` o INNER JOIN `systests` t ON t.ts_id = o.test WHERE o.sample_sid = s.sid) AS orders,
    IF(EXISTS(SELECT 1 FROM `sample_reports` r WHERE r.sid = s.sid), 'Reported', 'Pending') AS reportStatus,
    (SELECT MAX(o.reported_timestamp) FROM `orders` o WHERE o.sample_sid = s.sid AND o.reported_timestamp > '1000-01-01') AS reportedOn
FROM `sample` s
INNER JOIN `patient` p ON p.Patient_id = s.Patient_id
WHERE s.Status != 'X'
";

        /// <summary>
        /// Sorting uses the select aliases, which MySQL accepts in ORDER BY.
        /// </summary>
        private static string SampleRowsSort(string field_) => field_ switch
        {
            "sampleId" => "sampleId",
            "patientName" => "patientName",
            "patientMrn" => "patientMrn",
            "status" => "status",
            "reportedOn" => "reportedOn",
            _ => null
        };

        /// <summary>
        /// Searching names the underlying columns, because WHERE cannot use select aliases;
        /// patientName searches both name columns.
        /// </summary>
        private static string[] SampleRowsSearch(string field_) => field_ switch
        {
            "sampleId" => new[] { "Sample_id" },
            "patientName" => new[] { "Patient_lname", "Patient_fname" },
            "patientMrn" => new[] { "Patient_mrn" },
            _ => null
        };

        public async Task<PagedResponse<DashboardRowModel>> PagedReadDashboardAsync(string clientId_, SyncfusionGridReqModel model_)
        {
            var sb = new StringBuilder(SampleRowsSql);
            var dp = new DynamicParameters();
            Details.ApplySearch(model_, sb, dp, SampleRowsSearch);
            Details.ApplySort(model_, sb, SampleRowsSort);
            using var clientDb = apidb.Client(clientId_);
            var (rowCount, rows) = await clientDb.QueryAsync_WithRowCount<DashboardRowModel>(sb, dp, model_);
            return new PagedResponse<DashboardRowModel> { Result = rows.ToArray(), Count = rowCount, Skip = model_.Skip };
        }

        /// <summary>
        /// The param "filter" (eInBoxFilter) keeps samples not reviewed, previously reviewed, or all.
        /// </summary>
        public async Task<PagedResponse<InboxRowModel>> PagedReadInboxAsync(string clientId_, InboxReqModel model_)
        {
            var sb = new StringBuilder(SampleRowsSql);
            var dp = new DynamicParameters();
            // A missing filter param means All, which adds no condition.
            var (filter, _) = model_.GetParam("filter", eInBoxFilter.All);
            // The filter is appended before ApplySort, because the ordering must come after every
            // condition.
            if (filter == eInBoxFilter.NotReviewed) sb.AppendLine("AND s.reviewed = 0");
            else if (filter == eInBoxFilter.PreviouslyReviewed) sb.AppendLine("AND s.reviewed = 1");
            Details.ApplySearch(model_, sb, dp, SampleRowsSearch);
            Details.ApplySort(model_, sb, SampleRowsSort);
            using var clientDb = apidb.Client(clientId_);
            var (rowCount, rows) = await clientDb.QueryAsync_WithRowCount<InboxRowModel>(sb, dp, model_);
            return new PagedResponse<InboxRowModel> { Result = rows.ToArray(), Count = rowCount, Skip = model_.Skip };
        }

        /// <summary>
        /// Samples still to be collected (status O), with their patient and visit; the params
        /// StartingDate/StartingTime and EndingDate/EndingTime, when given, bound the planned
        /// collection time.
        /// </summary>
        public async Task<PagedResponse<CollectionsRowModel>> PagedReadCollectionsAsync(string clientId_, CollectionsReqModel model_)
        {
            // Only samples with status O are listed. The left join keeps samples that have no
            // visit, and their visit columns come back null. collect_pending is always Y.
            var sb = new StringBuilder(@"
SELECT
    p.Patient_id AS patient_id,
    p.Patient_mrn AS patient_rn,
    v.Idx AS visit_id,
    v.Visitid AS visit_rn,
    s.sid AS sample_id,
    s.Sample_id AS sample_rn,
    p.Patient_dob AS patient_dob,
    p.Patient_sex AS patient_sex,
    CONCAT_WS(', ', p.Patient_lname, p.Patient_fname) AS patient_fullname,
    s.Dtcollected AS dt_collected,
    s.Status AS status,
    v.Room AS room,
    v.Ward AS ward,
    'Y' AS collect_pending
FROM `sample` s
INNER JOIN `patient` p ON p.Patient_id = s.Patient_id
LEFT JOIN `visit` v ON v.Idx = s.Visit_id
WHERE s.Status = 'O'
");
            var dp = new DynamicParameters();
            // Joins the date and time params and parses the result. When both are absent the text
            // trims to empty and fails to parse, so no bound is added; text that does not parse is
            // skipped the same way.
            DateTime? Bound(string date_, string time_)
            {
                var (date, _) = model_.GetParam<string>(date_, null);
                var (time, _) = model_.GetParam<string>(time_, null);
                // A time given without a date parses as that time on the current date.
                return DateTime.TryParse($"{date} {time}".Trim(), out var dt) ? dt : (DateTime?)null;
            }
            // Both bounds are inclusive.
            if (Bound("StartingDate", "StartingTime") is DateTime from) { sb.AppendLine("AND s.Dtcollected >= @from"); dp.Add("@from", from); }
            if (Bound("EndingDate", "EndingTime") is DateTime to) { sb.AppendLine("AND s.Dtcollected <= @to"); dp.Add("@to", to); }
            Details.ApplySearch(model_, sb, dp, (field) => field switch { "sample_rn" => new[] { "Sample_id" }, "patient_rn" => new[] { "Patient_mrn" }, "patient_fullname" => new[] { "Patient_lname", "Patient_fname" }, _ => null });
            // Sort fields are lowercased first, so case does not matter for sorting, while the
            // search map above matches exactly.
            Details.ApplySort(model_, sb, (field) => field?.ToLower() switch { "room" => "room", "ward" => "ward", "dt_collected" => "dt_collected", "sample_rn" => "sample_rn", "patient_fullname" => "patient_fullname", _ => null });
            using var clientDb = apidb.Client(clientId_);
            var (rowCount, rows) = await clientDb.QueryAsync_WithRowCount<CollectionsRowModel>(sb, dp, model_);
            return new PagedResponse<CollectionsRowModel> { Result = rows.ToArray(), Count = rowCount, Skip = model_.Skip };
        }

        /// <summary>
        /// Once a container of the sample is collected, the sample and its test orders are marked
        /// collected (C) by the user, at the container's collection time.
        /// </summary>
        public async Task UpdateCollectionStatus(ClaimsPrincipal user_, UpdateContainer model_)
        {
            // Only the first container marked collected is used, and its time stamps the sample
            // and all its orders. With no such container, nothing is written.
            var collected = model_.containers?.FirstOrDefault(c => c.collected);
            if (collected == null)
                return;
            // ClientTransaction hands back an exception instead of throwing it, and the code below
            // rethrows it.
            var ex = await apidb.ClientTransaction(user_.GetClientId(), async (db, txn, ct) =>
            {
                // The left join lets a sample with no orders still be marked. The sample is
                // matched by its Sample_id text, not by its sid.
                await db.ExecuteAsync(@"
UPDATE `sample` s LEFT JOIN `orders` o ON o.sample_sid = s.sid
SET s.Status = 'C', s.Dtcollected = @dt, s.Collectedby = @user,
    o.status = 'C', o.collected_timestamp = @dt, o.collector_identifier = @user
WHERE s.Sample_id = @sampleRn", new { dt = collected.dt_collected, user = user_.GetUserId(), sampleRn = model_.sample_rn }, txn);
            });
            if (ex != null) throw ex;
        }

        #endregion

        #region Report and requisition files

        /// <summary>
        /// The latest report stored for the sample; reading it marks the sample reviewed by the user.
        /// </summary>
        public async Task<SampleReportRespModel> ReadSampleReportFileAsync(string clientId_, string sid_, ClaimsPrincipal user_)
        {
            using var clientDb = apidb.Client(clientId_);
            // The row with the highest idx is taken as the latest report.
            var report = await clientDb.QueryFirstOrDefaultAsync<byte[]>("SELECT `report` FROM `sample_reports` WHERE `sid` = @sid ORDER BY `idx` DESC LIMIT 1", new { sid = sid_ });
            // Runs only when a report exists, and the reviewed = 0 condition keeps the first
            // review time.
            if (report != null)
                await clientDb.ExecuteAsync("UPDATE `sample` SET `reviewed` = 1, `dt_reviewed` = NOW() WHERE `sid` = @sid AND `reviewed` = 0", new { sid = sid_ });
            // file_data is null when the sample has no report.
            return new SampleReportRespModel { file_data = report };
        }

        /// <summary>
        /// The requisition PDF that xLab files under lfs/requisitions in the common application data
        /// folder, at the stable path of the accession, named after it.
        /// </summary>
        public async Task<SampleRequisitionRespModel> ReadRequisitionFileAsync(string clientId_, string sid_)
        {
            var sample = await GetSampleByPk(clientId_, sid_);
            // An unknown sample, or one with no Sample_id, gives null.
            if (sample?.Sample_id == null)
                return null;
            var dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "TorsaLor", "lfs", "requisitions");
            // The folder comes from UniformFileNameHash.StablePathFrom for this Sample_id, and the
            // file name is the Sample_id plus .pdf.
            var file = Path.Combine(UniformFileNameHash.StablePathFrom(dir, sample.Sample_id), sample.Sample_id + ".pdf");
            // A missing file gives null data, not an error.
            return new SampleRequisitionRespModel { file_data = File.Exists(file) ? await File.ReadAllBytesAsync(file) : null };
        }

        #endregion
    }
}
