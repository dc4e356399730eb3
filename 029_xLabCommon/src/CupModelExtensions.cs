/*
 * Turns database rows into CupDto objects for a CupModel. One overload builds a single row into
 * model.Dto, and the other appends a whole table's rows to model.lDto. Both read the same columns
 * through the DataRow helpers, leave container, container_guid and the result and test lists
 * untouched, and mark each object CURRENT because it matches stored data.
 */
using System.Data;
using prineTia.Framework;
using xLab.Enums;

namespace xLab.Common {
    public static class CupModelExtensions {

        /// <summary>
        /// Replaces any earlier model.Dto with a new object built from dr_. The method returns that
        /// same object, so the caller and the model hold one shared instance.
        /// </summary>
        public static CupDto Init(this CupModel model, DataRow dr_) {

            // Status is set to CURRENT, so a save keyed on NEW or UPDATED would pass this object
            // over until it is changed.
            model.Dto = new CupDto() {

                cup_idx = dr_.ToInt("cup_idx"),
                cup_sid = dr_.ToInt("cup_sid"),
                cup_container = dr_.ToInt("cup_container"),
                cup_id = dr_.ToDbString("cup_id"),
                cup_seq = dr_.ToDbString("cup_seq"),                
                cup_traycup = dr_.ToDbString("cup_traycup"),
                cup_wid = dr_.ToInt("cup_wid"),
                cup_dtcollected = dr_.DbToDateTime("cup_dtcollected"),                
                cup_collected = dr_.ToBool("cup_collected"),
                cup_status = dr_.ToDbString("cup_status"),
                cup_stype = dr_.ToInt("cup_stype"),
                res_composit = dr_.ToDbString("res_composit"),               
                cup_referenceby = dr_.ToInt("cup_referenceby"),
                cup_instrument = dr_.ToInt("cup_instrument"),
                cup_containerid = dr_.ToInt("cup_containerid"),                 
                Status = eStatus.CURRENT,

            };
            return model.Dto;

        }//Init

        /// <summary>
        /// Initializes the cup list.
        /// </summary>
        public static void Init(this CupModel model, DataTable dt_) {
            // Rows are appended without clearing lDto first, so calling this twice with the same
            // table leaves each cup in the list twice. An empty table leaves lDto unchanged.
            foreach (DataRow dr in dt_.Rows) {
                model.lDto.Add(new CupDto(){
                    cup_idx = dr.ToInt("cup_idx"),
                    cup_sid = dr.ToInt("cup_sid"),
                    cup_container = dr.ToInt("cup_container"),
                    cup_id = dr.ToDbString("cup_id"),
                    cup_seq = dr.ToDbString("cup_seq"),
                    cup_traycup = dr.ToDbString("cup_traycup"),
                    cup_wid = dr.ToInt("cup_wid"),
                    cup_dtcollected = dr.DbToDateTime("cup_dtcollected"),
                    cup_collected = dr.ToBool("cup_collected"),
                    cup_status = dr.ToDbString("cup_status"),
                    cup_stype = dr.ToInt("cup_stype"),
                    res_composit = dr.ToDbString("res_composit"),
                    cup_referenceby = dr.ToInt("cup_referenceby"),
                    cup_instrument = dr.ToInt("cup_instrument"),
                    cup_containerid = dr.ToInt("cup_containerid"),
                    Status = eStatus.CURRENT,
                });
            }//foreach
        }//Init

        public static void CrInit(this CupModel model_, DataTable dt_) {
            foreach (DataRow dr in dt_.Rows) {
            }
        }//Init
    }

}
