/*
 * Five exception types that only pass their message to Exception. None adds fields, so a catch
 * block tells them apart by type alone.
 */
using System;

namespace WebPortal.Types
{
    /// <summary>
    /// The portal's own errors; the API's exception filter turns each into its problem answer.
    /// </summary>
    public class WP2ObjectExistsException : Exception
    {
        public WP2ObjectExistsException(string message_) : base(message_) { }
    }

    public class WP2InvalidCredentialsException : Exception
    {
        public WP2InvalidCredentialsException(string message_) : base(message_) { }
    }

    public class WP2OrderSaveException : Exception
    {
        public WP2OrderSaveException(string message_) : base(message_) { }
    }

    public class WP2StoredProcedureException : Exception
    {
        public WP2StoredProcedureException(string message_) : base(message_) { }
    }

    /// <summary>
    /// This type derives from Exception, not System.NotImplementedException, so a catch of either
    /// one misses the other.
    /// </summary>
    public class WP2NotImplementedException : Exception
    {
        public WP2NotImplementedException(string message_) : base(message_) { }
    }
}
