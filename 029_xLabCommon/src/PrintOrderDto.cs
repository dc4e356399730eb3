/*
 * Holds one print order with its nested tests and each test's results, along with facility name,
 * city and state fields that the model extensions fill in from the facility lookup. Clone builds
 * new order, test and result objects from another order, so the copy's lists can be changed
 * without touching the source lists. The static instances are placeholder entries told apart by
 * negative po_id values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using prineTia.Framework;
using xLab.Enums;

namespace xLab.Common
{
    public class PrintOrderDto
    {

        public int? po_id { get; set; }
        public string po_name { get; set; } = string.Empty;
        /// <summary>
        /// Stays at DateTime.MaxValue until a row or a copy sets it.
        /// </summary>
        public DateTime lastmodified { get; set; } = DateTime.MaxValue;
        public int? facility { get; set; }

        public List<TestPoDto> testlist { get; set; } = new List<TestPoDto>();
        public eStatus Status { get; set; }

        public string pofname { get; set; } = string.Empty;
        public string pofcity { get; set; } = string.Empty;
        public string pofstate { get; set; } = string.Empty;

        public PrintOrderDto()
        {
        }
        /// <summary>
        /// Reads only from other_ and never from this instance, so it can be called on any
        /// instance, including a static placeholder. A null other_, or a null testlist or
        /// resultlist inside it, throws. Status and the three facility text fields are not copied
        /// and keep their defaults in the result.
        /// </summary>
        public PrintOrderDto Clone(PrintOrderDto other_)
        {
            var dto = new PrintOrderDto()
            {
                po_id = other_.po_id,
                po_name = other_.po_name,
                lastmodified = other_.lastmodified,
                facility = other_.facility
            };
            foreach (var item in other_.testlist)
            {
                var tdto = new TestPoDto()
                {
                    x_idx = item.x_idx,
                    x_pid = item.x_pid,
                    x_pts = item.x_pts,
                    x_ptsorder = item.x_ptsorder,
                    ts_code = item.ts_code,
                    ts_name = item.ts_name
                };
                // Results are copied per test, so each new TestPoDto gets its own resultlist.
                foreach (var ritem in item.resultlist)
                {
                    var rdto = new ResultPoDto()
                    {
                        x_idx = ritem.x_idx,
                        x_poid = ritem.x_poid,
                        x_rs = ritem.x_rs,
                        x_rsord = ritem.x_rsord,
                        x_tspid = ritem.x_tspid,
                        rs_code = ritem.rs_code,
                        rs_name = ritem.rs_name
                    };
                    tdto.resultlist.Add(rdto);
                }
                dto.testlist.Add(tdto);
            }
            return dto;
        }

        /// <summary>
        /// These are shared mutable statics, so a change to one field is seen by every user of that
        /// entry.
        /// </summary>
        public static PrintOrderDto Select = new PrintOrderDto { po_id = -2, po_name = "<Select>", facility = -1 };
        public static PrintOrderDto New = new PrintOrderDto { po_id = -1, po_name = "<New>", facility = -1 };
        public static PrintOrderDto Default = new PrintOrderDto { po_id = -3, po_name = "Default Location", facility = -3 };
        public static PrintOrderDto None = new PrintOrderDto { po_id = -4, po_name = "", facility = -1 };

    }
}
