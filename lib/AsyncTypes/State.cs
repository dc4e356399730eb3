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

        // The same stages under the names the updaters 018 and 020 switch on.
        Reset = START,
        Resetting = START,
        ready = PROCESSING,
        Incrementing = PROCESSING,
        Failed = ERROR,
        Failure = ERROR,
        Complete = END,
        Success = END,
    }
}
