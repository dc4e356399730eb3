/*
 * Display shape for a physician, filled by PhysicianEntityExtensions.ToViewModel; it carries no
 * validation attributes and no record status.
 */
namespace WebPortal.Types
{
    public class PhysicianViewModel
    {
        public int id { get; set; }
        public string code { get; set; }
        public string upin { get; set; }
        public string firstName { get; set; }
        public string lastName { get; set; }
        public string middleName { get; set; }
        public bool enabled { get; set; }
    }
}
