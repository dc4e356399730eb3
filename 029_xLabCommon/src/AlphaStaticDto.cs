/*
 * Represents one alpha result code row, with a nullable id and flag and a tracking status, and
 * provides three shared placeholder entries. Select, New and Default carry the ids -2, -1 and -3.
 * These are all below 1, the bound under which AlphaStaticModel.InsertOrUpdate treats an insert
 * key as failed, so they differ from the keys that method accepts.
 */
using System.Linq;

using xLab.Enums;
using xLab.BsModel;

namespace xLab.Common
{
    public class AlphaStaticDto
    {
        //--------------------------------
        // pk
        //--------------------------------
        public int? ars_id
        {
            get { return _ars_id; }
            set { _ars_id = value; }
        }

        public string ars_code { get; set; } = string.Empty;
        public string ars_desc { get; set; } = string.Empty;

        public int? ars_flag
        {
            get { return _ars_flag; }
            set { _ars_flag = value; }
        }

        public eStatus Status { get; set; } = eStatus.New;

        private int? _ars_id = null;
        private int? _ars_flag = null;

        /// <summary>
        /// This is one shared static instance: every caller gets the same object, and changing its
        /// fields changes it for all of them. AlphaStaticModel.MakeCbOptions uses it when no
        /// options are passed.
        /// </summary>
        public static AlphaStaticDto Select = new AlphaStaticDto()
        {
            ars_id = -2,
            ars_code = BSModel.FromType(eBsAdditions.Select),
            ars_desc = "Select Alpha Result"
        };

        public static AlphaStaticDto New = new AlphaStaticDto()
        {
            ars_id = -1,
            ars_code = BSModel.FromType(eBsAdditions.New),
            ars_desc = "New Alpha Result"
        };

        public static AlphaStaticDto Default = new AlphaStaticDto()
        {
            ars_id = -3,
            ars_code = BSModel.FromType(eBsAdditions.Default),
            ars_desc = "Default Alpha Result"
        };
    }
}
