/*
 * Holds fixed maximum character lengths for Tprz range and accuracy texts, registry type-size
 * number and service code.
 */
namespace ZALNOREL
{
    internal static class TprzDirectoryRules
    {
        public const int RangeTextMaxLength = 160;
        public const int AccuracyTextMaxLength = 140;
        public const int RegistryTypeSizeNumberMaxLength = 8;
        public const int ServiceCodeMaxLength = 10;
    }
}
