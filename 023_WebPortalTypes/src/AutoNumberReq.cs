/*
 * Request and result types for auto-numbering; AutoNumber's Value and Error start empty, not null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dapper.Contrib.Extensions;

namespace WebPortal.Types
{
    public class AutoNumberReq : AuthClientIdReq
    {
        public String AutoType { get; set; }
        public String AutoSelect { get; set; }
    }

    [Table("autonumber")]
    public class AutoNumber
    {
        [System.Obsolete("TODO: [QX] refactor wrt insertion of Patient, Visit, Sample")]
        public static string AutoSelectType(List<ParamViewModel> parms_, string type_)
        {
            // Only the parameter name is upper-cased, so type_ must already be upper case:
            // "SAMPLE" matches "sample_Generate". No match or a null value yields "0".
            string selectType = parms_.FirstOrDefault(p => p.name.ToUpper() == type_ + "_GENERATE")?.value
                                ?? "0";
            return selectType;
        }

        public string Value { get; set; } = String.Empty;
        public string Error { get; set; } = String.Empty;
    }
}
