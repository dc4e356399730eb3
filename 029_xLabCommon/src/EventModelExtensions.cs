/*
 * Appends one EventDto per table row to model.lDto, each marked Read, without clearing earlier
 * entries.
 */
using System.Data;
using prineTia.Framework;

namespace xLab.Common;

public static class EventModelExtensions
{
    public static void init(this EventModel model, DataTable dt_)
    {
        foreach (DataRow row in dt_.Rows)
        {
            // A null evn_type makes .Value throw partway through, leaving the rows before it
            // already added.
            model.lDto.Add(new EventDto
            {
                evn_idx = row.ToInt("evn_idx"),
                evn_type = (xLab.Enums.eEventType)row.ToInt("evn_type").Value,
                evn_dt = row.DbToDateTime("evn_dt"),
                evn_info = row.ToDbString("evn_info"),
                evn_facility = row.ToInt("evn_facility"),
                Status = xLab.Enums.eStatus.Read
            });
        }
    }
}
