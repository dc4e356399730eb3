/*
 * Plain data holder for one stamp entry linked to an employment: its own id, optional notes and
 * received date, and a stamp code with the stamp type's id and name; it has no behavior.
 */
using System;

namespace ZALNOREL
{
    public sealed class PrdspvDirectoryItem
    {
        public int EmploymentId { get; set; }

        public int Id { get; set; }

        public string? Notes { get; set; }

        public DateTime? ReceivedOn { get; set; }

        public string? StampCode { get; set; }

        public int StampTypeId { get; set; }

        public string? StampTypeName { get; set; }
    }
}
