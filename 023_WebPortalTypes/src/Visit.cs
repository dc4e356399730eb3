/*
 * Holds a visit row together with its insurance and samples, and compares two visit trees to list
 * what was added, deleted or modified. VisitComparer drives the comparison: an equal Idx is a
 * match, and the modification comparer reports a match only when some stored field differs. DiffTo
 * records everything into a shared DiffContextContainer and recurses into samples through their
 * own DiffTo. VisitInsurance is the child row that is saved with the visit's key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dapper.Contrib.Extensions;

namespace WebPortal.Types
{
    /// <summary>
    /// Row of the visit table. Its insurance and samples are held in memory only.
    /// </summary>
    [Table("visit")]
    public class Visit : IDiff<Visit>
    {
        /// <summary>
        /// [Write(false)] keeps these and the other in-memory members out of Contrib's insert and
        /// update columns.
        /// </summary>
        [Write(false)]
        public static VisitComparer DefaultComparer { get; } = new VisitComparer(false);
        [Write(false)]
        public static VisitComparer ModificationComparer { get; } = new VisitComparer(true);

        [Key]
        public int Idx { get; set; }
        public string Visitid { get; set; }
        public int Patientid { get; set; }
        public string Patient_mrn { get; set; }
        public string HeightUnits { get; set; }
        public string Height { get; set; }
        public string WeightUnits { get; set; }
        public string Weight { get; set; }
        public string Room { get; set; }
        public string Ward { get; set; }
        public DateTime Admitdatetime { get; set; }
        public int? BillingCode { get; set; }

        /// <summary>
        /// The default is New, so a visit built in code is inserted on its first save.
        /// </summary>
        [Write(false)]
        public string recordstatus { get; set; } = RecordStatus.New;

        [Write(false)]
        public VisitInsurance VisitInsurance { get; set; }

        /// <summary>
        /// Starts as an empty list instead of null, so saves and diffs can loop over it without a
        /// check.
        /// </summary>
        [Write(false)]
        public List<Sample> Samples { get; set; } = new List<Sample>();

        /// <summary>
        /// Same pattern as Sample.DiffTo: the visit itself only in ThisInstance mode, an insurance
        /// that only other has, then the samples by Sid, each matching pair recursed into.
        /// </summary>
        public void DiffTo(Visit other, DiffContextContainer dcc, eDiffMode mode)
        {
            // With ModificationComparer, Equals is true only when Idx matches and a stored field
            // differs, so this records other as the modified visit.
            if (mode == eDiffMode.ThisInstance && ModificationComparer.Equals(this, other))
                dcc.Modifications.Add(DiffContext.Make(other, Idx, "Visit Modification"));

            // Only an insurance that other has and this lacks is recorded.
            if (VisitInsurance == null && other.VisitInsurance != null)
                dcc.Additions.Add(DiffContext.Make(other.VisitInsurance, Idx, "VisitInsurance Addition"));

            // Samples of other with no match in this under Sample.DefaultComparer are additions,
            // and the reverse are deletions. Intersect yields other's side of the pairs that
            // Sample.ModificationComparer accepts.
            dcc.Additions.AddRange(other.Samples.Except(Samples, Sample.DefaultComparer).Select(itm => DiffContext.Make(itm, Idx, "Sample Additions")));
            dcc.Deletions.AddRange(Samples.Except(other.Samples, Sample.DefaultComparer).Select(itm => DiffContext.Make(itm, Idx, "Sample Deletions")));
            dcc.Modifications.AddRange(other.Samples.Intersect(Samples, Sample.ModificationComparer).Select(itm => DiffContext.Make(itm, Idx, "Sample Modifications")));

            // Pairs are matched by Sid in a nested loop, which takes n times m checks. Each pair
            // is recursed in Tree mode, which in this pattern skips the sample's own modification
            // check.
            foreach (var th1 in Samples)
            foreach (var th2 in other.Samples)
            {
                if (th1.Sid != th2.Sid)
                    continue;
                th1.DiffTo(th2, dcc, eDiffMode.Tree);
            }
        }
    }

    /// <summary>
    /// Same pattern as SampleComparer: different Idx gives false, with the same Idx any differing
    /// field gives true, and no difference gives true only for the default comparer.
    /// </summary>
    public class VisitComparer : IEqualityComparer<Visit>
    {
        private readonly bool IsModificationComparer;

        public VisitComparer(bool isModificationComparer_ = false)
        {
            IsModificationComparer = isModificationComparer_;
        }

        public bool Equals(Visit x, Visit y)
        {
            // Null on either side, even on both, is never equal.
            if (x == null || y == null)
                return false;

            if (x.Idx != y.Idx)
                return false;

            // Patient_mrn is not compared. Any difference listed here makes the result true in
            // both modes.
            if (x.Visitid != y.Visitid || x.Patientid != y.Patientid || x.HeightUnits != y.HeightUnits || x.Height != y.Height
                || x.WeightUnits != y.WeightUnits || x.Weight != y.Weight || x.Room != y.Room || x.Ward != y.Ward
                || x.Admitdatetime != y.Admitdatetime || x.BillingCode != y.BillingCode)
                return true;

            // Example: Idx 5 with identical fields gives true for DefaultComparer and false for
            // ModificationComparer; Idx 5 against Idx 6 is false for both.
            return IsModificationComparer == false;
        }

        public int GetHashCode(Visit obj)
        {
            if (obj == null)
                return 0;

            // Only Idx feeds the hash, which matches Equals being false for different Idx, so
            // Except and Intersect compare only same-Idx pairs. Idx 5 hashes to 17 * 23 + 5 = 396.
            int hash = 17;
            hash = hash * 23 + obj.Idx.GetHashCode();
            return hash;
        }
    }

    /// <summary>
    /// Guarantor, primary and secondary insurance of one visit; relationships are stored as codes.
    /// </summary>
    [Table("visitinsurance")]
    public class VisitInsurance
    {
        [Key]
        public int idx { get; set; }
        /// <summary>
        /// Holds the parent Visit.Idx, which InsertOrUpdateVisit sets before each save.
        /// </summary>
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

        /// <summary>
        /// The default is New, so InsertOrUpdateVisit inserts the row unless a caller marks it
        /// Dirty or Existing.
        /// </summary>
        [Write(false)]
        public string recordstatus { get; set; } = RecordStatus.New;
    }
}
