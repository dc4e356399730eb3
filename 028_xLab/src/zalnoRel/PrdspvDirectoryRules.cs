/*
 * Holds fixed maximum character lengths for Prdspv notes and stamp code.
 */
namespace ZALNOREL
{
    internal static class PrdspvDirectoryRules
    {
        public const int NotesMaxLength = 200;
        public const int StampCodeMaxLength = 20;
    }
}
