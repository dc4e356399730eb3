/*
 * Defines the cup data object that CupModelExtensions fills from database rows. It holds the cup's
 * column values, a linked container object, and lists of the cup's results and tests. It also
 * defines a small record that pairs a result id with a value and a composite status.
 */
namespace xLab.Common {
    using System;
    using System.Collections.Generic;
    using prineTia.Framework;
    using xLab.Enums;

    /// <summary>
    /// Data Class for Module 'cup'
    /// </summary>
    public class CupDto {

        #region Properties
        public eStatus Status;
        public int? cup_idx { get; set; }
        public int? cup_sid { get; set; }
        public int? cup_container { get; set; }
        public string cup_id { get; set; }
        public string cup_seq { get; set; }
        public string cup_traycup { get; set; }
        public int? cup_wid { get; set; }
        public DateTime cup_dtcollected { get; set; }
        public bool cup_collected { get; set; }
        public string cup_status { get; set; }
        public int? cup_stype { get; set; }
        public string res_composit { get; set; }
        public int? cup_referenceby { get; set; }
        public int? cup_instrument { get; set; }
        public int? cup_containerid { get; set; }
        public String container_guid { get; set; }
        /// <summary>
        /// container_guid and container are not set by the Init extensions, so they stay null after
        /// a row is read.
        /// </summary>
        public SampleContainerDto container { get; set; }
        #endregion

        #region Fields 
        /// <summary>
        /// Both lists start empty, not null, for every new cup, and the Init extensions leave them
        /// empty.
        /// </summary>
        public List<CresultsDto> crlist = new List<CresultsDto>();
        public List<CtestsDto> ctlist = new List<CtestsDto>();
        #endregion

    }
    public class ResultCompositStatus {
        public int? cr_rsid { get; set; }
        public String value { get; set; }
        public string CompositStatus { get; set; }
    }
}
