using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dapper;
using Dapper.Contrib.Extensions;
using Newtonsoft.Json.Linq;
using WebPortal.Service.Extensions;
using WebPortal.Types;
using xLab.Types;

namespace WebPortal.Services
{
    /// <summary>
    /// What xLab holds for a patient refresh: the patient, and the visit with its insurance and
    /// the sample asked for.
    /// </summary>
    public class xLabMasterPatient
    {
        public PatientDtoType Patient { get; set; }
        public VisitDtoType Visit { get; set; }
    }

    public partial class ApiService
    {
        #region xLab patient sync

        /// <summary>
        /// Reads from xLab the patient PatientMrn, the visit VisitId with its insurance, and the
        /// sample Accno; a part xLab does not have stays null.
        /// </summary>
        public async Task<xLabMasterPatient> xLab_ReadMasterPatient(JToken dto_)
        {
            var visitId = dto_.Value<string>("VisitId");
            using var xlabDb = apidb.xLab;
            var master = new xLabMasterPatient
            {
                Patient = await xlabDb.QueryFirstOrDefaultAsync<PatientDtoType>("SELECT * FROM `patient` WHERE `pt_mrn` = @mrn", new { mrn = dto_.Value<string>("PatientMrn") }),
                Visit = await xlabDb.QueryFirstOrDefaultAsync<VisitDtoType>("SELECT * FROM `visit` WHERE `v_id` = @visitId", new { visitId }),
            };
            if (master.Visit != null)
            {
                master.Visit.VisitInsurance = await xlabDb.QueryFirstOrDefaultAsync<VisitInsuranceDtoType>("SELECT * FROM `visitins` WHERE `vins_vid` = @visitId", new { visitId });
                master.Visit.sample = await xlabDb.QueryFirstOrDefaultAsync<SampleDtoType>("SELECT * FROM `samples` WHERE `s_accno` = @accno", new { accno = dto_.Value<string>("Accno") });
            }
            return master;
        }

        /// <summary>
        /// Reads the portal's patient with, when their keys are above 0, the visit (and its
        /// insurance) and the sample, all marked Existing so that saving them again changes nothing.
        /// </summary>
        public async Task<ApiResponse<CreateMasterPatientResp>> xLab_ReadMasterPatient(string clientId_, int patientId_, int visitIdx_, int sampleIdx_)
        {
            var resp = new CreateMasterPatientResp();
            var mpo = resp.MasterPatientObject;
            using var clientDb = apidb.Client(clientId_);
            mpo.Patient = await clientDb.GetAsync<Patient>(patientId_);
            mpo.Patient.recordstatus = RecordStatus.Existing;
            if (visitIdx_ > 0)
            {
                mpo.Visit = await clientDb.GetAsync<Visit>(visitIdx_);
                mpo.Visit.recordstatus = RecordStatus.Existing;
                mpo.VisitInsurance = await clientDb.QueryFirstOrDefaultAsync<VisitInsurance>("SELECT * FROM `visitinsurance` WHERE `visit` = @visit", new { visit = visitIdx_ });
                if (mpo.VisitInsurance != null) mpo.VisitInsurance.recordstatus = RecordStatus.Existing;
                mpo.Visit.VisitInsurance = mpo.VisitInsurance;
                mpo.Patient.Visits.Add(mpo.Visit);
                if (sampleIdx_ > 0)
                {
                    mpo.Sample = await clientDb.GetAsync<Sample>(sampleIdx_);
                    mpo.Sample.recordstatus = RecordStatus.Existing;
                    mpo.Visit.Samples.Add(mpo.Sample);
                }
            }
            return new ApiResponse<CreateMasterPatientResp>(resp);
        }

        public Task<ApiResponse<InsertOrUpdateResp>> xLab_CreateNewWpPatient(JToken dto_, xLabMasterPatient xlab_, MasterPatientObject mpo_)
            => xLab_CopyToWpPatient(dto_, xlab_, mpo_);

        public Task<ApiResponse<InsertOrUpdateResp>> xLab_UpdatewpPatientFromxLab(JToken dto_, xLabMasterPatient xlab_, MasterPatientObject mpo_)
            => xLab_CopyToWpPatient(dto_, xlab_, mpo_);

        /// <summary>
        /// Copies xLab's patient, visit, insurance and sample onto the portal's tree in mpo_:
        /// a part the portal lacks is created ("New"), one it has is overwritten ("Dirty"). The
        /// visit and sample are the tree's first ones. An unknown patient is an error.
        /// </summary>
        private async Task<ApiResponse<InsertOrUpdateResp>> xLab_CopyToWpPatient(JToken dto_, xLabMasterPatient xlab_, MasterPatientObject mpo_)
        {
            var resp = new InsertOrUpdateResp();
            if (xlab_.Patient == null)
            {
                resp.Values.Add(new SaveUpdateError { ErrorCode = 4, FieldName = "PatientMrn", ErrorText = $"Patient '{dto_.Value<string>("PatientMrn")}' not found in xLab" });
                return new ApiResponse<InsertOrUpdateResp>(resp);
            }

            var race = await xLab_CodeMapper("SELECT `sr_idx`, `sr_code` FROM `racestatic`");
            var ethnicity = await xLab_CodeMapper("SELECT `e_idx`, `e_code` FROM `ethnicgroup`");
            var relationship = await xLab_CodeMapper("SELECT `rel_id`, `rel_code` FROM `relationships`");

            T Take<T>(T existing_, Func<T> create_, Action<T, string> mark_)
            {
                if (existing_ == null) return create_();
                mark_(existing_, RecordStatus.Dirty);
                return existing_;
            }

            mpo_.Patient = Take(mpo_.Patient, () => new Patient(), (p, s) => p.recordstatus = s);
            xlab_.Patient.ToWebPortalType(mpo_.Patient, race, ethnicity);

            if (xlab_.Visit != null)
            {
                mpo_.Visit = Take(mpo_.Patient.Visits.FirstOrDefault(), () => { var v = new Visit(); mpo_.Patient.Visits.Add(v); return v; }, (v, s) => v.recordstatus = s);
                xlab_.Visit.ToWebPortalType(mpo_.Visit);
                if (xlab_.Visit.VisitInsurance != null)
                {
                    mpo_.VisitInsurance = mpo_.Visit.VisitInsurance = Take(mpo_.Visit.VisitInsurance, () => new VisitInsurance(), (vi, s) => vi.recordstatus = s);
                    xlab_.Visit.VisitInsurance.ToWebPortalType(mpo_.VisitInsurance, relationship);
                }
                if (xlab_.Visit.sample != null)
                {
                    mpo_.Sample = Take(mpo_.Visit.Samples.FirstOrDefault(), () => { var smp = new Sample(); mpo_.Visit.Samples.Add(smp); return smp; }, (smp, s) => smp.recordstatus = s);
                    xlab_.Visit.sample.ToWebPortalType(mpo_.Sample);
                }
            }
            return new ApiResponse<InsertOrUpdateResp>(resp);
        }

        /// <summary>
        /// Maps an xLab id to its code through an (id, code) table of xLab; an unknown id gives null.
        /// </summary>
        private async Task<Func<int?, string>> xLab_CodeMapper(string sql_)
        {
            using var xlabDb = apidb.xLab;
            var codes = (await xlabDb.QueryAsync<(int id, string code)>(sql_)).ToDictionary(r => r.id, r => r.code);
            return id => id.HasValue && codes.TryGetValue(id.Value, out var code) ? code : null;
        }

        #endregion
    }
}
