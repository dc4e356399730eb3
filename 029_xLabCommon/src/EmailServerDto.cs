/*
 * Holds one email server record with its device and the name, city and state of that device's
 * facility, filled in when rows are loaded. A new instance has Status New, so
 * EmailServerModel.InsertOrUpdate inserts it. The four static instances are shared placeholder
 * entries with idx -2, -1, -3 and -4 and dev_facility -1. Setting a property on one of them
 * changes it for every user.
 */
using System;
using prineTia.Framework;
using xLab.Enums;

namespace xLab.Common;

public class EmailServerDto
{
    private int? _idx;

    private int? _device_id;

    private int? _port;

    private int? _dev_facility;

    public int? idx
    {
        get => _idx;
        set => _idx = value;
    }

    public int? device_id
    {
        get => _device_id;
        set => _device_id = value;
    }

    public string name { get; set; } = "";

    public string emailaddress { get; set; } = "";

    public string server { get; set; } = "";

    public int? port
    {
        get => _port;
        set => _port = value;
    }

    public string username { get; set; } = "";

    public string password { get; set; } = "";

    public bool ssl { get; set; } = false;

    /// <summary>
    /// Stays at MaxValue until a loaded row sets it; writes stamp the table with the current time,
    /// not with this value.
    /// </summary>
    public DateTime lastmodified { get; set; } = DateTime.MaxValue;

    public DeviceDto device { get; set; } = null;

    public int? dev_facility
    {
        get => _dev_facility;
        set => _dev_facility = value;
    }

    public string FacilityName { get; set; } = "";

    public string FacilityState { get; set; } = "";

    public string FacilityCity { get; set; } = "";

    public eStatus Status { get; set; } = eStatus.New;

    public static EmailServerDto Select = new EmailServerDto
    {
        idx = -2,
        name = "Select Email Server",
        dev_facility = -1
    };

    public static EmailServerDto New = new EmailServerDto
    {
        idx = -1,
        name = "New Email Server",
        dev_facility = -1
    };

    public static EmailServerDto Default = new EmailServerDto
    {
        idx = -3,
        name = "Default Email Server",
        dev_facility = -1
    };

    public static EmailServerDto None = new EmailServerDto
    {
        idx = -4,
        name = "",
        dev_facility = -1
    };
}
