/*
 * Reads export maps from MySQL and offers them in a combo box. MakeCbOptions passes
 * ReadByFacility's rows, built by FromRow, to ModelBs.MakeBs together with the extra entries.
 * ReadById returns one map with its ordered output columns. Every reader opens and disposes its
 * own client and swallows exceptions, so a failed read shows up as an empty list or null, never as
 * an error.
 */
using MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using prineTia.Framework;
using xLab.Enums;
using xWidgets;

namespace xLab.Common
{
    /// <summary>
    /// The export definitions of cExportTo/cExportMaint: a map (table maptoxlsx) holds the query
    /// parts run for a facility; its entries (table xlsxtoxlab) name each output column (key) and
    /// the column or function (value) that fills it. Table xlsxparameters lists the parameters a
    /// map's query may use.
    /// </summary>
    public class MapToXlsxModel
    {
        /// <summary>
        /// Returns the parameters in idx order. If the query throws, only the rows added before the
        /// failure are returned, possibly none.
        /// </summary>
        public static List<XlsxParametersDto> ReadParameters()
        {
            var list = new List<XlsxParametersDto>();
            try
            {
                using (MySqlClientProxy msclient = new MySqlClientProxy())
                {
                    foreach (DataRow item in msclient.DtQuery("SELECT `parameter`,`paramtype` FROM `xlsxparameters` ORDER BY `idx`").Rows)
                    {
                        list.Add(new XlsxParametersDto { parameter = item.ToDbString("parameter"), paramtype = item.ToDbString("paramtype") });
                    }
                }
            }
            catch (Exception)
            {
            }
            return list;
        }

