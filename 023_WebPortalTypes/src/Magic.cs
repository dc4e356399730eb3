namespace WebPortal.Types.Magic
{
    /// <summary>
    /// Display formats used when a client has no dateformat/timeformat setting.
    /// </summary>
    public static class Defaults
    {
        public const string DateFormat = "MM/dd/yyyy";
        public const string TimeFormat = "HH:mm";
    }

    /// <summary>
    /// Module names of the param table, spelled as stored.
    /// </summary>
    public enum ModuleName
    {
        system_settings,
    }
}
