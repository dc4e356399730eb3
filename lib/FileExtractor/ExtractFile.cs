using System;
using System.IO;
using System.IO.Compression;
using System.Threading.Tasks;
using AsyncTypes;

namespace FileExtractor
{
    /// <summary>Unpacks a downloaded update zip.</summary>
    public class ExtractFile
    {
        /// <summary>
        /// Unpacks every entry of zipPath_ under folder_, making its folders and overwriting files,
        /// reporting START with the entry count, PROCESSING per entry, then END. A failure is
        /// thrown to the caller.
        /// </summary>
        public Task ExtractAsync(string zipPath_, string folder_, Action<State, string, long, long> progress_)
        {
            return Task.Run(() =>
            {
                using (ZipArchive zip = ZipFile.OpenRead(zipPath_))
                {
                    int total = zip.Entries.Count, done = 0;
                    progress_?.Invoke(State.START, null, total, 0);
                    foreach (ZipArchiveEntry entry in zip.Entries)
                    {
                        string path = Path.Combine(folder_, entry.FullName);
                        Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
                        if (entry.Name.Length > 0)
                            entry.ExtractToFile(path, true);
                        progress_?.Invoke(State.PROCESSING, null, total, ++done);
                    }
                }
                progress_?.Invoke(State.END, null, 1, 1);
            });
        }
    }
}
