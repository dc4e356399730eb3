/*
 * Loads US state rows from the states table on the commonxlab connection into a static cache and
 * turns them into combo box options. Read fills the shared Persistent list on first use through
 * ReadPersistent. MakeCbOptions binds that list, together with the Select placeholder row, to an
 * ExCb that shows state and uses idx as its value.
 */
using System.Collections.Generic;
using System.Data;
using prineTia.Framework;
using xLab.BsModel;
using xLab.Enums;
using MySqlClient;
using xWidgets;

namespace xLab.Common
{
    public class UsStateDto
    {
        public int? idx { get; set; }
        public string state { get; set; }
        public string abbr { get; set; }
        public string code { get; set; }

        /// <summary>
        /// Shared placeholder row passed to ModelBs.MakeBs along with the table rows; idx and state
        /// both come from eBsAdditions.Empty, and abbr and code stay null.
        /// </summary>
        public static UsStateDto Select =
            new UsStateDto
            {
                idx = (int?)eBsAdditions.Empty,
                state = BSModel.FromType(eBsAdditions.Empty),
            };

    }
    public class UsStateModel
    {
        public static List<UsStateDto> Persistent = new List<UsStateDto>();
        public static List<UsStateDto> ReadPersistent()
        {

            try
            {
                using (MySqlClientProxy client = new MySqlClientProxy("commonxlab"))
                {
                    string qry = @"
SELECT
    `idx`,`state`, `abbr`,`code`
FROM
    `states`";
                    Persistent = client.DtQuery(qry).ConvertToList<UsStateDto>();
                    return Persistent;
                }
            }
            catch (System.Exception)
            {
                // On any query or conversion failure the earlier cache is returned unchanged, and
                // it is still empty if nothing has loaded yet.
                return Persistent;
            }
        }
        static List<UsStateDto> Read()
        {
            // The query runs only while the cache is empty, so if the table has no rows, every
            // call queries again.
            if (Persistent.Count == 0)
                ReadPersistent();
            return Persistent;
        }
        public static ExCb MakeCbOptions(string DisplayMember = "", string DropDownColumns = "", string DropDownColumnsHeaders = "", List<TestGroupDto> opts = null)
        {
            return new ExCb
            {
                DisplayMember = "state",
                ValueMember = "idx",
                DropDownColumns = "state,abbr,code",
                DropDownColumnsHeaders = "State" + "\r\n" +
                                         "Abbr" + "\r\n" +
                                         "Code",
                FacilityCol = "facility",
                FacilityId = default(int?),
                Opts = new List<int> { (int)TestGroupDto.Select.idx },
                Bs = ModelBs.MakeBs(Read(), new List<UsStateDto> {
                    UsStateDto.Select,
                }),
            };
        }
    }
}
