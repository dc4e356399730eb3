using System;
using System.Collections.Generic;
using System.Linq;
using MySqlClient;
using prineTia.Framework;

namespace xLab.Common
{
    /// <summary>
    /// Cache of the parameter sets of table paramsys: rows of one type form a dictionary of key and
    /// value; a report row names the report file of its key. A facility's own rows come first, the
    /// rows of no facility stand for every facility.
    /// </summary>
    public class ParamSysModel
    {
        public static List<ParamSysDto> Persistent = new List<ParamSysDto>();
        public ParamSysDto Dto { get; set; }
        public List<ParamSysDto> lDto { get; set; } = new List<ParamSysDto>();

        public static List<ParamSysDto> ReadPersistent()
        {
            try
            {
                using (var dbSQL = new MySqlClientProxy())
                {
                    var model = new ParamSysModel();
                    model.Init(dbSQL.DtQuery("Select * From paramsys"));
                    Persistent = model.lDto;
                }
            }
            catch (Exception ex)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "ParamSysModel-Persistent", ex.Message);
            }
            return Persistent;
        }

        private static List<ParamSysDto> ForFacility(Func<ParamSysDto, bool> match_, int? facility_)
        {
            var own = Persistent.Where(p => match_(p) && facility_ != null && p.facility == facility_).ToList();
            return own.Count > 0 ? own : Persistent.Where(p => match_(p) && p.facility == null).ToList();
        }

        public static xParamDictionary FromType(string type_, int? facility_ = null)
        {
            var dict = new xParamDictionary();
            foreach (var p in ForFacility(p => p.sType == type_, facility_))
                dict[p.sKey] = p.sValue;
            return dict;
        }

        public static xParamDictionary FromTypeKey(string type_, string key_, int? facility_ = null)
        {
            var dict = new xParamDictionary();
            foreach (var p in ForFacility(p => p.sType == type_ && p.sKey == key_, facility_))
                dict[p.sKey] = p.sValue;
            return dict;
        }

        /// <summary>Writes the set's keys into paramsys (as xLabShared's helper does) and reads the cache again.</summary>
        public static bool updateOrInsertParamSys(xParamDictionary dict_, string type_)
        {
            bool ok = new xLabShared.ParamSysHelper().updateOrInsertParamSys(dict_, type_);
            ReadPersistent();
            return ok;
        }

        /// <summary>Whether the drug screen reports are set up for the facility (report_type drugscreen).</summary>
        public static bool hasDrugScreen(int? facility_)
        {
            return FromType("report_type", facility_).ParamBool("drugscreen");
        }

        /// <summary>Whether the facility uses pain management (sysparms UsePM).</summary>
        public static bool hasPainManagement(int? facility_)
        {
            return SysParamsModel.GetParam(SysParamsModel.SYSUsePM, facility_)?.sys_bool ?? false;
        }

        /// <summary>The report file of the key; empty when no row names one.</summary>
        public static string ReportFromKey(string key_, int? facility_ = null)
        {
            return ForFacility(p => p.sKey == key_ && !string.IsNullOrEmpty(p.sReport), facility_).FirstOrDefault()?.sReport ?? string.Empty;
        }
    }
}
