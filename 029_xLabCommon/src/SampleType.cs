/*
 * Holds one sample type row, plus four static placeholder entries (Select, New, Default, None),
 * each with a negative st_idx and a code from BSModel.FromType. The Init extension fills a model's
 * lDto from a DataTable and marks each row eOK.
 */
using System;
using System.Data;
using prineTia.Framework;

using xLab.Enums;
using MySqlClient;
using xLab.BsModel;

namespace xLab.Common
{
    public class SampleTypeDto
    {
        public int? st_idx { get; set; } = null;
        public string st_code { get; set; } = string.Empty;
        public string st_desc { get; set; } = string.Empty;

        /// <summary>
        /// Defaults to the time the object is created; Init overwrites it with the row's value.
        /// </summary>
        public DateTime lastmodified { get; set; } = DateTime.Now;
        public eStatus Status { get; set; } = eStatus.eNew;

        /// <summary>
        /// The placeholders are single shared instances, so a change to one of their fields is seen
        /// everywhere they are used.
        /// </summary>
        public static SampleTypeDto Select = new SampleTypeDto() {  st_idx=-2, st_code=BSModel.FromType(eBsAdditions.SelectSampleType), st_desc="Select Sample Type"};
        public static SampleTypeDto New = new SampleTypeDto() {  st_idx=-1, st_code=BSModel.FromType(eBsAdditions.NewSampleType), st_desc="New Sample Type"};
        public static SampleTypeDto Default = new SampleTypeDto() {  st_idx=-3, st_code=BSModel.FromType(eBsAdditions.DefaultSampleType), st_desc="Default Sample Type"};
        public static SampleTypeDto None = new SampleTypeDto() {  st_idx=-4, st_code=BSModel.FromType(eBsAdditions.NoneSampleType), st_desc=""};

    }

    public static class SampleTypeModelExtensions
    {
        /// <summary>
        /// Appends to lDto without clearing it, so a second call duplicates entries.
        /// </summary>
        public static void Init(this SampleTypeModel model_, System.Data.DataTable dt_)
        {
            foreach (System.Data.DataRow dr in dt_.Rows)
            {
                model_.lDto.Add(new SampleTypeDto
                {
                    st_idx = dr.ToInt("st_idx"),
                    st_code = dr.ToDbString("st_code"),
                    st_desc = dr.ToDbString("st_desc"),
                    lastmodified = dr.DbToDateTime("lastmodified"),
                    Status = eStatus.eOK
                });
            }
        }
    }

}
