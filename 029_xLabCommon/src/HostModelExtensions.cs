/*
 * Turns one database row into a HostDto, attaches its device from DeviceModel.Persistent, and
 * appends the result to the model's lDto collection.
 */
namespace xLab.Common
{
    using System.Data;
    using System.Data.SqlClient;
    using prineTia.Framework;
    using xLab.Enums;
    using DataRowExtensions = prineTia.Framework.DataRowExtensions;

    public static class HostModelExtensions
    {
        /// <summary>
        /// Every call appends a new item, so calling it twice for the same row leaves two entries
        /// in lDto.
        /// </summary>
        public static HostDto Init(this HostModel model_, DataRow dr)
        {
            HostDto item = new HostDto 
            {
                host_attributes = DataRowExtensions.ToInt(dr, "host_attributes", true),
                host_auto = DataRowExtensions.ToBool(dr, "host_auto"),
                host_devid = DataRowExtensions.ToInt(dr, "host_devid", true),
                host_dir = (HostDirection)DataRowExtensions.ToInt(dr, "host_dir", true).Value,
                host_type = (HostType)DataRowExtensions.ToInt(dr, "host_type", true).Value,
                host_dt = DataRowExtensions.DbToDateTime(dr, "host_dt"),
                host_group = DataRowExtensions.ToDbString(dr, "host_group"),
                host_id = DataRowExtensions.ToInt(dr, "host_id", true),
                lastmodified = DataRowExtensions.DbToDateTime(dr, "lastmodified"),
                device = DeviceModel.Persistent.Find((DeviceDto p) => p.dev_id == DataRowExtensions.ToInt(dr, "host_devid", true)),
                dev_facility = DeviceModel.Persistent.Find((DeviceDto p) => p.dev_id == DataRowExtensions.ToInt(dr, "host_devid", true))?.dev_facility,
                Status = eStatus.GetSuccess
            };
            model_.lDto.Add(item);
            return item;
        }
    }
}
