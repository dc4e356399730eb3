/*
 * Reads the cellcarrier table and turns it into options for an xWidgets combo box, with a Select
 * entry added alongside the database rows.
 */
using System.Collections.Generic;
using prineTia.Framework;
using xLab.BsModel;
using xLab.Enums;

namespace xLab.Common
{
    public class CellCarrierDto
    {
        public int? idx { get; set; }
        public string carrier_name { get; set; }
        public string carrier_url { get; set; }

        /// <summary>
        /// Sentinel entry offered as the initial choice. Its idx comes from eBsAdditions.Select, so
        /// it is always set and MakeCbOptions can read .Value.
        /// </summary>
        public static CellCarrierDto Select = new CellCarrierDto
        {
            idx = (int)eBsAdditions.Select,
            carrier_name = BSModel.FromType(eBsAdditions.Select),
            carrier_url = "Select Carrier"
        };


    }

    public class CellCarrierModel
    {
        /// <summary>
        /// Runs a fresh query on each call. Any exception during the query or the conversion is
        /// caught and an empty list is returned, so a failure looks like a table with no rows.
        /// </summary>
        public static List<CellCarrierDto> ReadAll()
        {
            List<CellCarrierDto> tCell = new List<CellCarrierDto>();

            using (MySqlClient.MySqlClientProxy dbSQL = new MySqlClient.MySqlClientProxy())
            {
                try
                {
                    string qString = @"
SELECT
    *
FROM
    `cellcarrier`";

                    tCell = dbSQL.DtQuery(qString).ConvertTo<CellCarrierDto>();

                    return tCell;
                }
                catch (System.Exception)
                {
                    return new List<CellCarrierDto>();
                }

            }
        }

        /// <summary>
        /// Each argument replaces its default only when non-empty, so passing "" or omitting it
        /// keeps carrier_name and "Carrier Name". ReadAll runs on every call, so each combo built
        /// queries the database.
        /// </summary>
        public static xWidgets.ExCb MakeCbOptions(string DisplayMember = "", string DropDownColumns = "", string DropDownColumnsHeaders = "")
        {
            xWidgets.ExCb options = new xWidgets.ExCb
            {
                DisplayMember = "carrier_name",
                ValueMember = "idx",
                DropDownColumns = "carrier_name",
                DropDownColumnsHeaders = "Carrier Name",
                Opts = new List<int> { CellCarrierDto.Select.idx.Value },
                Bs = xWidgets.ModelBs.MakeBs<CellCarrierDto>(CellCarrierModel.ReadAll(), new List<CellCarrierDto> { CellCarrierDto.Select }),

            };

            if (!string.IsNullOrEmpty(DisplayMember)) options.DisplayMember = DisplayMember;
            if (!string.IsNullOrEmpty(DropDownColumns)) options.DropDownColumns = DropDownColumns;
            if (!string.IsNullOrEmpty(DropDownColumnsHeaders)) options.DropDownColumnsHeaders = DropDownColumnsHeaders;

            return options;
        }

    }
}
