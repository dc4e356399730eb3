namespace xLab.Dialogs
{
    /// <summary>
    /// One pending diagnosis-code change for a single lab test.
    /// </summary>
    public class IcdActions
    {
        public IcdActionCode ActionCode { get; set; }
        public int TestId { get; set; }
        public string IcdCode { get; set; }
    }

    /// <summary>
    /// What is to be done with the diagnosis code (nothing reads a value yet).
    /// </summary>
    public enum IcdActionCode
    {
    }
}