        /// <summary>The maps of a facility, without their entries.</summary>
        private static List<MapToXlsxDto> ReadByFacility(int? facility_)
        {
            var list = new List<MapToXlsxDto>();
            try
            {
                using (MySqlClientProxy msclient = new MySqlClientProxy())
                {
                    // Clears earlier parameters and binds @Facility, which the query below uses.
                    // The maps come back sorted by map_name.
                    msclient.ClearParameters();
                    msclient.SetAndAdd("@Facility", facility_, msclient);
                    foreach (DataRow item in msclient.DtQuery(@"
SELECT
    `idx`,`facility`,`map_code`,`map_name`,`map_desc`,`map_select`,`map_where`,`map_orderby`
FROM
    `maptoxlsx`
WHERE
    `facility` = @Facility
ORDER BY
    `map_name`").Rows)
                    {
                        list.Add(FromRow(item));
                    }
                }
            }
            catch (Exception)
            {
            }
            return list;
        }

        /// <summary>
        /// Both readers use this, so the list and the single read fill the same fields. It leaves
        /// the entries list empty, and only ReadById fills it.
        /// </summary>
        private static MapToXlsxDto FromRow(DataRow item_) => new MapToXlsxDto
        {
            idx = item_.ToInt("idx"),
            facility = item_.ToInt("facility"),
            map_code = item_.ToDbString("map_code"),
            map_name = item_.ToDbString("map_name"),
            map_desc = item_.ToDbString("map_desc"),
            map_select = item_.ToDbString("map_select"),
            map_where = item_.ToDbString("map_where"),
            map_orderby = item_.ToDbString("map_orderby")
        };

        /// <summary>The map with its entries in their order; null when it is not found.</summary>
        public static MapToXlsxDto ReadById(int id_)
        {
            try
            {
                using (MySqlClientProxy msclient = new MySqlClientProxy())
                {
                    msclient.ClearParameters();
                    msclient.SetAndAdd("@Idx", id_, msclient);
                    DataTable table = msclient.DtQuery("SELECT * FROM `maptoxlsx` WHERE `idx` = @Idx");
                    // Zero rows and more than one row both give null, so a caller gets a map only
                    // for a single match.
                    if (table.Rows.Count != 1)
                    {
                        return null;
                    }
                    MapToXlsxDto map = FromRow(table.Rows[0]);
                    // This second query reuses the @Idx bound before the first one, so no new
                    // parameter is added. The entries come in idx order.
                    foreach (DataRow item in msclient.DtQuery("SELECT `key`,`value` FROM `xlsxtoxlab` WHERE `map_idx` = @Idx ORDER BY `idx`").Rows)
                    {
                        map.xlsxtoxlab.Add(new XlsxToXlabDto { key = item.ToDbString("key"), value = item.ToDbString("value") });
                    }
                    return map;
                }
            }
            catch (Exception)
            {
                // Any failure gives null, including one after the map row was read, so a partly
                // read map is never returned.
                return null;
            }
        }

        /// <summary>
        /// Builds the combo box for picking one of a facility's maps. With result null the extras
        /// are just Select, so ops is [(int)eBsAdditions.Select] and MakeBs gets the facility's
        /// maps plus that entry. A non-null result is used as given.
        /// </summary>
        public static ExCb MakeCbOptions(
            int? facility,
            string name = "",
            string map_desc = "",
            string DropDownColumnsHeaders = "",
            List<MapToXlsxDto> result = null)
        {
            ExCb _cb = new ExCb { DisplayMember = "map_name", ValueMember = "idx", DropDownColumns = "map_code,map_name", DropDownColumnsHeaders = "Code\r\nName", FacilityCol = String.Empty, FacilityId = null };
            if (result == null)
            {
                result = new List<MapToXlsxDto> { MapToXlsxDto.Select };
            }
            List<int> ops = new List<int>();
            foreach (var op in result)
            {
                // The cast throws InvalidOperationException for an entry whose idx is null, so
                // every extra entry must carry an id.
                ops.Add((int)op.idx);
            }
            _cb.Opts = ops;
            // ReadByFacility swallows errors, so when the read fails MakeBs receives an empty list
            // of maps.
            _cb.Bs = ModelBs.MakeBs(ReadByFacility(facility), result);

            // Empty arguments keep the defaults: name is the display member, map_desc the
            // drop-down columns.
            if (!String.IsNullOrEmpty(name))
            {
                _cb.DisplayMember = name;
            }
            if (!String.IsNullOrEmpty(map_desc))
            {
                _cb.DropDownColumns = map_desc;
            }
            if (!String.IsNullOrEmpty(DropDownColumnsHeaders))
            {
                _cb.DropDownColumnsHeaders = DropDownColumnsHeaders;
            }
            return _cb;
        }
    }

    public class MapToXlsxDto
    {
        public int? idx { get; set; }
        public int? facility { get; set; }
        public string map_code { get; set; }
        public string map_name { get; set; }
        public string map_desc { get; set; }
        public string map_select { get; set; }
        public string map_where { get; set; }
        public string map_orderby { get; set; }
        /// <summary>
        /// Starts as an empty list, so maps read by ReadByFacility have no entries rather than
        /// null.
        /// </summary>
        public List<XlsxToXlabDto> xlsxtoxlab { get; set; } = new List<XlsxToXlabDto>();

        /// <summary>
        /// Shared placeholder entries in mutable static fields. Their idx comes from eBsAdditions,
        /// and MakeCbOptions uses Select when it is given no list.
        /// </summary>
        public static MapToXlsxDto Select = new MapToXlsxDto { idx = (int)eBsAdditions.Select, map_code = BsModel.BSModel.FromType(eBsAdditions.Select), map_name = "Select Export" };
        public static MapToXlsxDto New = new MapToXlsxDto { idx = (int)eBsAdditions.New, map_code = BsModel.BSModel.FromType(eBsAdditions.New), map_name = "New Export" };
    }

    /// <summary>One output column of a map: its heading (key) and its source (value).</summary>
    public class XlsxToXlabDto
    {
        public string key { get; set; }
        public string value { get; set; }
    }

    public class XlsxParametersDto
    {
        public string parameter { get; set; }
        public string paramtype { get; set; }
    }
}
