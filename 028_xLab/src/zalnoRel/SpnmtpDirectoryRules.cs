/*
 * Holds fixed maximum character lengths for Spnmtp name and special name.
 */
namespace ZALNOREL
{
    internal static class SpnmtpDirectoryRules
    {
        public const int NameMaxLength = 150;
        public const int SpecialNameMaxLength = 150;
    }
}
