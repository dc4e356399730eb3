/*
 * Holds one system parameter row, made of type, key, value, report, description and facility, plus
 * the facility's display fields, with every string starting empty rather than null. A new instance
 * starts as NEW, and Clone builds a separate instance that carries the same data.
 */
using System;
using prineTia.Framework;
using xLab.Enums;

namespace xLab.Common
{
    public class ParamSysDto
    {
        string _type = string.Empty;
        public int? Idx { get => _idx; set => _idx = value; }
        private int? _idx = null;
        public string sType { get => _type; set => _type = value; }
        string _key = string.Empty;
        public string sKey { get => _key; set => _key = value; }
        string _value = string.Empty;
        public string sValue { get => _value; set => _value = value; }
        string _report = string.Empty;
        public string sReport { get => _report; set => _report = value; }
        string _description = string.Empty;
        public string sDescription { get => _description; set => _description = value; }
        DateTime _lastmodified;
        public DateTime lastmodified { get => _lastmodified; set => _lastmodified = value; }
        public xLab.Enums.eStatus Status { get; set; }
        public int? facility { get => _facility; set => _facility = value; }
        private int? _facility = null;
        public string FacilityName { get; set; } = string.Empty;
        public string FacilityCity { get; set; } = string.Empty;
        public string FacilityState { get; set; } = string.Empty;
        /// <summary>
        /// New objects count as NEW; loaders that read existing rows set None themselves.
        /// </summary>
        public ParamSysDto()
        {
            Status = eStatus.NEW;
        }
        /// <summary>
        /// Copies every field of other except Status, so the result is NEW from the constructor;
        /// the instance it is called on is never read.
        /// </summary>
        public ParamSysDto Clone(ParamSysDto other)
        {
            //ensure result is disconnected from original
            return new ParamSysDto()
            {
                Idx = other.Idx,
                sType = other.sType,
                sKey = other.sKey,
                sValue = other.sValue,
                sReport = other.sReport,
                sDescription = other.sDescription,
                lastmodified = other.lastmodified,
                facility = other.facility,
                FacilityCity = other.FacilityCity,
                FacilityName = other.FacilityName,
                FacilityState = other.FacilityState
            };
        }
    }
    /// <summary>
    /// Pairs an xParamDictionary with a type string.
    /// </summary>
    public class ParamSysDictList
    {
        public xParamDictionary dict { get; set; }
        public string type {get; set; }
    }

}
