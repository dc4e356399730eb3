/*
 * Converts visits and their insurance between screen models and table entities in both directions.
 * The visit view model carries no patient keys, record status or samples, so ToEntity takes the
 * patient as a separate argument and leaves status to the save. Insurance converts one to one by
 * name, with id standing for idx. Every conversion returns null for a null input, so a missing
 * insurance stays null through a round trip.
 */
using System;

namespace WebPortal.Types
{
    /// <summary>
    /// Screen model for a visit; insurance is filled only by the reads that join it.
    /// </summary>
    public class VisitViewModel
    {
        /// <summary>
        /// id carries Visit.Idx, the table key.
        /// </summary>
        public int id { get; set; }
        public string visitId { get; set; }
        public DateTime admitted { get; set; }
        public string heightUnits { get; set; }
        public string height { get; set; }
        public string weightUnits { get; set; }
        public string weight { get; set; }
        public string room { get; set; }
        public string ward { get; set; }
        public int? billingCode { get; set; }
        /// <summary>
        /// Null unless the source entity had VisitInsurance loaded, as
        /// PagedGetVisitWithInsuranceByPk does.
        /// </summary>
        public VisitInsuranceViewModel insurance { get; set; }
    }

    /// <summary>
    /// Screen model for a visit's insurance, with the column names of VisitInsurance.
    /// </summary>
    public class VisitInsuranceViewModel
    {
        /// <summary>
        /// id carries VisitInsurance.idx, and visit carries the parent Visit.Idx.
        /// </summary>
        public int id { get; set; }
        public int visit { get; set; }
        public string glastname { get; set; }
        public string gfirstname { get; set; }
        public string gmi { get; set; }
        public string gaddr1 { get; set; }
        public string gaddr2 { get; set; }
        public string gcity { get; set; }
        public string gstate { get; set; }
        public string gzip { get; set; }
        public string grelationship { get; set; }
        public bool workmanscomp { get; set; }
        public int? pinsid { get; set; }
        public string pgroupnumber { get; set; }
        public string pplancode { get; set; }
        public string ppolicynumber { get; set; }
        public string pfirstname { get; set; }
        public string plastname { get; set; }
        public string pmi { get; set; }
        public string prelationship { get; set; }
        public int? sinsid { get; set; }
        public string sgroupnumber { get; set; }
        public string splancode { get; set; }
        public string spolicynumber { get; set; }
        public string sfirstname { get; set; }
        public string slastname { get; set; }
        public string smi { get; set; }
        public string srelationship { get; set; }
    }

    /// <summary>
    /// Grid request for the visits of one patient.
    /// </summary>
    public class VisitListReqModel : SyncfusionGridReqModel
    {
    }

    public static class VisitModelExtensions
    {
        /// <summary>
        /// Returns null for a null model. The visit takes the patient's id and MRN.
        /// </summary>
        public static Visit ToEntity(this VisitViewModel model_, PatientViewModel patient_)
        {
            // Only model_ is checked. patient_ is read for its id and mrn, so it must be non-null
            // whenever model_ is.
            if (model_ == null)
                return null;

            // The result keeps the defaults: recordstatus New, empty Samples and no insurance,
            // whatever id holds, and callers attach those. Text fields pass through EmptyAsNull
            // and the billing code through ZeroAsNull before storage.
            return new Visit
            {
                Idx = model_.id,
                Visitid = model_.visitId,
                Patientid = patient_.id,
                Patient_mrn = patient_.mrn,
                Admitdatetime = model_.admitted,
                HeightUnits = model_.heightUnits.EmptyAsNull(),
                Height = model_.height.EmptyAsNull(),
                WeightUnits = model_.weightUnits.EmptyAsNull(),
                Weight = model_.weight.EmptyAsNull(),
                Room = model_.room.EmptyAsNull(),
                Ward = model_.ward.EmptyAsNull(),
                BillingCode = model_.billingCode.ZeroAsNull(),
            };
        }

        public static VisitInsurance ToEntity(this VisitInsuranceViewModel model_)
        {
            // Null in gives null out, so a visit without insurance converts without a check.
            if (model_ == null)
                return null;

            // Fields are copied unchanged, blanks included, unlike the visit's text fields.
            // recordstatus stays New, and visit keeps the model's value until InsertOrUpdateVisit
            // overwrites it with the visit key.
            return new VisitInsurance
            {
                idx = model_.id, visit = model_.visit,
                glastname = model_.glastname, gfirstname = model_.gfirstname, gmi = model_.gmi,
                gaddr1 = model_.gaddr1, gaddr2 = model_.gaddr2, gcity = model_.gcity, gstate = model_.gstate, gzip = model_.gzip,
                grelationship = model_.grelationship, workmanscomp = model_.workmanscomp,
                pinsid = model_.pinsid, pgroupnumber = model_.pgroupnumber, pplancode = model_.pplancode, ppolicynumber = model_.ppolicynumber,
                pfirstname = model_.pfirstname, plastname = model_.plastname, pmi = model_.pmi, prelationship = model_.prelationship,
                sinsid = model_.sinsid, sgroupnumber = model_.sgroupnumber, splancode = model_.splancode, spolicynumber = model_.spolicynumber,
                sfirstname = model_.sfirstname, slastname = model_.slastname, smi = model_.smi, srelationship = model_.srelationship,
            };
        }
    }

    public static class VisitEntityExtensions
    {
        /// <summary>
        /// Drops Patientid, Patient_mrn, recordstatus and Samples, which the view model has no
        /// fields for.
        /// </summary>
        public static VisitViewModel ToViewModel(this Visit entity_)
        {
            if (entity_ == null)
                return null;

            // Insurance goes through the null-returning overload below, so a visit read without
            // its insurance gets a null insurance.
            return new VisitViewModel
            {
                id = entity_.Idx,
                visitId = entity_.Visitid,
                admitted = entity_.Admitdatetime,
                heightUnits = entity_.HeightUnits,
                height = entity_.Height,
                weightUnits = entity_.WeightUnits,
                weight = entity_.Weight,
                room = entity_.Room,
                ward = entity_.Ward,
                billingCode = entity_.BillingCode,
                insurance = entity_.VisitInsurance.ToViewModel(),
            };
        }

        /// <summary>
        /// The mirror of ToEntity: idx becomes id, and every other column keeps its name.
        /// </summary>
        public static VisitInsuranceViewModel ToViewModel(this VisitInsurance entity_)
        {
            if (entity_ == null)
                return null;

            return new VisitInsuranceViewModel
            {
                id = entity_.idx, visit = entity_.visit,
                glastname = entity_.glastname, gfirstname = entity_.gfirstname, gmi = entity_.gmi,
                gaddr1 = entity_.gaddr1, gaddr2 = entity_.gaddr2, gcity = entity_.gcity, gstate = entity_.gstate, gzip = entity_.gzip,
                grelationship = entity_.grelationship, workmanscomp = entity_.workmanscomp,
                pinsid = entity_.pinsid, pgroupnumber = entity_.pgroupnumber, pplancode = entity_.pplancode, ppolicynumber = entity_.ppolicynumber,
                pfirstname = entity_.pfirstname, plastname = entity_.plastname, pmi = entity_.pmi, prelationship = entity_.prelationship,
                sinsid = entity_.sinsid, sgroupnumber = entity_.sgroupnumber, splancode = entity_.splancode, spolicynumber = entity_.spolicynumber,
                sfirstname = entity_.sfirstname, slastname = entity_.slastname, smi = entity_.smi, srelationship = entity_.srelationship,
            };
        }
    }
}
