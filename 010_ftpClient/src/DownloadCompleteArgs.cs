/*
 * Carries the error text to DownloadComplete handlers; FTPClient passes an empty string when the
 * download succeeded.
 */
using System;

namespace ftpClient
{
    public class DownloadCompleteArgs : EventArgs
    {
        private string _error;
        public string error
        {
            get { return _error; }
            set { _error = value; }
        }

        public DownloadCompleteArgs(string msg_)
        {
            _error = msg_;
        }
    }
}
