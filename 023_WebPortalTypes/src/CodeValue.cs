/*
 * Data-annotation base pair of a required code and a required display value.
 */
using System.ComponentModel.DataAnnotations;


namespace WebPortal.Types
{
    public class CodeValue
    {
        [Required]
        public string Code { get; set; }

        [Required]
        public string Value { get; set; }
    }
}
