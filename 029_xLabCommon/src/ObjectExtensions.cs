/*
 * Unboxes a value to eStatus, returning eStatus.Error for null.
 */
using xLab.Enums;

namespace xLab.Common
{
    public static class ObjectExtensions
    {
        public static eStatus OtoEstatus(this object value_)
        {
            if (value_ == null) return eStatus.Error;
            return (eStatus)value_;
        }
    }
}
