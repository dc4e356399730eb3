/*
 * Form models for adding and editing a physician. Both carry the same fields and length limits;
 * only the edit model has an id, which the edit ToEntity overload copies into Physician_id.
 */
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace WebPortal.Types
{
    public class PhysicianAddModel
    {
        [Required]
        [Display(Name = "Code")]
        [MaxLength(12)]
        public string code { get; set; }

        [Required]
        [Display(Name = "UPIN")]
        [MaxLength(21)]
        public string upin { get; set; }

        [Required]
        [Display(Name = "First name")]
        [MaxLength(100)]
        public string firstName { get; set; }

        [Required]
        [Display(Name = "Last name")]
        [MaxLength(100)]
        public string lastName { get; set; }

        /// <summary>
        /// Middle name is optional and capped at 20 characters, unlike the required 100-character
        /// first and last names.
        /// </summary>
        [Display(Name = "Middle Name")]
        [MaxLength(20)]
        public string middleName { get; set; }

        /// <summary>
        /// Newtonsoft.Json reads and writes this flag under the name chkEnabled, so a JSON body
        /// with a key named enabled leaves it false.
        /// </summary>
        [Display(Name = "Enabled")]
        [JsonProperty("chkEnabled")]
        public bool enabled { get; set; }
    }

    public class PhysicianEditModel
    {
        /// <summary>
        /// Copied into Physician_id by the PhysicianEditModel overload of ToEntity.
        /// </summary>
        [Required]
        [Display(Name = "Id")]
        public int id { get; set; }

        [Required]
        [Display(Name = "Code")]
        [MaxLength(12)]
        public string code { get; set; }

        [Required]
        [Display(Name = "UPIN")]
        [MaxLength(21)]
        public string upin { get; set; }

        [Required]
        [Display(Name = "First name")]
        [MaxLength(100)]
        public string firstName { get; set; }

        [Required]
        [Display(Name = "Last name")]
        [MaxLength(100)]
        public string lastName { get; set; }

        [Display(Name = "Middle Name")]
        [MaxLength(20)]
        public string middleName { get; set; }

        [Display(Name = "Enabled")]
        [JsonProperty("chkEnabled")]
        public bool enabled { get; set; }
    }
}
