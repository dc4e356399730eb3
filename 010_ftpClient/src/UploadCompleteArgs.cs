/*
 * Carries the error text to UploadComplete handlers; FTPClient passes an empty string when the
 * upload succeeded.
 */
using System;

namespace ftpClient
{
    public class UploadCompleteArgs : EventArgs
    {
        private string _error;
        public string error
        {
            get { return _error; }
            set { _error = value; }
        }

        public UploadCompleteArgs(string msg_)
        {
            _error = msg_;
        }
    }
}
