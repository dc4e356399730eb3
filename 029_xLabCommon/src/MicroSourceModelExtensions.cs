/*
 * Fills a MicroSourceModel's lDto from query rows, one MicroSourceDto per row, each marked Read.
 */
using MySqlClient;
using System.Data;
using prineTia.Framework;
using xLab.Enums;
using xLab.Types;
using xWidgets;

namespace xLab.Common
{
    public static class MicroSourceModelExtensions
    {
        /// <summary>
        /// Rows are appended without clearing lDto first, and srctomedia keeps its default empty
        /// list.
        /// </summary>
        public static void Init(this MicroSourceModel model_, DataTable dt_)
        {
            foreach (DataRow dr in dt_.Rows)
            {
                model_.lDto.Add(new MicroSourceDto()
                {
                    src_idx = dr.ToInt("src_idx"),
                    src_code = dr.ToDbString("src_code"),
                    src_name = dr.ToDbString("src_name"),
                    src_type = dr.ToInt("src_type"),
                    lastmodified = dr.DbToDateTime("lastmodified"),
                    Status = eStatus.Read
                });
            }
        }
    }

    

    

    

    
}
