/*
 * Saves an order-entry model (patient, visit, visit insurance, sample, test orders and
 * medications) into a client database, and serves patient and physician lookups. The save path
 * runs top-down through one SaveOperationBundle: TryModifyPatient updates the patient and then
 * adds or modifies the visit. TryModifyVisit does the same for insurance and the sample, and the
 * sample methods then walk the test orders and medications. Every write in that path uses the
 * bundle's shared ClientTxn, and each child is written after its parent so the parent's generated
 * key can be copied onto it. The public lookup and insert methods instead open their own client
 * connection for each call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net.Http;
using System.Security.Claims;
using System.Text;
using System.Threading.Tasks;
using Dapper;
using Dapper.Contrib.Extensions;
using MySqlConnector;
using WebPortal.Types;
using xLab.Enums;
using xLab.Types;

namespace WebPortal.Services
{
    public partial class ApiService
    {
        /// <summary>
        /// Creates the sample row and then its orders and medications. Patient and visit ids must
        /// already be set, because they are copied onto the sample here. SampleOptions is
        /// dereferenced without a null check.
        /// </summary>
        private async Task TryAddSample(
            SaveOperationBundle sob)
        {
            var patient = sob.Model.Patient;
            var visit = sob.Model.Visit;
            var sample = sob.Model.Sample;
            sample.patientId = patient.id;
            sample.patientMrn = patient.mrn;
            sample.visitId = visit.id;
            sample.visitRn = visit.visitId;
            // The caller's user id must parse as an int, or int.Parse throws and nothing further
            // is inserted.
            sample.orderedBy = int.Parse(sob.User.GetUserId());
            // Local server time. TryAddTestOrder copies this same value into each order's
            // requested_timestamp, so the sample and its orders carry one identical time.
            sample.dtOrdered = DateTime.Now;
            sample.fasting = sob.Model.SampleOptions.Fasting;
            sample.orderingPhysician = sob.Model.SampleOrderingPhysician?.id;
            sample.status = "O";
            // A blank or auto accession gets the next number claimed for this client. A
            // caller-supplied accession is looked up first, and an existing one raises
            // WP2ObjectExistsException before anything is inserted.
            if (sample.sampleRn.IsEmptyOrAutoRn())
                sample.sampleRn = await ClaimNextSampleRn(sob.ClientId);
            else
            {
                var existing = await GetSampleByRn(sob.ClientId, sample.sampleRn, true);
                if (existing != null) throw new WP2ObjectExistsException($"Sample with Accession '{sample.sampleRn}' already exists.");
            }
            // Dapper.Contrib returns the generated key. It must be stored in sid before the loops
            // below, because TryAddTestOrder and TryAddMedication read sample.sid from the model.
            sample.sid = await sob.ClientDb.InsertAsync(sample.ToEntity(), sob.ClientTxn);
            var tos = sob.Model.SampleTestOrders;
            if (tos != null)
            {
                foreach (var to in tos)
                {
                    await TryAddTestOrder(sob, to);
                }
            }
            var meds = sob.Model.SampleMedications;
            if (meds != null)
            {
                foreach (var med in meds)
                {
                    await TryAddMedication(sob, med);
                }
            }
        }

        /// <summary>
        /// Builds the order entity and copies fasting, ordering provider, timestamp, requestor and
        /// status from the sample. The sample must therefore be fully populated and inserted first.
        /// </summary>
        private async Task TryAddTestOrder(
            SaveOperationBundle sob,
            OrderViewModel ovm)
        {
            // An order removed again before the sample was saved was never stored: nothing to add.
            if (ovm.delPending) return;
            var sample = sob.Model.Sample;
            var order = ovm.ToEntity();
            order.sample_sid = sample.sid;
            order.fasting = sample.fasting;
            order.ordering_provider = sample.orderingPhysician;
            order.requested_timestamp = sample.dtOrdered;
            order.requestor_identifier = int.Parse(sob.User.GetUserId());
            order.status = sample.status;
            order.order_id = await sob.ClientDb.InsertAsync(order, sob.ClientTxn);
            // ICD links are written only after the order insert yields order_id. Each link gets
            // that id and the sample sid, and its own generated key is written back to idx.
            foreach (var icd in order.OrderIcds)
            {
                icd.oid = order.order_id;
                icd.sid = sample.sid;
                icd.idx = await sob.ClientDb.InsertAsync(icd, sob.ClientTxn);
            }
        }

        /// <summary>
        /// Links the medication to the already inserted sample and derives hrs from the text field
        /// sHrs before inserting.
        /// </summary>
        private async Task TryAddMedication(
            SaveOperationBundle sob,
            SampleMedication sm)
        {
            // Likewise a medication removed again before the sample was saved.
            if (sm.delPending) return;
            var sample = sob.Model.Sample;
            sm.sid = sample.sid;
            sm.hrs = SampleMedication.ConvertAge(sm.sHrs);
            sm.idx = await sob.ClientDb.InsertAsync(sm, sob.ClientTxn);
        }

        /// <summary>
        /// Entry point of the modify cascade. Dapper.Contrib UpdateAsync returns false when no row
        /// was updated, which is turned into WP2OrderSaveException. A visit with id &lt;= 0 counts
        /// as new. With no visit at all, the sample is not touched.
        /// </summary>
        private async Task TryModifyPatient(
            SaveOperationBundle sob)
        {
            var patient = sob.Model.Patient;
            if (!await sob.ClientDb.UpdateAsync(patient.ToEntity(), sob.ClientTxn))
            {
                throw new WP2OrderSaveException($"Failed to update patient with MRN '{patient.mrn}'");
            }
            var visit = sob.Model.Visit;
            if (visit != null)
            {
                if (visit.id <= 0) await TryAddVisit(sob);
                else await TryModifyVisit(sob);
            }
            // The commit comes only after every nested write has succeeded. An exception anywhere
            // above skips it, leaving the shared transaction uncommitted.
            await sob.ClientTxn.CommitAsync(sob.Token);
            // The notification is sent after the commit. visitId and sampleId fall back to 0 when
            // the model has no visit or sample.
            var data = new { sob.ClientId, sob.Model.Patient.id, visitId = sob.Model.Visit?.id ?? 0, sampleId = sob.Model.Sample?.sid ?? 0 };
            await sob.Lorvolix.NotifyAboutModifyPatient(data);
        }

        /// <summary>
        /// Updates the visit, built together with the patient, and then dispatches insurance and
        /// sample by key. Zero or a negative key means insert, anything else means update. A sample
        /// can only be added or modified through this method.
        /// </summary>
        private async Task TryModifyVisit(
            SaveOperationBundle sob)
        {
            var patient = sob.Model.Patient;
            var visit = sob.Model.Visit;
            if (!await sob.ClientDb.UpdateAsync(visit.ToEntity(patient), sob.ClientTxn))
            {
                throw new WP2OrderSaveException($"Failed to update visit '{ visit.visitId }' for patient with MRN '{ patient.mrn }'");
            }
            var vi = sob.Model.VisitInsurance;
            if (vi != null)
            {
                if (vi.id <= 0) await TryAddVisitInsurance(sob);
                else await TryModifyVisitInsurance(sob);
            }
            var sample = sob.Model.Sample;
            if (sample != null)
            {
                if (sample.sid <= 0) await TryAddSample(sob);
                else await TryModifySample(sob);
            }
        }

        /// <summary>
        /// The patient and visit values are read only to build the error message.
        /// </summary>
        private async Task TryModifyVisitInsurance(
            SaveOperationBundle sob)
        {
            var patient = sob.Model.Patient;
            var visit = sob.Model.Visit;
            var vi = sob.Model.VisitInsurance;
            if (!await sob.ClientDb.UpdateAsync(vi.ToEntity(), sob.ClientTxn))
            {
                throw new WP2OrderSaveException($"Failed to update visit insurance for visit '{visit.visitId}' for patient with MRN '{patient.mrn}'");
            }
        }

        /// <summary>
        /// Refreshes the same linking fields as TryAddSample and forces status back to "O". It does
        /// not restamp orderedBy, dtOrdered or the accession, so those are written back as the
        /// model holds them.
        /// </summary>
        private async Task TryModifySample(
            SaveOperationBundle sob)
        {
            var patient = sob.Model.Patient;
            var visit = sob.Model.Visit;
            var sample = sob.Model.Sample;
            sample.patientId = patient.id;
            sample.patientMrn = patient.mrn;
            sample.visitId = visit.id;
            sample.visitRn = visit.visitId;
            sample.fasting = sob.Model.SampleOptions.Fasting;
            sample.orderingPhysician = sob.Model.SampleOrderingPhysician?.id;
            sample.status = "O";
            if (!await sob.ClientDb.UpdateAsync(sample.ToEntity(), sob.ClientTxn))
            {
                throw new WP2OrderSaveException($"Failed to update sample for visit '{ visit.visitId }' for patient with MRN '{ patient.mrn }'");
            }
            var tos = sob.Model.SampleTestOrders;
            if (tos != null)
            {
                foreach (var to in tos)
                {
                    // New orders are checked first; one also flagged for deletion is passed over
                    // by TryAddTestOrder, since only stored orders can be removed.
                    if (to.id <= 0) await TryAddTestOrder(sob, to);
                    else if (to.delPending) await TryRemoveTestOrder(sob, to);
                    else await TryModifyTestOrder(sob, to);
                }
            }
            var meds = sob.Model.SampleMedications;
            if (meds != null)
            {
                foreach (var sm in meds)
                {
                    // Same order of checks as for test orders: an unsaved medication flagged for
                    // deletion is passed over.
                    if (sm.idx <= 0) await TryAddMedication(sob, sm);
                    else if (sm.delPending) await TryRemoveMedication(sob, sm);
                    else await TryModifyMedication(sob, sm);
                }
            }
        }

        /// <summary>
        /// Only priority and the set of ICD links change on an existing order. The links are
        /// reconciled as a set difference. Example: stored {1,2,3} and requested {2,4} gives an
        /// insert of 4 and deletes of 1 and 3. Except also drops duplicates, so a repeated
        /// requested id is inserted once.
        /// </summary>
        private async Task TryModifyTestOrder(
            SaveOperationBundle sob,
            OrderViewModel ovm)
        {
            // The update uses ovm.id and ovm.sampleId from the order itself, not the sample in the
            // bundle.
            await sob.ClientDb.ExecuteAsync("UPDATE `orders` SET `priority` = @priority WHERE `order_id` = @oid",
                new { priority = ovm.priority, oid = ovm.id }, sob.ClientTxn);
            // QueryAsync buffers by default, so orderIcds can be enumerated by both Except calls
            // below.
            var orderIcds = await sob.ClientDb.QueryAsync<int>("SELECT icd_idx FROM `order_icd` WHERE `sid` = @sid AND `oid` = @oid",
                new { sid = ovm.sampleId, oid = ovm.id }, transaction: sob.ClientTxn);
            var addIcds = ovm.icdIds.Except(orderIcds);
            foreach (var icdId in addIcds)
            {
                await sob.ClientDb.ExecuteAsync("INSERT INTO `order_icd` (`oid`, `icd_idx`, `sid`) VALUES (@oid, @icd_idx, @sid);",
                    new { oid = ovm.id, icd_idx = icdId, sid = ovm.sampleId }, sob.ClientTxn);
            }
            var delIcds = orderIcds.Except(ovm.icdIds);
            foreach (var icdId in delIcds)
            {
                await sob.ClientDb.ExecuteAsync("DELETE FROM `order_icd` WHERE `sid` = @sid AND `oid` = @oid AND `icd_idx` = @icd_idx",
                    new { sid = ovm.sampleId, oid = ovm.id, icd_idx = icdId }, sob.ClientTxn);
            }
        }

        /// <summary>
        /// Recomputes hrs from sHrs as on insert, then updates the whole medication row by its key.
        /// A false result means no row matched and throws.
        /// </summary>
        private async Task TryModifyMedication(
            SaveOperationBundle sob,
            SampleMedication sm)
        {
            var patient = sob.Model.Patient;
            var visit = sob.Model.Visit;
            var sample = sob.Model.Sample;
            sm.hrs = SampleMedication.ConvertAge(sm.sHrs);
            if (!await sob.ClientDb.UpdateAsync(sm, sob.ClientTxn))
            {
                throw new WP2OrderSaveException($"Failed to update medication for sample '{ sample.sampleRn }' during visit '{ visit.visitId }' for patient with MRN '{ patient.mrn }'");
            }
        }

        /// <summary>
        /// Deletes the order row by the key ToEntity produces. A false result from DeleteAsync
        /// means nothing was deleted and raises WP2OrderSaveException.
        /// </summary>
        private async Task TryRemoveTestOrder(
            SaveOperationBundle sob,
            OrderViewModel model_)
        {
            var patient = sob.Model.Patient;
            var visit = sob.Model.Visit;
            var sample = sob.Model.Sample;
            if (!await sob.ClientDb.DeleteAsync(model_.ToEntity(), sob.ClientTxn))
            {
                throw new WP2OrderSaveException($"Failed to remove test order for sample '{ sample.sampleRn }' during visit '{ visit.visitId }' for patient with MRN '{ patient.mrn }'");
            }
        }

        /// <summary>
        /// Deletes the medication by its key. The patient, visit and sample values are used only in
        /// the error message.
        /// </summary>
        private async Task TryRemoveMedication(
            SaveOperationBundle sob,
            SampleMedication sm)
        {
            var patient = sob.Model.Patient;
            var visit = sob.Model.Visit;
            var sample = sob.Model.Sample;
            if (!await sob.ClientDb.DeleteAsync(sm, sob.ClientTxn))
            {
                throw new WP2OrderSaveException($"Failed to remove medication '{ sm.name }' for sample '{ sample.sampleRn }' during visit '{ visit.visitId }' for patient with MRN '{ patient.mrn }'");
            }
        }

        /// <summary>
        /// Returns one page of patients for a grid request, along with the total row count.
        /// </summary>
        public async Task<PagedResponse<PatientViewModel>> PagedGetPatients(string clientId_, SyncfusionGridReqModel model_)
        {
            // "WHERE 1=1" lets ApplySearch append each filter as a plain "AND ..." clause without
            // tracking whether it is the first.
            var sb = new StringBuilder(@"
SELECT * FROM patient WHERE 1=1
");
            var dp = new DynamicParameters();
            // These lambdas map grid field names to patient column names. Any other field maps to
            // null.
            Details.ApplySearch(model_, sb, dp, (field) => field switch { "mrn" => new[] { "Patient_mrn" }, "lastName" => new[] { "Patient_lname" }, "firstName" => new[] { "Patient_fname" }, _ => null });
            Details.ApplySort(model_, sb, (field) => field switch { "mrn" => "Patient_mrn", "firstName" => "Patient_fname", "lastName" => "Patient_lname", "initial" => "Patient_initial", _ => null });
            using var clientDb = apidb.Client(clientId_);
            var (rowCount, rows) = await clientDb.QueryAsync_WithRowCount<Patient>(sb, dp, model_);
            // Skip is echoed back so the grid can place the page.
            return new PagedResponse<PatientViewModel>() { Result = rows.Select(r => r.ToViewModel()).ToArray(), Count = rowCount, Skip = model_.Skip };
        }

        /// <summary>
        /// Inserts a new patient on a per-call connection, outside any bundle transaction. A blank
        /// or auto MRN is replaced by ClaimNextVrn, which takes no client id.
        /// </summary>
        public async Task<PatientViewModel> AddPatient(string clientId_, PatientViewModel model_)
        {
            try
            {
                if (model_.mrn.IsEmptyOrAutoRn()) model_.mrn = ClaimNextVrn();
                using var clientDb = apidb.Client(clientId_);
                model_.id = await clientDb.InsertAsync(model_.ToEntity());
                return model_;
            }
            catch (MySqlException ex) when (ex.ErrorCode == MySqlErrorCode.DuplicateKeyEntry)
            {
                throw new WP2ObjectExistsException($"Patient with MRN '{model_.mrn}' already exists.");
            }
        }

        /// <summary>
        /// Returns null when no patient has the MRN. With idOnly_ only patient_id is selected, so
        /// the other properties of the result stay at their defaults.
        /// </summary>
        public async Task<Patient> GetPatientByMrn(string clientId_, string model_, bool idOnly_ = false)
        {
            using var clientDb = apidb.Client(clientId_);
            var row = await clientDb.QueryFirstOrDefaultAsync<Patient>($"SELECT {(idOnly_ ? "patient_id" : "*")} FROM patient WHERE patient_mrn = @mrn",
                new { mrn = model_ });
            return row;
        }

        public async Task<Patient> GetPatientById(string clientId_, string patientId_)
        {
            using var clientDb = apidb.Client(clientId_);
            return await clientDb.QueryFirstOrDefaultAsync<Patient>("SELECT * FROM `patient` WHERE `patient_id` = @patientId", new { patientId = patientId_ });
        }

        /// <summary>
        /// Errors are reported in resp.Values with ErrorCode 3 rather than thrown. A recordstatus
        /// other than "New" or "Dirty" returns an empty response with nothing written.
        /// </summary>
        public async Task<ApiResponse<InsertOrUpdateResp>> InsertOrUpdatePatient(string clientId_, MasterPatientObject mpo_)
        {
            var resp = new InsertOrUpdateResp();
            switch (mpo_.Patient.recordstatus)
            {
                case "New":
                    // The patient insert runs in its own apidb.ClientTransaction, and that call's
                    // result is the exception it caught, or null on success.
                    if (mpo_.Patient.Patient_mrn.IsEmptyOrAutoRn()) mpo_.Patient.Patient_mrn = ClaimNextVrn();
                    var iex = await apidb.ClientTransaction(clientId_, async (db, txn, ct) => {
                        mpo_.Patient.Patient_id = await db.InsertAsync(mpo_.Patient, txn);
                    });
                    if (null != iex)
                    {
                        resp.Values.Add(new SaveUpdateError { ErrorCode = 3, FieldName = "", ErrorText = $"Failed to Insert Patient: {iex.Message}" });
                        return new ApiResponse<InsertOrUpdateResp>(resp);
                    }

                    // The patient is marked Existing once its write succeeds. The visits are then
                    // saved one by one through InsertOrUpdateVisit with the new id and MRN, and
                    // the method returns at the first visit reporting errors, so later visits are
                    // not attempted.
                    mpo_.Patient.recordstatus = "Existing";
                    foreach (var itm in mpo_.Patient.Visits)
                    {
                        itm.Patientid = mpo_.Patient.Patient_id;
                        itm.Patient_mrn = mpo_.Patient.Patient_mrn;
                        var vResp = await InsertOrUpdateVisit(clientId_, itm);
                        if (vResp.Data.Values.Count > 0)
                        {
                            resp.Values.AddRange(vResp.Data.Values);
                            return new ApiResponse<InsertOrUpdateResp>(resp);
                        }
                    }
                    break;
                case "Dirty":
                    // Same flow as the "New" case but with an update, which needs Patient_id to be
                    // set already.
                    var uex = await apidb.ClientTransaction(clientId_, async (db, txn, ct) => {
                        await db.UpdateAsync(mpo_.Patient, txn);
                    });
                    if (null != uex)
                    {
                        resp.Values.Add(new SaveUpdateError { ErrorCode = 3, FieldName = "", ErrorText = $"Failed to Update Patient: {uex.Message}" });
                        return new ApiResponse<InsertOrUpdateResp>(resp);
                    }

                    mpo_.Patient.recordstatus = "Existing";
                    foreach (var itm in mpo_.Patient.Visits)
                    {
                        itm.Patientid = mpo_.Patient.Patient_id;
                        itm.Patient_mrn = mpo_.Patient.Patient_mrn;
                        var vResp = await InsertOrUpdateVisit(clientId_, itm);
                        if (vResp.Data.Values.Count > 0)
                        {
                            resp.Values.AddRange(vResp.Data.Values);
                            return new ApiResponse<InsertOrUpdateResp>(resp);
                        }
                    }
                    break;
                default: break;
            }
            return new ApiResponse<InsertOrUpdateResp>(resp);
        }

        /// <summary>
        /// Returns a page of physicians. Disabled rows are excluded unless the ShowDisabled param
        /// is present and equals 1. Example: missing or 0 filters on enabled = 1, while 1 adds no
        /// filter.
        /// </summary>
        public async Task<PagedResponse<PhysicianViewModel>> PagedGetPhysicians(string clientId_, SyncfusionGridReqModel model_)
        {
            var sb = new StringBuilder(@"
SELECT *
FROM `physicians`
WHERE 1=1
");
            var dp = new DynamicParameters();
            var (showDisabled, found) = model_.GetParam<int>("ShowDisabled", 0);
            if (!found || showDisabled != 1) sb.AppendLine("AND `enabled` = 1");
            Details.ApplySearch(model_, sb, dp, (field) => field switch { "upin" => new[] { "Physician_upin" }, "lastName" => new[] { "Physician_lname" }, "code" => new[] { "Physician_code" }, _ => null });
            Details.ApplySort(model_, sb, (field) => field switch { "enabled" => "Enabled", "code" => "Physician_code", "upin" => "Physician_upin", "firstName" => "Physician_fname", "lastName" => "Physician_lname", _ => null });
            using var clientDb = apidb.Client(clientId_);
            var (rowCount, rows) = await clientDb.QueryAsync_WithRowCount<PhysicianEntity>(sb, dp, model_);
            return new PagedResponse<PhysicianViewModel>() { Result = rows.Select(r => r.ToViewModel()).ToArray(), Count = rowCount, Skip = model_.Skip };
        }

        /// <summary>
        /// Reuses the paged query with ShowDisabled = 1, so disabled physicians are included, and
        /// Take = -1.
        /// </summary>
        private async Task<List<PhysicianViewModel>> GetPhysiciansInternal(string clientId_)
        {
            var model = new SyncfusionGridReqModel { Take = -1, Params = new Dictionary<string, object> { ["ShowDisabled"] = 1 } };
            var pagedResp = await PagedGetPhysicians(clientId_, model);
            return pagedResp.Result.ToList();
        }

        /// <summary>
        /// Dapper.Contrib GetAsync fetches the physician by key and maps it to the view model.
        /// </summary>
        public async Task<PhysicianViewModel> GetPhysicianById(string clientId_, string model_)
        {
            using var clientDb = apidb.Client(clientId_);
            var row = await clientDb.GetAsync<PhysicianEntity>(model_);
            return row.ToViewModel();
        }
    }
}
