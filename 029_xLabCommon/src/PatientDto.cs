/*
 * Holds one patient row together with the visits read with it. PatientModel.Read fills it from a
 * joined query and marks it Existing, and PatientModel.InsertOrUpdate writes it back and saves
 * Visits under its MRN.
 */
using System;
using System.Collections.Generic;
using xLab.Enums;
using xLab.Types;

namespace xLab.Common
{
    /// <summary>
    /// A row of the patient table with the patient's visits (each with its samples).
    /// </summary>
    public class PatientDto : PatientDtoType
    {
        public int? pt_idx { get; set; } = null;
        public int? pt_facility { get; set; } = null;
        public string pt_placermrn { get; set; } = string.Empty;
        public int? pt_primaryphysician { get; set; } = null;
        public int? pt_primarylocation { get; set; } = null;
        public int? pt_species { get; set; } = null;
        public int? pt_salesrep { get; set; } = null;
        public string pt_comments { get; set; } = string.Empty;
        public int? pt_createby { get; set; } = null;
        public DateTime pt_dtcreate { get; set; } = DateTime.MinValue;
        public string pt_emrmrn { get; set; } = string.Empty;
        public DateTime? pt_tob { get; set; }
        public DateTime lastmodified { get; set; } = DateTime.MinValue;
        public eStatus status { get; set; } = eStatus.New;
        /// <summary>
        /// Status forwards to status, so both names read and write one value.
        /// </summary>
        public eStatus Status { get => status; set => status = value; }
        public List<VisitDto> Visits { get; set; } = new List<VisitDto>();
        /// <summary>
        /// Built from last name, first name and middle initial, e.g. Doe, John Q; an empty initial
        /// leaves a trailing space.
        /// </summary>
        public string FullName { get { return pt_lname + ", " + pt_fname + " " + pt_mi; } }
    }
}
