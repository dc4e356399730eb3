/*
 * Read-only event data holding the percentage uploaded so far, computed from bytes sent over the
 * local file length.
 */
using System;

namespace ftpClient
{
    public class UploadProgressArgs : EventArgs
    {
        private decimal _pctUploaded;
        public decimal PctUploaded
        {
            get { return _pctUploaded; }
        }
        public UploadProgressArgs(decimal pctUploaded_)
        {
            _pctUploaded = pctUploaded_;
        }
    }
}
