namespace WebPortal.Types
{
    /// <summary>
    /// enum values must match equal label strings.
    /// string enum
    /// </summary>
    public class eInBoxFilter
    {
        /// <summary>
        /// Values double as display labels, so changing a string changes both the stored filter and
        /// its label.
        /// </summary>
        public const string NotReviewed = "NotReviewed";
        public const string PreviouslyReviewed = "PreviouslyReviewed";
        public const string All = "All";
    }
}
