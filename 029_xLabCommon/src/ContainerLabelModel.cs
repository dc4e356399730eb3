/*
 * Holds one container label's container, cup and label fields, and fills a ContainerLabelModel's
 * lDto from a DataTable. Each row becomes one ContainerLabelDto, copying columns of the same name:
 * text columns through ToDbString and numeric ones through ToInt into nullable ints.
 */
using System.Data;
using MySqlClient;
using xLab.Common;
using static xLab.Common.QSCommonEnv;
using xLab.Enums;
using prineTia.Framework;

namespace xLab.Common
{
    public class ContainerLabelDto
    {
        public string cont_id;
        public string cup_id;
        public string cup_seq;
        public string cup_trayCup;
        public int? cup_idx;
        public int? cup_instrument;
        public string cs_code;
        public string w_name;
        public int? cs_labels;
        public int? facility;

    }

    public static class ContainerLabelModelExtensions
    {
        /// <summary>
        /// Appends to lDto without clearing it, so calling Init twice adds each row again.
        /// </summary>
        public static void Init(this ContainerLabelModel model_, DataTable dt_)
        {
            foreach (DataRow dr in dt_.Rows)
            {
                model_.lDto.Add(new ContainerLabelDto() 
                {
                    cont_id = dr.ToDbString("cont_id"),
                    cup_id = dr.ToDbString("cup_id"),
                    cup_seq = dr.ToDbString("cup_seq"),
                    cup_trayCup = dr.ToDbString("cup_trayCup"),
                    cup_idx = dr.ToInt("cup_idx"),
                    cup_instrument = dr.ToInt("cup_instrument"),
                    cs_code = dr.ToDbString("cs_code"),
                    w_name = dr.ToDbString("w_name"),
                    cs_labels = dr.ToInt("cs_labels"),
                    facility = dr.ToInt("facility"),
                });

            }
        }
    }
}
