/*
 * Holds fixed maximum character lengths for person fields, covering names, contact details,
 * external id and guid. Notes may run far longer, up to 2000.
 */
namespace ZALNOREL
{
    internal static class PrsnDirectoryRules
    {
        public const int EmailMaxLength = 50;
        public const int ExternalIdMaxLength = 50;
        public const int FirstNameMaxLength = 25;
        public const int FullNameMaxLength = 35;
        public const int GuidMaxLength = 50;
        public const int LastNameMaxLength = 30;
        public const int NotesMaxLength = 2000;
        public const int PatronymicMaxLength = 25;
        public const int PhoneMaxLength = 50;
    }
}
