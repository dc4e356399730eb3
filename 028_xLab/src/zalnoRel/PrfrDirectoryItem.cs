/*
 * Flat data holder for one employment row, with organization, position, person, PIN, vacation and
 * hire or dismissal dates, plus activity and stamp names joined into single strings.
 */
using System;

namespace ZALNOREL
{
    public sealed class PrfrDirectoryItem
    {
        public string? ActivityNames { get; set; }

        public DateTime? DismissalDate { get; set; }

        public int EmploymentId { get; set; }

        /// <summary>
        /// Id is an alias of EmploymentId: both accessors use the same storage, so setting Id to 5
        /// makes EmploymentId 5, and no separate row id exists.
        /// </summary>
        public int Id
        {
            get => EmploymentId;
            set => EmploymentId = value;
        }

        public string? Guid { get; set; }

        public DateTime? HireDate { get; set; }

        public bool? IsPinAuth { get; set; }

        public DateTime? LastVacationEndDate { get; set; }

        public DateTime? LastVacationStartDate { get; set; }

        public DateTime? NextVacationEndDate { get; set; }

        public DateTime? NextVacationStartDate { get; set; }

        public int OrganizationId { get; set; }

        public string? OrganizationName { get; set; }

        public int PersonId { get; set; }

        public string? PersonnelNumber { get; set; }

        public DateTime? PinChangedAt { get; set; }

        public string? PinHash { get; set; }

        public int? PositionId { get; set; }

        public string? PositionName { get; set; }

        public DateTime? PositionStartDate { get; set; }

        public DateTime? QualificationPlanDate { get; set; }

        public string? StampNames { get; set; }
    }
}
