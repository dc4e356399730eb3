using System;
using System.Collections.Generic;

namespace prineTia.Framework
{
    /// <summary>
    /// Named settings read from xml files and tables, all held as text; the typed readers return
    /// the given default (as text) when a key is missing.
    /// </summary>
    public class xParamDictionary : Dictionary<string, string>
    {
        public string ParamString(string key_, string default_ = null)
        {
            string value;
            return TryGetValue(key_, out value) ? value : default_;
        }

        /// <summary>
        /// "true" (any case) or "1" is true; anything else, or a missing key whose default is not
        /// true, is false.
        /// </summary>
        public bool ParamBool(string key_, string default_ = "false")
        {
            string value = ParamString(key_, default_);
            return value == "1" || string.Equals(value, "true", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>Text that is not a number gives 0.</summary>
        public int ParamInt(string key_, string default_ = "0")
        {
            int value;
            return int.TryParse(ParamString(key_, default_), out value) ? value : 0;
        }

        public long ParamLong(string key_, string default_ = "0")
        {
            long value;
            return long.TryParse(ParamString(key_, default_), out value) ? value : 0;
        }

        /// <summary>
        /// The level named by the key's text (a name or number of <see cref="LL"/>, any case), or
        /// default_ when the key is missing or names no level.
        /// </summary>
        public LL GetLogLevel(string key_, LL default_)
        {
            LL level;
            string value = ParamString(key_);
            return value != null && Enum.TryParse(value, true, out level) ? level : default_;
        }
    }
}
