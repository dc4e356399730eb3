/*
 * Read-only event data holding the percentage downloaded so far, which FTPClient computes from
 * bytes received over the server-reported size.
 */
using System;

namespace ftpClient
{
    public class DownloadProgressArgs : EventArgs
    {
        private decimal _pctDownloaded;
        public decimal PctDownloaded
        {
            get { return _pctDownloaded; }
        }
        public DownloadProgressArgs(decimal pctDownloaded_)
        {
            _pctDownloaded = pctDownloaded_;
        }
    }
}
