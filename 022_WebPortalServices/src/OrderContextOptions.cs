/*
 * Two boolean order flags, each with a Display attribute naming its label.
 */
using System.ComponentModel.DataAnnotations;

namespace WebPortal.Services
{
    public class OrderContextOptions
    {
        [Display(Name = "Collect now")]
        public bool CollectNow { get; set; }

        [Display(Name = "Fasting")]
        public bool Fasting { get; set; }
    }
}
