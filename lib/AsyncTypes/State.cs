namespace AsyncTypes
{
    /// <summary>
    /// Stage of a long-running copy, download or extraction, as reported to its progress callback.
    /// </summary>
    public enum State
    {
        START,
        PROCESSING,
        ERROR,
        END,
    }
}
