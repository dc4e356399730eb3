/*
 * Converts in both directions between the API-facing OrderViewModel and the Order table entity.
 * Fields are renamed one to one, and ICD links become a plain list of ICD indexes and back.
 */
using System;
using System.Collections.Generic;
using WebPortal.Types;


namespace WebPortal.Types
{
    public class OrderViewModel
    {
        /// <summary>
        /// Neither conversion reads or sets delPending.
        /// </summary>
        public bool delPending { get; set; }
        public int id { get; set; }
        public int sampleId { get; set; }
        public int testId { get; set; }
        public int? orderedBy { get; set; }

        /// <summary>
        /// Timestamp
        /// </summary>
        public DateTime requestedAt { get; set; } = DateTime.MinValue;

        /// <summary>
        /// Timestamp
        /// </summary>
        public DateTime collectedAt { get; set; } = DateTime.MinValue;

        public int? collectedBy { get; set; }

        /// <summary>
        /// Timestamp
        /// </summary>
        public DateTime receivedAt { get; set; } = DateTime.MinValue;

        /// <summary>
        /// Timestamp
        /// </summary>
        public DateTime reportedAt { get; set; } = DateTime.MinValue;

        public string specimenSource { get; set; }

        public int? orderingProvider { get; set; }

        public string status { get; set; } = "O";
        public bool fasting { get; set; }

        public string priority { get; set; } = "RR";


        /// <summary>
        /// List of ICD indexes
        /// </summary>
        public List<int> icdIds { get; set; }
        
    }



    public static class OrderModelExtensions
    {
        /// <summary>
        /// Returns null for null input. Fields the view model lacks keep Order's defaults:
        /// recordstatus "New", lastmodified set to current UTC, and empty AOE responses. Status and
        /// priority are copied as given, so a null there replaces the "O" and "RR" defaults.
        /// </summary>
        public static Order ToEntity(this OrderViewModel model_)
        {
            if (model_ == null)
                return null;

            var entity = new Order()
            {
                order_id = model_.id,
                sample_sid = model_.sampleId,
                test = model_.testId,
                requestor_identifier = model_.orderedBy,

                collector_identifier = model_.collectedBy,

                specimen_source = model_.specimenSource,
                ordering_provider = model_.orderingProvider,

                status = model_.status,
                fasting = model_.fasting,
                priority = model_.priority,

                requested_timestamp = model_.requestedAt,
                collected_timestamp = model_.collectedAt,
                received_timestamp = model_.receivedAt,
                reported_timestamp = model_.reportedAt,
            };

            // When icdIds is null, the entity keeps its default empty OrderIcds list. Each new
            // link gets idx 0, the order's id and the sample id. For example, icdIds [7, 9] on
            // order 12, sample 3 yields two links with icd_idx 7 and 9, both with oid 12 and sid
            // 3.
            if (model_.icdIds != null)
            {
                entity.OrderIcds = new List<OrderIcd>();
                foreach (int icd in model_.icdIds)
                {
                    entity.OrderIcds.Add(
                      new OrderIcd()
                      {
                          oid = entity.order_id,
                          icd_idx = icd,
                          sid = entity.sample_sid
                      }
                    );
                }
            }

            return entity;
        }
    }

    public static class OrderEntityExtensions
    {
        /// <summary>
        /// Returns null for null input. TestCode, AOE responses and recordstatus are not carried
        /// over.
        /// </summary>
        public static OrderViewModel ToViewModel(this Order entity_)
        {
            if (entity_ == null)
                return null;

            var model = new OrderViewModel()
            {
                id = entity_.order_id,
                sampleId = entity_.sample_sid,
                testId = entity_.test,
                orderedBy = entity_.requestor_identifier,

                collectedBy = entity_.collector_identifier,

                specimenSource = entity_.specimen_source,
                orderingProvider = entity_.ordering_provider,

                status = entity_.status,
                fasting = entity_.fasting,
                priority = entity_.priority,

                requestedAt = entity_.requested_timestamp,
                collectedAt = entity_.collected_timestamp,
                receivedAt = entity_.received_timestamp,
                reportedAt = entity_.reported_timestamp,
            };

            // Only icd_idx is kept, so the link's idx and icd_code are lost. A null OrderIcds
            // leaves icdIds null, while an empty one gives an empty list.
            if (entity_.OrderIcds != null)
            {
                model.icdIds = new List<int>();
                foreach (var icd in entity_.OrderIcds)
                    model.icdIds.Add(icd.icd_idx);
            } 


            return model;
        }
    }

}
