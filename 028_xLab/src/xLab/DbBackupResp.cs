using System;

namespace xLab
{
    /// <summary>
    /// This is the class for the database backup response entity
    /// </summary>
    public class DbBackupResp
    {
        /// <summary>
        /// This is the Boolean flag that defines the success of the database backup activity
        /// </summary>
        public bool Success { get; set; }
        /// <summary>
        /// This is the string that is returned based on the success of the backup response that defines a condition 
        /// </summary>
        public string Message { get; set; }
    }
}
