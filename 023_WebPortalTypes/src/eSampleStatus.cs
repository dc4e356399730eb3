/*
 * Status codes a sample or order can hold, kept as string constants so they compare directly with
 * string fields such as Sample.Status.
 */
namespace WebPortal.Types
{
    /// <summary>
    /// const members are implicitly static, so they are read as eSampleStatus.OrderReviewed without
    /// an instance.
    /// </summary>
    public class eSampleStatus
    {
        public const string SomeResults = "A";
        public const string OrderCanceled = "CA";
        public const string OrderOrdered = "O";
        public const string OrderCollected = "C";
        public const string OrderCompleted = "CM";
        public const string OrderDiscontinued = "DC";
        public const string OrderNotFound = "ER";
        public const string OrderOnHold = "HD";
        public const string OrderInProcess = "IP";
        public const string OrderReported = "RP";
        public const string OrderScheduled = "SC";
        public const string OrderPendingReview = "PR";
        public const string OrderReviewed = "RV";
    }
}
