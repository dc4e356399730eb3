namespace xLab.Common
{
    /// <summary>
    /// define operator constain
    /// </summary>
    public class eQueActions
    {
        /// <summary>
        /// zip data
        /// </summary>
        public const string Compress = "compress";
        /// <summary>
        /// archive data
        /// </summary>
        public const string Archive = "archive";
    }
}
