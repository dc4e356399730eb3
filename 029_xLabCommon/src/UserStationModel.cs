/*
 * Keeps a process-wide list of workstation rows from table xclient. ReadPersistent refreshes it by
 * running a temporary model whose Init receives the whole query table.
 */
using System;
using System.Collections.Generic;
using MySqlClient;

namespace xLab.Common
{
    /// <summary>
    /// Cache of the workstations the client runs on (table xclient).
    /// </summary>
    public class UserStationModel
    {
        public static List<UserStationDto> Persistent = new List<UserStationDto>();
        public List<UserStationDto> lDto { get; set; } = new List<UserStationDto>();

        public static List<UserStationDto> ReadPersistent()
        {
            try
            {
                using (var dbSQL = new MySqlClientProxy())
                {
                    var model = new UserStationModel();
                    model.Init(dbSQL.DtQuery("Select * From xclient"));
                    Persistent = model.lDto;
                }
            }
            catch (Exception ex)
            {
                // On any failure the error is logged and Persistent keeps its earlier contents,
                // which are returned below. Before the first successful read that is an empty
                // list.
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "UserStationModel-Persistent", ex.Message);
            }
            return Persistent;
        }
    }
}
