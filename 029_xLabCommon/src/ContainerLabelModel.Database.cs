/*
 * Reads label rows for sample containers by joining cups with workstations, container types,
 * container records, instruments and devices, and returns them as ContainerLabelDto values. Each
 * lookup uses the same column list with a different WHERE clause, opens its own MySqlClientProxy
 * and passes the query to FromQuery, which fills a fresh model through Init. Every lookup first
 * replaces the shared static Status. On an exception it logs, marks Status as error and returns an
 * empty result instead of throwing, so callers must check Status to tell a failure from no data.
 */
using System;
using System.Collections.Generic;
using prineTia.Framework;
using MySqlClient;


namespace xLab.Common
{
    public class ContainerLabelModel
    {
        /// <summary>
        /// Returns the lDto list that Init built from the query's table. It has no try block of its
        /// own, so errors reach the caller, and every caller in this class wraps it in one.
        /// </summary>
        public static List<ContainerLabelDto> FromQuery(MySqlClientProxy dbSQL_, string query_)
        {
            var model = new ContainerLabelModel();
            var dt = dbSQL_.DtQuery(query_);
            model.Init(dt);
            return model.lDto;
        }

        /// <summary>
        /// Returns the first label row for one cup_idx. No match gives null but an exception gives
        /// an empty ContainerLabelDto, so only Status separates the two. A null cupIdx_ leaves
        /// "c.cup_idx =" with no value, the query fails and the error path runs.
        /// </summary>
        public static ContainerLabelDto FromCupIdx(int? cupIdx_)
        {
            try
            {
                Status = new DataBaseStatus();
                using (var dbSQL = new MySqlClientProxy())
                {
                    // The LEFT JOINs keep a cup even when it has no workstation, container type or
                    // container record; those columns are then null. The container join needs both
                    // the sample id and the container type to match.
                    var query = $@"
SELECT
    ct.cont_id, c.cup_id, c.cup_seq, c.cup_trayCup, c.cup_idx, c.cup_instrument,
    cs.cs_code, cs.cs_labels, ws.w_name, ct.facility 
FROM cups c
LEFT JOIN workstations ws ON ws.w_id = c.cup_wid 
LEFT JOIN containerstatic cs ON cs.cs_id = c.cup_container 
LEFT JOIN container ct ON ct.cont_sid = c.cup_sid AND ct.cont_contid = cs.cs_id 
LEFT JOIN instruments i ON i.inst_id = c.cup_instrument 
LEFT JOIN devices d ON d.dev_id = i.inst_devid
WHERE 
     c.cup_idx = {cupIdx_}
";
                    var l = FromQuery(dbSQL, query);
                    if (l.Count > 0) return l[0];
                    return null;
                }
            }
            catch (Exception ex)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "ContainerLabelModel-FromId", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "ContainerLabelModel- FromId, " + ex.Message;
                return new ContainerLabelDto();
            }
        }
        /// <summary>
        /// Because this filter is on the left-joined container table, cups whose container join
        /// found nothing are dropped, so this behaves like an inner join on container. Null versus
        /// empty returns follow FromCupIdx.
        /// </summary>
        public static ContainerLabelDto FromContainerIdx(int? containerIdx_)
        {
            try
            {
                Status = new DataBaseStatus();
                using (var dbSQL = new MySqlClientProxy())
                {
                    var query = $@"
SELECT
    ct.cont_id, c.cup_id, c.cup_seq, c.cup_trayCup, c.cup_idx, c.cup_instrument,
    cs.cs_code, cs.cs_labels, ws.w_name, ct.facility 
FROM cups c
LEFT JOIN workstations ws ON ws.w_id = c.cup_wid 
LEFT JOIN containerstatic cs ON cs.cs_id = c.cup_container 
LEFT JOIN container ct ON ct.cont_sid = c.cup_sid AND ct.cont_contid = cs.cs_id 
LEFT JOIN instruments i ON i.inst_id = c.cup_instrument 
LEFT JOIN devices d ON d.dev_id = i.inst_devid
WHERE 
     ct.cont_idx = {containerIdx_}
";
                    var l = FromQuery(dbSQL, query);
                    if (l.Count > 0) return l[0];
                    return null;
                }
            }
            catch (Exception ex)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "ContainerLabelModel-FromId", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "ContainerLabelModel- FromId, " + ex.Message;
                return new ContainerLabelDto();
            }
        }
        /// <summary>
        /// Unlike the two single lookups above, no match returns an empty ContainerLabelDto rather
        /// than null, so every path yields a non-null object.
        /// </summary>
        public static ContainerLabelDto FromSidContainer(int? sid_, int? contId_)
        {
            try
            {
                Status = new DataBaseStatus();
                using (var dbSQL = new MySqlClientProxy())
                {
                    var query = $@"
SELECT
    ct.cont_id, c.cup_id, c.cup_seq, c.cup_trayCup, c.cup_idx, c.cup_instrument,
    cs.cs_code, cs.cs_labels, ws.w_name, ct.facility 
FROM cups c
LEFT JOIN workstations ws ON ws.w_id = c.cup_wid 
LEFT JOIN containerstatic cs ON cs.cs_id = c.cup_container 
LEFT JOIN container ct ON ct.cont_sid = c.cup_sid AND ct.cont_contid = cs.cs_id 
LEFT JOIN instruments i ON i.inst_id = c.cup_instrument 
LEFT JOIN devices d ON d.dev_id = i.inst_devid
WHERE 
     ct.cont_sid = {sid_} AND ct.cont_contid = {contId_}
";
                    var l = FromQuery(dbSQL, query);
                    if (l.Count > 0) return l[0];
                    return new ContainerLabelDto();
                }
            }
            catch (Exception ex)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "ContainerLabelModel-FromId", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "ContainerLabelModel- FromId, " + ex.Message;
                return new ContainerLabelDto();
            }
        }
        /// <summary>
        /// Returns every row for one cont_id ordered by container type code. An error and no rows
        /// both give an empty list.
        /// </summary>
        public static List<ContainerLabelDto> FromId(int? id_)
        {
            try
            {
                Status = new DataBaseStatus();
                using (var dbSQL = new MySqlClientProxy())
                {
                    var query = $@"
SELECT
    ct.cont_id, c.cup_id, c.cup_seq, c.cup_trayCup, c.cup_idx, c.cup_instrument,
    cs.cs_code, cs.cs_labels, ws.w_name, ct.facility 
FROM cups c
LEFT JOIN workstations ws ON ws.w_id = c.cup_wid 
LEFT JOIN containerstatic cs ON cs.cs_id = c.cup_container 
LEFT JOIN container ct ON ct.cont_sid = c.cup_sid AND ct.cont_contid = cs.cs_id 
LEFT JOIN instruments i ON i.inst_id = c.cup_instrument 
LEFT JOIN devices d ON d.dev_id = i.inst_devid
WHERE 
    ct.cont_id = {id_}
ORDER BY cs.cs_code";
                    return FromQuery(dbSQL, query);
                }
            }
            catch (Exception ex)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "ContainerLabelModel-FromId", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "ContainerLabelModel- FromId, " + ex.Message;
                return new List<ContainerLabelDto>();
            }
        }
        /// <summary>
        /// The container join here matches cont_idx to the cup's cup_containerid, not sample id
        /// plus container type. Container columns can therefore differ from the other lookups for
        /// the same cup. The filter is on the cup, so cups without a container record are kept.
        /// </summary>
        public static List<ContainerLabelDto> FromSid(int? sid_)
        {
            try
            {
                Status = new DataBaseStatus();
                using (var dbSQL = new MySqlClientProxy())
                {
                    var query = $@"
SELECT 
    ct.cont_id, c.cup_id, c.cup_seq, c.cup_trayCup, c.cup_idx, c.cup_instrument,
    cs.cs_code, cs.cs_labels, ws.w_name, ct.facility 
FROM 
    cups c
LEFT JOIN workstations ws ON ws.w_id = c.cup_wid 
LEFT JOIN containerstatic cs ON cs.cs_id = c.cup_container 
LEFT JOIN container ct ON ct.cont_idx = c.cup_containerid
LEFT JOIN instruments i ON i.inst_id = c.cup_instrument 
LEFT JOIN devices d ON d.dev_id = i.inst_devid
WHERE 
    c.cup_sid = {sid_}
ORDER BY 
    cs.cs_code";
                    return FromQuery(dbSQL, query);
                }
            }
            catch (Exception ex)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "ContainerLabelModel-FromSid", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "ContainerLabelModel-FromSid, " + ex.Message;
                return new List<ContainerLabelDto>();
            }
        }
        /// <summary>
        /// Shared by all lookups and reset at the start of each, so it describes only the most
        /// recent call.
        /// </summary>
        public static DataBaseStatus Status = new DataBaseStatus();

        public ContainerLabelDto Dto { get; set; }
        /// <summary>
        /// A fresh model per query keeps results from earlier calls out of this list.
        /// </summary>
        public List<ContainerLabelDto> lDto { get; set; } = new List<ContainerLabelDto>();
    }
}
