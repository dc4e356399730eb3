/*
 * Holds fixed maximum character lengths for Tips type name, registry number and control code.
 */
namespace ZALNOREL
{
    internal static class TipsDirectoryRules
    {
        public const int TypeNameMaxLength = 160;
        public const int RegistryTypeNumberMaxLength = 8;
        public const int MetrControlCodeMaxLength = 11;
    }
}
