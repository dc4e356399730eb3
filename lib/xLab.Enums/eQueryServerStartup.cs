namespace xLab.Enums
{
    /// <summary>
    /// Where a service stands with its database connection, as the SyncServer (017) follows it
    /// through MySqlClient's connection events: opening, open (OpenConnectionFailed is the name
    /// the code uses for the state after the connection came up), waiting after a loss.
    /// </summary>
    public enum eQueryServerStartup
    {
        OpeningQueryServer,
        OpenConnectionFailed,
        WaitingForQueryServer,
    }
}
