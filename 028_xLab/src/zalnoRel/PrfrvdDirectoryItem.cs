/*
 * Plain data holder linking one employment to one activity, with the activity's display name.
 */
namespace ZALNOREL
{
    public sealed class PrfrvdDirectoryItem
    {
        public int ActivityId { get; set; }

        public string? ActivityName { get; set; }

        public int EmploymentId { get; set; }

        public int Id { get; set; }
    }
}
