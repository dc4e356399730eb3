/*
 * Builds DeviceDto objects from database rows, copying each device column and adding the name,
 * city and state of the facility that FacilityModel.FromId returns for the row's dev_facility id.
 * The DataTable overload appends one DTO per row to the model's lDto and returns the same model.
 * The DataRow overload builds and returns a single DTO without adding it to the model.
 */
using prineTia.Framework;
using xLab.Common;
using xLab.Enums;

namespace xLab.Common
{
    public static class DeviceModelExtensions
    {
        public static DeviceModel Init(this DeviceModel model_, System.Data.DataTable dt_)
        {
            // Rows are appended in table order, after any DTOs already in lDto; an empty table
            // leaves the list unchanged.
            foreach (System.Data.DataRow row in dt_.Rows)
            {
                // When the lookup gives null, the three facility fields are set to empty strings
                // instead.
                FacilityDto d = FacilityModel.FromId(row.ToInt("dev_facility", true));
                // The status, type, location and direction columns go through .Value, so a null in
                // any of them throws InvalidOperationException. dev_type is cast to byte first,
                // which in the default unchecked context keeps only the low eight bits: 258
                // becomes 2.
                model_.lDto.Add(new DeviceDto()
                {
                    dev_id = row.ToInt("dev_id", true),
                    dev_guid = row.ToDbString("dev_guid"),
                    dev_alias = row.ToDbString("dev_alias"),
                    dev_name = row.ToDbString("dev_name"),
                    dev_status = (DeviceStatus)row.ToInt("dev_status", true).Value,
                    dev_type = (prineTia.Framework.kvDeviceType)(byte)row.ToInt("dev_type", true).Value,
                    dev_location = (DeviceLocation)row.ToInt("dev_location", true).Value,
                    dev_facility = row.ToInt("dev_facility", true),
                    dev_parent = row.ToDbString("dev_parent"),
                    dev_dir = (DeviceDirection)row.ToInt("dev_dir", true).Value,
                    lastmodified = row.DbToDateTime("lastmodified"),
                    FacilityName = d == null ? string.Empty : d.fname,
                    FacilityCity = d == null ? string.Empty : d.fcity,
                    FacilityState = d == null ? string.Empty : d.fstate,
                    Status = eStatus.Initialized
                });
            }
            // Returning the model lets calls be chained.
            return model_;
        }

        /// <summary>
        /// The DTO built here is not added to model_.lDto.
        /// </summary>
        public static DeviceDto Init(this DeviceModel model_, System.Data.DataRow dr)
        {
            FacilityDto f = FacilityModel.FromId(dr.ToInt("dev_facility", true));
            return new DeviceDto()
            {
                dev_id = dr.ToInt("dev_id", true),
                dev_guid = dr.ToDbString("dev_guid"),
                dev_alias = dr.ToDbString("dev_alias"),
                dev_name = dr.ToDbString("dev_name"),
                dev_status = (DeviceStatus)dr.ToInt("dev_status", true).Value,
                dev_type = (prineTia.Framework.kvDeviceType)(byte)dr.ToInt("dev_type", true).Value,
                dev_location = (DeviceLocation)dr.ToInt("dev_location", true).Value,
                dev_facility = dr.ToInt("dev_facility", true),
                dev_parent = dr.ToDbString("dev_parent"),
                dev_dir = (DeviceDirection)dr.ToInt("dev_dir", true).Value,
                lastmodified = dr.DbToDateTime("lastmodified"),
                FacilityName = f == null ? string.Empty : f.fname,
                FacilityCity = f == null ? string.Empty : f.fcity,
                FacilityState = f == null ? string.Empty : f.fstate,
                Status = eStatus.Initialized
            };
        }
    }
}
