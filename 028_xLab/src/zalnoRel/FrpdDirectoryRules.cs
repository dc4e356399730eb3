/*
 * Holds fixed maximum character lengths for Frpd guid, local code and name.
 */
namespace ZALNOREL
{
    internal static class FrpdDirectoryRules
    {
        public const int GuidMaxLength = 50;
        public const int LocalCodeMaxLength = 20;
        public const int NameMaxLength = 80;
    }
}
