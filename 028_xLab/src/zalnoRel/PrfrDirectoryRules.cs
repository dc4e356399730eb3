/*
 * Holds fixed maximum character lengths for Prfr guid and personnel number.
 */
namespace ZALNOREL
{
    internal static class PrfrDirectoryRules
    {
        public const int GuidMaxLength = 50;
        public const int PersonnelNumberMaxLength = 25;
    }
}
