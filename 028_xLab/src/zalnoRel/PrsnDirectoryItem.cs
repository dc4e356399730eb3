/*
 * Flat data holder for one person: name parts and full name, contacts, external id and guid,
 * notes, and organization, activity and stamp names joined into single strings; it has no
 * behavior.
 */
using System;

namespace ZALNOREL
{
    public sealed class PrsnDirectoryItem
    {
        public string? ActivityNames { get; set; }

        public string? Email { get; set; }

        public string? ExternalId { get; set; }

        public string? FirstName { get; set; }

        public string? FullName { get; set; }

        public string? Guid { get; set; }

        public int Id { get; set; }

        public string? LastName { get; set; }

        public string? Notes { get; set; }

        public string? OrganizationNames { get; set; }

        public string? Patronymic { get; set; }

        public string? Phone { get; set; }

        public string? StampNames { get; set; }
    }
}
