/*
 * Maps a patient row through Dapper.Contrib and diffs one Patient against another into a
 * DiffContextContainer, then walks into visits that share an Idx. PatientComparer keys on
 * Patient_id. Its modification mode counts two patients as equal only when a demographic, contact
 * or physician field differs, and DiffTo and Intersect use this to find changed records. FullName,
 * lastmodified, recordstatus and Visits are excluded from writes.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Data;
using Dapper.Contrib.Extensions;

namespace WebPortal.Types
{
    [Table("patient")]
    public class Patient
    {
        [Write(false)]
        public static PatientComparer DefaultComparer { get; } = new PatientComparer(false);
        [Write(false)]
        public static PatientComparer ModificationComparer { get; } = new PatientComparer(true);

        [Key]
        public int Patient_id { get; set; }
        public string Patient_mrn { get; set; }
        public string Patient_ssn { get; set; }
        public DateTime? Patient_dob { get; set; }
        public string Patient_sex { get; set; }
        public string Patient_maiden { get; set; }
        public string Patient_lname { get; set; }
        public string Patient_fname { get; set; }
        public string Patient_initial { get; set; }
        public string Patient_race { get; set; }
        public string Patient_ethnicity { get; set; }
        public string Addr1 { get; set; }
        public string Addr2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public string Country { get; set; }
        public string Homephone { get; set; }
        public string Workphone { get; set; }
        public string Cellphone { get; set; }
        public string Email { get; set; }
        public string Island { get; set; }

        public int? primary_physician { get; set; }

        [Write(false)]
        public string FullName
        {
            // Joins last name, a comma and first name, and adds the initial only when it is
            // non-empty. "A", "B", "C" gives "A, B C"; a null initial gives "A, B". Null names
            // join as empty text.
            get => Patient_lname + ", " + Patient_fname + (Patient_initial?.Length > 0 ? " " + Patient_initial : string.Empty);
        }

        [Write(false)]
        public DateTime lastmodified { get; set; } = DateTime.UtcNow;

        /// <summary>
        /// DiffTo treats a patient still marked "New" as an addition, not a modification.
        /// </summary>
        [Write(false)]
        public string recordstatus { get; set; } = "New";

        [Write(false)]
        public List<Visit> Visits { get; set; } = new List<Visit>();

        /// <summary>
        /// Steps run in order: the patient record is checked (only in ThisInstance mode), then the
        /// visit lists are compared, then each visit pair sharing an Idx is diffed in Tree mode.
        /// Visits are tagged with this.Patient_id.
        /// </summary>
        public void DiffTo(Patient other, DiffContextContainer dcc, eDiffMode invokedFrom)
        {
            if (invokedFrom == eDiffMode.ThisInstance)
            {
                if (this.recordstatus == "New")
                {
                    // A "New" patient is recorded as an addition of other, tagged -1 instead of a
                    // Patient_id, and no field comparison is made.
                    dcc.Additions.Add(DiffContext.Make(other, -1, "Patient Addition"));
                }
                else
                {
                    if (Patient.ModificationComparer.Equals(this, other))
                    {
                        dcc.Modifications.Add(DiffContext.Make(other, this.Patient_id, "Patient Modification"));
                    }
                }
            }

            // Visits in other that are absent from this under Visit.DefaultComparer are additions.
            // Those in this but absent from other are deletions. Intersect under the modification
            // comparer gives the modifications. Except and Intersect yield each distinct match
            // once.
            dcc.Additions.AddRange(other.Visits.Except(this.Visits, Visit.DefaultComparer).Select(itm => DiffContext.Make(itm, this.Patient_id, "Visit Additions")));
            dcc.Deletions.AddRange(this.Visits.Except(other.Visits, Visit.DefaultComparer).Select(itm => DiffContext.Make(itm, this.Patient_id, "Visit Deletions")));
            dcc.Modifications.AddRange(other.Visits.Intersect(this.Visits, Visit.ModificationComparer).Select(itm => DiffContext.Make(itm, this.Patient_id, "Visit Modifications")));

            // Pairs each visit of this with each visit of other of equal Idx. A visit present on
            // only one side gets no nested diff, and a repeated Idx is diffed once per match.
            foreach (var newVisit in this.Visits)
            {
                foreach (var oldVisit in other.Visits)
                {
                    if (newVisit.Idx != oldVisit.Idx) continue;
                    newVisit.DiffTo(oldVisit, dcc, eDiffMode.Tree);
                }
            }
        }
    }

    public class PatientComparer : IEqualityComparer<Patient>
    {

        private readonly bool IsModificationComparer;

        public PatientComparer(bool isModificationComparer_ = false)
        {
            IsModificationComparer = isModificationComparer_;
        }

        /// <summary>
        /// A null side or a differing Patient_id gives false. Any differing listed field gives
        /// true. Identical fields give true only for the default comparer. Strings compare by exact
        /// value, so null and empty differ, as do values that differ only in case. lastmodified,
        /// recordstatus and Visits are not compared.
        /// </summary>
        public bool Equals(Patient x, Patient y)
        {
            if (x == null || y == null)
                return false;

            if (x.Patient_id != y.Patient_id)
                return false;

            if (x.Patient_mrn != y.Patient_mrn)
                return true;

            if (x.Patient_ssn != y.Patient_ssn)
                return true;

            if (x.Patient_dob != y.Patient_dob)
                return true;

            if (x.Patient_sex != y.Patient_sex)
                return true;

            if (x.Patient_maiden != y.Patient_maiden)
                return true;

            if (x.Patient_lname != y.Patient_lname)
                return true;

            if (x.Patient_fname != y.Patient_fname)
                return true;

            if (x.Patient_initial != y.Patient_initial)
                return true;

            if (x.Patient_race != y.Patient_race)
                return true;

            if (x.Patient_ethnicity != y.Patient_ethnicity)
                return true;

            if (x.Addr1 != y.Addr1)
                return true;

            if (x.Addr2 != y.Addr2)
                return true;

            if (x.City != y.City)
                return true;

            if (x.State != y.State)
                return true;

            if (x.Zip != y.Zip)
                return true;

            if (x.Country != y.Country)
                return true;

            if (x.Homephone != y.Homephone)
                return true;

            if (x.Workphone != y.Workphone)
                return true;

            if (x.Cellphone != y.Cellphone)
                return true;

            if (x.Island != y.Island)
                return true;

            if (x.Email != y.Email)
                return true;

            if (x.primary_physician != y.primary_physician)
                return true;

            return IsModificationComparer == false;
        }

        /// <summary>
        /// Hashes Patient_id alone, in line with the id check that comes first in Equals.
        /// </summary>
        public int GetHashCode(Patient obj)
        {
            if (obj == null)
                return 0;

            int hash = 17;

            hash = hash * 23 + obj.Patient_id.GetHashCode();

            return hash;
        }

    }
}
