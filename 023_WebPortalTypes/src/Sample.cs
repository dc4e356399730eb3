/*
 * Holds a sample row with its orders and medications, and works out what changed between two
 * versions of it. DiffTo treats other as the newer state and adds additions, deletions and
 * modifications to a shared DiffContextContainer, then recurses into orders paired by order_id.
 * SampleComparer matches samples by Sid, with a mode that also requires a changed field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dapper.Contrib.Extensions;

namespace WebPortal.Types
{
    [Table("Sample")]
    public class Sample : IDiff<Sample>
    {
        /// <summary>
        /// A public field, not a property; the comparers test it with !=, which compares array
        /// references, so equal bytes in two separate arrays still count as a change.
        /// </summary>
        public byte[] Report;

        [Key] public int Sid { get; set; }

        public string Sample_id { get; set; }

        public string visit_rn { get; set; }

        public int Visit_id { get; set; }

        public int Patient_id { get; set; }

        public string Placer { get; set; }

        public string Filler { get; set; }

        public string Status { get; set; }

        public bool Fasting { get; set; }

        public int? Collectedby { get; set; }

        public int? Orderedby { get; set; }

        public DateTime Dtordered { get; set; }

        public string patient_mrn { get; set; }

        public int? Ordering_provider { get; set; }

        public DateTime? Dtcollected { get; set; }

        public bool reviewed { get; set; }

        public DateTime? dt_reviewed { get; set; }

        /// <summary>
        /// Write(false) members are left out of Dapper.Contrib inserts and updates; lastmodified is
        /// stamped with the UTC time when the object is built.
        /// </summary>
        [Write(false)] public DateTime lastmodified { get; set; } = DateTime.UtcNow;

        [Write(false)] public string recordstatus { get; set; } = RecordStatus.New;

        /// <summary>
        /// Start as empty lists so DiffTo can run Except and Intersect on them without a null
        /// check.
        /// </summary>
        [Write(false)] public List<Order> Orders { get; set; } = new List<Order>();

        [Write(false)] public List<SampleMedication> Medications { get; set; } = new List<SampleMedication>();

        /// <summary>
        /// Returns true only when both samples are non-null, share a Sid and differ in at least one
        /// listed field, so identical copies give false; unlike SampleComparer it ignores reviewed,
        /// dt_reviewed, Orderedby and patient_mrn.
        /// </summary>
        public bool Equals(Sample x, Sample y)
        {
            if (x == null || y == null)
                return false;

            if (x.Sid != y.Sid)
                return false;

            if (x.Sample_id != y.Sample_id)
                return true;

            if (x.Status != y.Status)
                return true;

            if (x.Visit_id != y.Visit_id)
                return true;

            if (x.visit_rn != y.visit_rn)
                return true;

            if (x.Patient_id != y.Patient_id)
                return true;

            if (x.Placer != y.Placer)
                return true;

            if (x.Filler != y.Filler)
                return true;

            if (x.Fasting != y.Fasting)
                return true;

            if (x.Dtcollected != y.Dtcollected)
                return true;

            if (x.Collectedby != y.Collectedby)
                return true;

            if (x.Dtordered != y.Dtordered)
                return true;

            if (x.Report != y.Report)
                return true;

            if (x.Ordering_provider != y.Ordering_provider)
                return true;

            return false;
        }

        /// <summary>
        /// Hashes on Sid alone: Sid 5 gives 17 * 23 + 5 = 396, and a null sample gives 0.
        /// </summary>
        public int GetHashCode(Sample obj)
        {
            if (obj == null)
                return 0;
            unchecked
            {
                var ret = 17;
                ret = ret * 23 + obj.Sid.GetHashCode();
                return ret;
            }
        }

        /// <summary>
        /// Orders in other with no match here under Order.DefaultComparer become additions, and
        /// orders here with no match in other become deletions; medications follow the same
        /// pattern.
        /// </summary>
        public void DiffTo(Sample other, DiffContextContainer dcc, eDiffMode InvokedFrom)
        {
            // Only a ThisInstance call records the sample itself, and only when
            // ModificationComparer finds the same Sid with a changed field.
            if (InvokedFrom == eDiffMode.ThisInstance)
                if (ModificationComparer.Equals(this, other))
                    dcc.Modifications.Add(DiffContext.Make(other, Sid, $@"Sample Modification"));
            // order

            dcc.Additions.AddRange(other.Orders.Except(Orders, Order.DefaultComparer)
                .Select(itm => DiffContext.Make(itm, Sid, $@"Order Additions")));
            dcc.Deletions.AddRange(Orders.Except(other.Orders, Order.DefaultComparer)
                .Select(itm => DiffContext.Make(itm, Sid, $@"Order Deletions")));
            // Intersect keeps other's orders that have a counterpart here under
            // Order.ModificationComparer, so the newer copy is reported.
            dcc.Modifications.AddRange(other.Orders.Intersect(Orders, Order.ModificationComparer)
                .Select(itm => DiffContext.Make(itm, Sid, $@"Order Modifications")));
            // SampleMedication

            dcc.Additions.AddRange(other.Medications.Except(Medications, SampleMedication.DefaultComparer)
                .Select(itm => DiffContext.Make(itm, Sid, $@"SampleMedication Additions")));
            dcc.Deletions.AddRange(Medications.Except(other.Medications, SampleMedication.DefaultComparer)
                .Select(itm => DiffContext.Make(itm, Sid, $@"SampleMedication Deletions")));
            dcc.Modifications.AddRange(other.Medications.Intersect(Medications, SampleMedication.ModificationComparer)
                .Select(itm => DiffContext.Make(itm, Sid, $@"SampleMedication Modifications")));
            // Each pair of orders sharing an order_id is diffed in Tree mode into the same dcc;
            // medications get no such recursion.
            foreach (var th1 in Orders)
            foreach (var th2 in other.Orders)
            {
                if (th1.order_id != th2.order_id)
                    continue;
                th1.DiffTo(th2, dcc, eDiffMode.Tree);
            }
        }

        [Write(false)] public static SampleComparer DefaultComparer { get; } = new SampleComparer();

        [Write(false)] public static SampleComparer ModificationComparer { get; } = new SampleComparer(true);
    }

    /// <summary>
    /// Equality is by Sid; the flag decides the result when every compared field matches.
    /// </summary>
    public class SampleComparer : IEqualityComparer<Sample>
    {
        private readonly bool IsModificationComparer;

        public SampleComparer(bool isModificationComparer_ = false)
        {
            IsModificationComparer = isModificationComparer_;
        }

        public bool Equals(Sample x, Sample y)
        {
            if (x == null || y == null)
                return false;

            if (x.Sid != y.Sid)
                return false;

            if (x.Sample_id != y.Sample_id)
                return true;

            if (x.Status != y.Status)
                return true;

            if (x.Visit_id != y.Visit_id)
                return true;

            if (x.visit_rn != y.visit_rn)
                return true;

            if (x.Patient_id != y.Patient_id)
                return true;

            if (x.Placer != y.Placer)
                return true;

            if (x.Filler != y.Filler)
                return true;

            if (x.Fasting != y.Fasting)
                return true;

            if (x.Dtcollected != y.Dtcollected)
                return true;

            if (x.Collectedby != y.Collectedby)
                return true;

            if (x.Dtordered != y.Dtordered)
                return true;

            if (x.Report != y.Report)
                return true;

            if (x.Ordering_provider != y.Ordering_provider)
                return true;

            if (x.reviewed != y.reviewed || x.dt_reviewed != y.dt_reviewed || x.Orderedby != y.Orderedby || x.patient_mrn != y.patient_mrn)
                return true;

            // Both Sid 5, Status O against C: both modes return true. Same Sid, nothing differs:
            // default true, modification false. Sid 5 against 6, or a null: both false.
            return IsModificationComparer ? false : true;
        }

        public int GetHashCode(Sample obj)
        {
            if (obj == null)
                return 0;
            unchecked
            {
                var ret = 17;
                // unchecked lets a large Sid wrap instead of throwing; hashing only Sid puts
                // samples the comparer can call equal, which always share a Sid, in the same
                // bucket.
                ret = ret * 23 + obj.Sid.GetHashCode();
                return ret;
            }
        }
    }
}
