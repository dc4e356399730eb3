/*
 * Flat row shape with no behavior, whose lowercase property names are what the grid binds to.
 */
using System;

namespace WebPortal.Types
{
    /// <summary>
    /// bound to the InBox grid
    /// </summary>
    public class InboxRowModel
    {
        public int Sid { get; set; }
        public string sampleId { get; set; }
        public string patientName { get; set; }
        public string patientMrn { get; set; }
        public string patientGender { get; set; }
        public DateTime? reportedOn { get; set; }
        /// <summary>
        /// Unlike reportedOn this cannot be null, so an unset birth date holds DateTime.MinValue.
        /// </summary>
        public DateTime patientDob { get; set; }
        public string status { get; set; }
        public string orders { get; set; }
        public string reportStatus { get; set; }
    }
}
