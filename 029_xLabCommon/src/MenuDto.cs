/*
 * A data holder for one menu entry, with no behavior of its own. Apart from the static
 * placeholders, only lastmodified and Facility are given start values.
 */
using System;
using xLab.BsModel;
using xLab.Enums;

namespace xLab.Common
{
    /// <summary>
    /// Menu entry row. The static entries below use the eBsAdditions values as placeholder ids,
    /// with their text taken from BSModel.
    /// </summary>
    public class MenuDto
    {
        /// <summary>
        /// m_id is nullable, so a new entry has no id until one is assigned. The placeholder
        /// entries below use negative enum values instead.
        /// </summary>
        public int? m_id { get; set; }

        public string m_Item { get; set; }

        public string m_Text { get; set; }

        public int? m_Tag { get; set; }

        public int? m_Parent { get; set; }

        public string m_device { get; set; }

        public int? m_FormID { get; set; }

        public string m_Type { get; set; }

        public DateTime lastmodified { get; set; } = DateTime.MinValue;

        /// <summary>
        /// Status and w_status have no initializer, so a new entry holds each enum's zero value.
        /// </summary>
        public eStatus Status { get; set; }

        public int? Facility { get; set; } = null;

        public WorkstationStatus w_status { get; set; }

        // Select: -2
        public static MenuDto Select = new MenuDto { m_id = (int) eBsAdditions.SelectText, m_Text = BsModel.BSModel.FromType(eBsAdditions.SelectText) };

        // New: -1
        public static MenuDto New = new MenuDto { m_id = (int) eBsAdditions.NewText, m_Text = BsModel.BSModel.FromType(eBsAdditions.NewText) };

        // Default: -3
        public static MenuDto Default = new MenuDto { m_id = (int) eBsAdditions.DefaultText, m_Text = BsModel.BSModel.FromType(eBsAdditions.DefaultText) };

        // None: -4
        public static MenuDto None = new MenuDto { m_id = (int) eBsAdditions.NoneText, m_Text = BsModel.BSModel.FromType(eBsAdditions.NoneText) };
    }
}
