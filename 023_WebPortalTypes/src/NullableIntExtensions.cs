/*
 * Maps zero to null; any other value, including null, returns unchanged.
 */
namespace WebPortal.Types
{
    public static class NullableIntExtensions
    {
        public static int? ZeroAsNull(this int? value_)
        {
            return value_ == 0 ? value_ = null : value_;
        }
    }
}
