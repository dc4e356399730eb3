/*
 * Carries one row of xoe_ columns with a change Status, plus a helper that copies those column
 * values into a new object.
 */
using System;
using prineTia.Framework;

namespace xLab.Common
{
    public class OETestDto
    {
        public int? xoe_idx { get; set; } = default(int?);
        public int? xoe_order { get; set; } = default(int?);
        public int? xoe_facility { get; set; } = default(int?);
        public int? xoe_tab { get; set; }
        public String xoe_tscode { get; set; } = string.Empty;
        public String xoe_tsname { get; set; }
        public Boolean xoe_allowpriority { get; set; } = false;
        public Boolean xoe_requires_approval { get; set; } = false;
        /// <summary>
        /// Defaults to the moment the object is created, not a database time.
        /// </summary>
        public DateTime lastmodified { get; set; } = DateTime.Now;
        /// <summary>
        /// New objects start as New, so they are treated as unsaved.
        /// </summary>
        public xLab.Enums.eStatus Status { get; set; } = xLab.Enums.eStatus.New;

        /// <summary>
        /// Copies from the argument, not from this instance. Status is not copied, so a copy of a
        /// NoChanges row comes back as New.
        /// </summary>
        public OETestDto Clone(OETestDto other)
        {
            OETestDto newDto = new OETestDto()
            {
                xoe_tscode = other.xoe_tscode,
                xoe_idx = other.xoe_idx,
                xoe_order = other.xoe_order,
                xoe_facility = other.xoe_facility,
                xoe_tab = other.xoe_tab,
                xoe_tsname = other.xoe_tsname,
                xoe_allowpriority = other.xoe_allowpriority,
                xoe_requires_approval = other.xoe_requires_approval,
                lastmodified = other.lastmodified
            };
            return newDto;
        }
    }
}
