/*
 * Defines string constants for header and footer positions, and for three types whose values equal
 * their own field names through nameof.
 */
namespace xLab.Common
{
    public class eHeaderFooterPosition
    {
        public const string header = "Header";
        public const string footer = "Footer";
        public const string neither = "Neither";
    }//END of CLASS eHeaderFooterPosition

    public class eHeadFootype
    {
        public const string sample = nameof(sample);
        public const string screen = nameof(screen);
        public const string pm = nameof(pm);
    }
}//END OF NAMESPACE
