/*
 * Holds one event row; a new instance has Status New and a null evn_info.
 */
using System;
using xLab.Enums;

namespace xLab.Common;

public class EventDto
{
    public int? evn_idx { get; set; }

    public eEventType evn_type { get; set; }

    public DateTime evn_dt { get; set; }

    public string evn_info { get; set; }

    public int? evn_facility { get; set; }

    public eStatus Status { get; set; } = eStatus.New;
}
