/*
 * Turns emailserver rows into EmailServerDto objects, one row into model.Dto or a whole table
 * appended to model.lDto, each marked Read. The facility is found in two steps, from device_id to
 * the cached device and from that device's dev_facility to the cached facility. The DeviceModel
 * and FacilityModel caches must therefore be loaded first.
 */
using System.Data;
using prineTia.Framework;

namespace xLab.Common;

/// <summary>
/// Both Init overloads look up the device and facility in the cached device and facility lists. If
/// device_id has no cached device, the facility fields are left null.
/// </summary>
public static class EmailServerModelExtensions
{
    public static void Init(this EmailServerModel model_, DataRow dr)
    {
        // Example: device_id 12 finds the device with dev_id 12; if its dev_facility is 4, the
        // facility with fid 4 supplies dev_facility, name, city and state.
        FacilityDto facilityDto = FacilityModel.Persistent.Find((FacilityDto f) => f.fid == DeviceModel.Persistent.Find((DeviceDto d) => d.dev_id == dr.ToInt("device_id"))?.dev_facility);
        model_.Dto = new EmailServerDto
        {
            idx = dr.ToInt("idx"),
            device_id = dr.ToInt("device_id"),
            name = dr.ToDbString("name"),
            emailaddress = dr.ToDbString("emailaddress"),
            server = dr.ToDbString("server"),
            port = dr.ToInt("port"),
            username = dr.ToDbString("username"),
            password = dr.ToDbString("password"),
            ssl = dr.ToBool("ssl"),
            lastmodified = dr.DbToDateTime("lastmodified"),
            Status = xLab.Enums.eStatus.Read,
            device = DeviceModel.Persistent.Find((DeviceDto d) => d.dev_id == dr.ToInt("device_id")),
            dev_facility = facilityDto?.fid,
            FacilityName = facilityDto?.fname,
            FacilityCity = facilityDto?.fcity,
            FacilityState = facilityDto?.fstate
        };
    }

    /// <summary>
    /// Adds to lDto without clearing it, so calling this twice on one model lists every row twice.
    /// </summary>
    public static void Init(this EmailServerModel model_, DataTable dt_)
    {
        foreach (DataRow row in dt_.Rows)
        {
            // Same two-step lookup as the single-row overload, repeated for each row.
            FacilityDto facility = FacilityModel.Persistent.Find((FacilityDto f) => f.fid == DeviceModel.Persistent.Find((DeviceDto d) => d.dev_id == row.ToInt("device_id"))?.dev_facility);
            model_.lDto.Add(new EmailServerDto
            {
                idx = row.ToInt("idx"),
                device_id = row.ToInt("device_id"),
                name = row.ToDbString("name"),
                server = row.ToDbString("server"),
                emailaddress = row.ToDbString("emailaddress"),
                port = row.ToInt("port"),
                username = row.ToDbString("username"),
                password = row.ToDbString("password"),
                ssl = row.ToBool("ssl"),
                lastmodified = row.DbToDateTime("lastmodified"),
                Status = xLab.Enums.eStatus.Read,
                device = DeviceModel.Persistent.Find((DeviceDto d) => d.dev_id == row.ToInt("device_id")),
                dev_facility = facility?.fid,
                FacilityName = facility?.fname,
                FacilityCity = facility?.fcity,
                FacilityState = facility?.fstate
            });
        }
    }
}
