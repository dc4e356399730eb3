/*
 * Maps an order row through Dapper.Contrib and diffs two Order instances into a
 * DiffContextContainer. DiffTo records an order-level modification, then additions, deletions and
 * modifications of the ICD and AOE child lists. The Order and OrderIcd comparers match by key and,
 * in modification mode, count items as equal only when a tracked field differs. Properties marked
 * Write(false) are left out of inserts and updates.
 */
using Dapper.Contrib.Extensions;
using xLab.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace WebPortal.Types
{
    [Table("Orders")]
    public class Order : IDiff<Order>
    {
        /// <summary>
        /// Default counts orders as equal when order_id matches. Modification counts them as equal
        /// only when order_id matches and a tracked field differs, so Intersect with it picks out
        /// changed rows.
        /// </summary>
        [Write(false)]
        public static OrderComparer DefaultComparer { get; } = new OrderComparer(false);
        [Write(false)]
        public static OrderComparer ModificationComparer { get; } = new OrderComparer(true);

        [Key]
        public int order_id { get; set; }

        public int sample_sid { get; set; }
        public int test { get; set; }

        public int? requestor_identifier { get; set; } = null;

        public DateTime requested_timestamp { get; set; } = DateTime.MinValue;

        public DateTime collected_timestamp { get; set; }

        public int? collector_identifier { get; set; }

        public DateTime received_timestamp { get; set; }

        public DateTime reported_timestamp { get; set; }

        public string specimen_source { get; set; }

        public int? ordering_provider { get; set; }

        public string status { get; set; } = "O";

        public bool fasting { get; set; }

        public string priority { get; set; } = "RR";

        [Write(false)]
        public DateTime lastmodified { get; set; } = DateTime.UtcNow;

        [Write(false)]
        public string recordstatus { get; set; } = "New";

        [Write(false)]
        public List<OrderIcd> OrderIcds { get; set; } = new List<OrderIcd>();

        [Write(false)]
        public string TestCode { get; set; }

        [Write(false)]
        public List<AoeResponseEntity> AoeResponses { get; set; } = new List<AoeResponseEntity>();

        /// <summary>
        /// Only ThisInstance mode checks the order's own fields; any other mode goes straight to
        /// the child lists. Every recorded child is tagged with this.order_id.
        /// </summary>
        public void DiffTo(Order other, DiffContextContainer dcc, eDiffMode DiffMode)
        {
            if (DiffMode == eDiffMode.ThisInstance)
            {
                // True only when the order_ids match and a tracked field differs, so an unchanged
                // order adds nothing.
                if (Order.ModificationComparer.Equals(this, other))
                {
                    dcc.Modifications.Add(DiffContext.Make(other, this.order_id, "Order Modification"));
                }
            }

            // Where/Contains keeps every unmatched ICD in other, even several sharing one idx,
            // such as new links that all still have idx 0. Except would yield only one per idx.
            dcc.Additions.AddRange(other.OrderIcds.Where(itm => !this.OrderIcds.Contains(itm, OrderIcd.DefaultComparer)).Select(itm => DiffContext.Make(itm, this.order_id, "OrderIcd Added")));
            dcc.Deletions.AddRange(this.OrderIcds.Except(other.OrderIcds, OrderIcd.DefaultComparer).Select(itm => DiffContext.Make(itm, this.order_id, "OrderIcd Deleted")));
            // Yields items of other whose idx also appears in this with a different icd_idx.
            dcc.Modifications.AddRange(other.OrderIcds.Intersect(this.OrderIcds, OrderIcd.ModificationComparer).Select(itm => DiffContext.Make(itm, this.order_id, "OrderIcd Modification")));

            dcc.Additions.AddRange(other.AoeResponses.Except(this.AoeResponses, AoeResponseEntity.DefaultComparer).Select(itm => DiffContext.Make(itm, this.order_id, "OrderAoe Added")));
            dcc.Deletions.AddRange(this.AoeResponses.Except(other.AoeResponses, AoeResponseEntity.DefaultComparer).Select(itm => DiffContext.Make(itm, this.order_id, "OrderAoe Deleted")));
            dcc.Modifications.AddRange(other.AoeResponses.Intersect(this.AoeResponses, AoeResponseEntity.ModificationComparer).Select(itm => DiffContext.Make(itm, this.order_id, "OrderAoe Modification")));
        }
    }

    public class OrderComparer : IEqualityComparer<Order>
    {
        private readonly bool IsModificationComparer;

        public OrderComparer(bool isModificationComparer_ = false)
        {
            IsModificationComparer = isModificationComparer_;
        }


        /// <summary>
        /// A null side or differing order_ids give false. Matching ids with any difference in test,
        /// collected time, ordering provider, status, fasting or priority give true. Otherwise the
        /// result is true only for the default comparer. Example: both with id 5 and priority "RR"
        /// vs "ST" gives true for both comparers; identical rows give true for default and false
        /// for modification.
        /// </summary>
        public bool Equals(Order x, Order y)
        {
            if (x == null || y == null)
                return false;

            if (x.order_id != y.order_id)
                return false;

            if (x.test != y.test)
                return true;


            if (x.collected_timestamp != y.collected_timestamp)
                return true;

            if (x.ordering_provider != y.ordering_provider)
                return true;

            if (x.status != y.status)
                return true;

            if (x.fasting != y.fasting)
                return true;

            if (x.priority != y.priority)
                return true;


            return IsModificationComparer == false;
        }

        /// <summary>
        /// Hashes order_id alone, which fits both Equals modes because they never match different
        /// ids. Id 5 gives 17*23+5 = 396.
        /// </summary>
        public int GetHashCode(Order obj)
        {
            if (obj == null)
                return 0;
            
            int hash = 17;

            hash = hash * 23 + obj.order_id.GetHashCode();

            return hash;
        }

    }
}
