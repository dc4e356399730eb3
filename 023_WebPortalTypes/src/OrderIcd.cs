/*
 * Maps an order-to-ICD link row and supplies comparers keyed on idx. Write(false) keeps icd_code
 * and recordstatus out of writes.
 */
using System.Collections.Generic;
using Dapper.Contrib.Extensions;

namespace WebPortal.Types
{
    [Table("Order_icd")]
    public class OrderIcd
    {
        [Write(false)]
        public static OrderIcdComparer DefaultComparer { get; } = new OrderIcdComparer(false);
        [Write(false)]
        public static OrderIcdComparer ModificationComparer { get; } = new OrderIcdComparer(true);

        [Key]
        public int idx { get; set; }

        public int oid { get; set; }

        public int icd_idx { get; set; }

        public int sid { get; set; }

        [Write(false)]
        public string icd_code { get; set; }

        [Write(false)]
        public string recordstatus { get; set; } = "New";

    }

    public class OrderIcdComparer : IEqualityComparer<OrderIcd>
    {
        private readonly bool IsModificationComparer;

        public OrderIcdComparer(bool isModificationComparer_ = false)
        {
            IsModificationComparer = isModificationComparer_;
        }


        /// <summary>
        /// A null side or a different idx gives false. The same idx with a different icd_idx gives
        /// true. Otherwise the result is true only for the default comparer. So default equality
        /// means the same idx, and modification equality means the same idx with a changed icd_idx.
        /// </summary>
        public bool Equals(OrderIcd x, OrderIcd y)
        {

            if (x == null || y == null)
                return false;

            if (x.idx != y.idx)
                return false;

            if (x.icd_idx != y.icd_idx)
                return true;

            return IsModificationComparer == false;
        }

        /// <summary>
        /// Hashes idx alone, so items that are equal under either mode share a hash.
        /// </summary>
        public int GetHashCode(OrderIcd obj)
        {
            if (obj == null)
                return 0;

            int hash = 17;

            hash = hash * 23 + obj.idx.GetHashCode();

            return hash;
        }


    }

}
