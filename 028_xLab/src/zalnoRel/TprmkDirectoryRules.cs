/*
 * Holds fixed maximum character lengths for Tprmk time norm and verification codes.
 */
namespace ZALNOREL
{
    internal static class TprmkDirectoryRules
    {
        public const int TimeNormCodeMaxLength = 7;
        public const int VerificationCodeMaxLength = 15;
    }
}
