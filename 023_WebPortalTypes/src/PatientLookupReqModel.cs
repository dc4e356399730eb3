/*
 * Search criteria for finding patients, added on top of the grid request fields of
 * SyncfusionGridReqModel. Every criterion is optional, and the length caps match those on
 * PatientViewModel.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace WebPortal.Types
{
    public class PatientLookupReqModel : SyncfusionGridReqModel
    {
        [MaxLength(30)]
        [Display(Name = "MRN")]
        public string mrn { get; set; }

        [MaxLength(12)]
        [Display(Name = "SSN")]
        public string ssn { get; set; }

        [MaxLength(100)]
        [Display(Name = "Last Name")]
        public string lastName { get; set; }

        [MaxLength(100)]
        [Display(Name = "First Name")]
        public string firstName { get; set; }

        [MaxLength(1)]
        [Display(Name = "Initial")]
        public string initial { get; set; }

        /// <summary>
        /// Nullable so a search can leave the birth date blank.
        /// </summary>
        [Display(Name = "Date of Birth")]
        public DateTime? dob { get; set; }

        [MaxLength(1)]
        [Display(Name = "Gender")]
        public string gender { get; set; }
    }
}
