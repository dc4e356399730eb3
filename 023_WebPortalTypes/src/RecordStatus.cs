/*
 * String names for a record's change state; PhysicianEntity and Sample start instances at New.
 */
namespace WebPortal.Types
{
    public class RecordStatus
    {
        public const string None = "None";
        public const string Existing = "Existing";
        public const string Dirty = "Dirty";
        public const string New = "New";
        public const string Delete = "Delete";
    }
}
