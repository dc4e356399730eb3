using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using AsyncTypes;

namespace FileDownloader
{
    /// <summary>Downloads an update file over HTTP.</summary>
    public static class FileDownloader
    {
        /// <summary>
        /// Downloads url_ into dstPath_ (its folder is created), reporting START with the size,
        /// PROCESSING with the bytes received of the size, then END. When the server does not
        /// answer or send data within timeout_, or on any other failure, reports ERROR with the
        /// reason and returns false.
        /// </summary>
        public static Task<bool> StartDownload(string url_, string dstPath_, CancellationToken token_, TimeSpan timeout_, Action<State, string, long, long> progress_)
        {
            return Task.Run(() =>
            {
                try
                {
                    var request = (HttpWebRequest)WebRequest.Create(url_);
                    request.Timeout = request.ReadWriteTimeout = (int)timeout_.TotalMilliseconds;
                    using (var response = (HttpWebResponse)request.GetResponse())
                    using (var input = response.GetResponseStream())
                    {
                        long total = response.ContentLength;
                        progress_?.Invoke(State.START, null, total, 0);
                        Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(dstPath_)));
                        using (var output = File.Create(dstPath_))
                        {
                            var buffer = new byte[81920];
                            long received = 0;
                            int n;
                            while ((n = input.Read(buffer, 0, buffer.Length)) > 0)
                            {
                                token_.ThrowIfCancellationRequested();
                                output.Write(buffer, 0, n);
                                received += n;
                                progress_?.Invoke(State.PROCESSING, null, total, received);
                            }
                        }
                    }
                    progress_?.Invoke(State.END, null, 1, 1);
                    return true;
                }
                catch (Exception ex)
                {
                    progress_?.Invoke(State.ERROR, "Download of " + url_ + " failed: " + ex.Message, 0, 0);
                    return false;
                }
            });
        }
    }
}
