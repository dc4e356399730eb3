/*
 * Limits Spoi codes to 3 characters and names to 80.
 */
namespace ZALNOREL
{
    internal static class SpoiDirectoryRules
    {
        public const int CodeMaxLength = 3;
        public const int NameMaxLength = 80;
    }
}
