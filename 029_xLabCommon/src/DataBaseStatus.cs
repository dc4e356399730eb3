namespace xLab.Common
{
    /// <summary>
    /// The outcome of a model's last database call: Error with the message of what failed.
    /// </summary>
    public class DataBaseStatus
    {
        public eDbStatus Status { get; set; } = eDbStatus.None;
        public string Message { get; set; } = string.Empty;
    }
}
