/*
 * An order record extends the generated base type with related child lists (results, ICD links,
 * out-list and AOE entries) and display fields taken from joined tables. DtoFromTypeDto copies
 * only the base fields from a plain base-type instance. OrderDtoComparer treats two orders as
 * equal when their test ids match, so set operations keep one order per test.
 */
using System.Collections.Generic;
using System.Data;

using static xLab.Common.QSCommonEnv;
using MySqlClient;
using static xLabShared.xLogger;
using prineTia.Framework;
using xLab.Types;

namespace xLab.Common
{
    public class OrderDto : OrderDtoType
    {
        #region Db Objects
        public SampleContainerDto Conainer { get; set; }
        /// <summary>
        /// These lists are public fields initialized empty, unlike the properties around them, so
        /// each order starts with its own non-null lists.
        /// </summary>
        public List<DResultDto> Results = new List<DResultDto>();  
        public List<OrderIcdDto> ICDlist = new List<OrderIcdDto>();
        public List<OOutListDto> OutList = new List<OOutListDto>();
        public List<AoeOrderDto> AoeList = new List<AoeOrderDto>();
        /// <summary>ICD codes entered with the order, merged into ICDlist when it is saved.</summary>
        public List<OrderIcdDto> Icds = new List<OrderIcdDto>();
        public string containerGUID { get; set; } = string.Empty;
        public int? Porder { get; set; } = null;
        public int? TestId { get; set; }
        public string ts_code { get; set; }
        public string ts_name { get; set; }
        public int? SampleTypeId { get; set; }
        public string SampleType { get; set; }
        public string cs_name { get; set; }
        public string cs_notes { get; set; }

        #endregion

        /// <summary>
        /// Copies the base-type columns one by one. The child lists and display fields declared
        /// here are left as they were.
        /// </summary>
        public void DtoFromTypeDto(OrderDtoType model_)
        {
            o_id = model_.o_id;
            o_containerid = model_.o_containerid;
            o_status = model_.o_status;
            o_dtordered = model_.o_dtordered;
            o_collected = model_.o_collected;
            o_orderedby = model_.o_orderedby;
            o_dtcollected = model_.o_dtcollected;
            o_collectedby = model_.o_collectedby;
            o_dtstarted = model_.o_dtstarted;
            o_startedby = model_.o_startedby;
            o_dtverified = model_.o_dtverified;
            o_verifyedby = model_.o_verifyedby;
            o_dtedited = model_.o_dtedited;
            o_editedby = model_.o_editedby;
            o_sid = model_.o_sid;
            o_testid = model_.o_testid;
            o_vid = model_.o_vid;
            o_billed = model_.o_billed;
            o_dtbilled = model_.o_dtbilled;
            o_reviewed = model_.o_reviewed;
            o_dtreviewed = model_.o_dtreviewed;
            o_reviewedby = model_.o_reviewedby;
            o_priority = model_.o_priority;
            o_final = model_.o_final;
            o_reflab = model_.o_reflab;
        }
    }

    public static class OrderModelExtensions
    {
        public static void Init(this OrderModel model_, DataTable dt_)
        {

        }
    }

    /// <summary>
    /// The order id is ignored, so two different orders for the same test compare equal. For
    /// example, orders 5 and 9 that both have o_testid 12 collapse to one under Distinct.
    /// </summary>
    public class OrderDtoComparer : IEqualityComparer<OrderDto>
    {
        public bool Equals(OrderDto x, OrderDto y)
        {
            return x.o_testid == y.o_testid;
        }

        public int GetHashCode(OrderDto obj)
        {
            // Hashes the same field that Equals compares, so equal orders always land in the same
            // hash bucket.
            return obj.o_testid.GetHashCode();
        }
    }
}
