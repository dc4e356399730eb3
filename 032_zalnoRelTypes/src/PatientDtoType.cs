/*
 * Holds one patient's demographics as settable properties, all optional strings except the
 * nullable birth time and the integer codes for race and ethnic group.
 */
using System;

namespace xLab.Types
{
    /// <summary>
    /// Demographics of a row of the patient table, as the web portal copies them.
    /// </summary>
    public class PatientDtoType
    {
        public string pt_mrn { get; set; }
        public string pt_ssn { get; set; }
        /// <summary>
        /// Unlike the time columns of the order and sample types, this one is nullable, so an
        /// unknown birth time stays null.
        /// </summary>
        public DateTime? pt_dob { get; set; }
        public string pt_sex { get; set; }
        public string pt_maidenname { get; set; }
        public string pt_lname { get; set; }
        public string pt_fname { get; set; }
        public string pt_mi { get; set; }
        /// <summary>
        /// Race and ethnic group are held as integer codes, not text.
        /// </summary>
        public int? pt_race { get; set; }
        public int? pt_ethnicgroup { get; set; }
        public string pt_addr1 { get; set; }
        public string pt_addr2 { get; set; }
        public string pt_city { get; set; }
        public string pt_city2 { get; set; }
        public string pt_state { get; set; }
        public string pt_zip { get; set; }
        public string pt_country { get; set; }
        public string pt_hphone { get; set; }
        public string pt_wphone { get; set; }
        public string pt_cell { get; set; }
        public string pt_email { get; set; }
    }
}
