using System.Data;

namespace xLab.Common
{
    public static class DataRowEstatusExtensions
    {
        public static Enums.eStatus ToEstatus(this DataRow dr, string colname)
        {
            // A null row maps to OutOfService; a DBNull cell still throws on the conversion.
            if ((dr is null)) return Enums.eStatus.OutOfService;
            return (Enums.eStatus)System.Convert.ToInt32(dr[colname]);
        }
    }

}
