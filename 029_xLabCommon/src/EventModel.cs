/*
 * Reads, deletes and inserts rows of the events table through a MySqlClientProxy, with each public
 * static method opening its own proxy in a using block. FromType builds a SELECT and hands the
 * resulting DataTable to a fresh EventModel, whose lDto list is returned. WriteEvent inserts a new
 * EventDto using the parameterised SET clause from setQuery. Every method catches any exception
 * and logs its message as a Database error, so callers get an empty list or an unchanged DTO
 * rather than an exception.
 */
using MySqlClient;
using static xLab.Common.QSCommonEnv;
using System;
using System.Collections.Generic;
using System.Data;
using prineTia.Framework;
using xLab.Enums;
using static xLabShared.xLogger;
namespace xLab.Common
{
    public class EventModel
    {
        /// <summary>
        /// Returns events for one facility, newest evn_dt first. A type_ whose value is zero drops
        /// the type filter, so events of every type for that facility come back; any other value is
        /// matched against evn_type by its integer value. Example: a type_ of value 3 with
        /// facility_ 7 yields WHERE evn_type = 3 AND evn_facility = 7.
        /// </summary>
        public static List<EventDto> FromType(eEventType type_ , int? facility_)
        {
            try
            {
                string sQuery = string.Empty;
                using (MySqlClientProxy cl = new MySqlClientProxy())
                {
                    EventModel em = new EventModel();
                    if(type_ != 0)
                    {
                        // Both values are put straight into the SQL text; a null facility_ reads
                        // the events that have no facility.
                        sQuery = $@"
SELECT
    * 
FROM 
    events
Where
    evn_type = {(int)type_}
AND
    evn_facility {(facility_.HasValue ? "= " + facility_.Value : "IS NULL")} 
ORDER BY 
    evn_dt DESC";
                    }
                    else
                    {
                        sQuery = $@"
SELECT
    * 
FROM 
    events
WHERE
    evn_facility {(facility_.HasValue ? "= " + facility_.Value : "IS NULL")} 
ORDER BY 
    evn_dt DESC
";
                    }
                    DataTable dT = cl.DtQuery(sQuery);
                    // The rows are handed to init on this instance, and the instance's lDto is
                    // what the caller gets back.
                    em.init(dT);
                    return em.lDto;
                }
            }
            catch (Exception ex)
            {
                xLog.logEvnt(ErrorType.Database, "GroupModel-Persistent", ex.Message);
                return new List<EventDto>();
            }
        }
        /// <summary>
        /// Deletes each DTO's row by evn_idx, sending one DELETE statement per item over a single
        /// proxy. The first failure ends the loop and is only logged. Statements already sent are
        /// not undone here, and later items in the list are not tried.
        /// </summary>
        public static void Delete(List<EventDto> ldto_)
        {
            try
            {
                using (MySqlClientProxy cl = new MySqlClientProxy())
                {
                    foreach (EventDto dto in ldto_)
                    {
                        cl.Delete($"DELETE FROM events WHERE evn_idx ={dto.evn_idx}");
                    }
                }
            }
            catch (Exception ex)
            {
                xLog.logEvnt(ErrorType.Database, "GroupModel-Persistent", ex.Message);
            }
        }
        /// <summary>
        /// Inserts the DTO only when its Status is New; any other status does nothing. The key
        /// returned by Insert is written back to evn_idx, and only a positive key moves Status to
        /// Update, so a second call after a successful insert adds no second row.
        /// </summary>
        public static void WriteEvent(EventDto Dto_)
        {
            try
            {
                using (MySqlClientProxy cl = new MySqlClientProxy())
                {
                    if (Dto_.Status == eStatus.New)
                    {
                        // setQuery runs as the argument, so its parameters are registered on cl
                        // before Insert executes.
                        Dto_.evn_idx = cl.Insert(setQuery(Dto_, cl, "Insert Into events ", true));
                        if (Dto_.evn_idx > 0) Dto_.Status = eStatus.Update;
                    }
                }
            }
            catch (Exception ex)
            {
                xLog.logEvnt(ErrorType.Database, "EventDto", ex.Message);
            }
        }
        static private string setQuery(EventDto dto_, MySqlClientProxy dbSQL, string sQuery, bool fNew)
        {
            sQuery += " Set evn_type = @Type";
            sQuery += " ,evn_dt = @DT";
            sQuery += " ,evn_info = @Info";
            sQuery += " ,evn_facility = @Facility";
            if (!fNew) sQuery += "  Where evn_idx = @IDX";
            dbSQL.AddWithValue("@Type", dto_.evn_type, eStringAfiOptions.Trim | eStringAfiOptions.DBEmpty);
            dbSQL.AddWithValue("@DT", dto_.evn_dt, eStringAfiOptions.Trim | eStringAfiOptions.DBEmpty);
            dbSQL.AddWithValue("@Info", dto_.evn_info, eStringAfiOptions.Trim | eStringAfiOptions.DBEmpty);
            dbSQL.AddWithValue("@Facility", dto_.evn_facility, eStringAfiOptions.Trim | eStringAfiOptions.DBEmpty);
            dbSQL.AddWithValue("@IDX", dto_.evn_idx, eStringAfiOptions.Trim | eStringAfiOptions.DBEmpty);
            return sQuery;
        }
        public EventDto Dto { get; set; }
        /// <summary>
        /// Starts empty; FromType returns it after init has run.
        /// </summary>
        public List<EventDto> lDto { get; set; } = new List<EventDto>();
    }
}
