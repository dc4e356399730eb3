/*
 * Copies a directory tree to a destination, creating each subdirectory and recursing into it
 * before copying that level's files, and reports progress through an optional callback. Static
 * counters hold the total and processed counts across the whole recursion. Only the outermost call
 * resets them, computes the total and reports START and END. Any exception reports ERROR and
 * returns false, and that false result travels back up through every caller.
 */
using AsyncTypes;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.IO;

namespace DirectoryClone
{
    public class CloneDirectory
    {
        static int m_totalCount = 0;
        static int m_filesProcessed = 0;

        /// <summary>
        /// The public entry always marks the call as outermost.
        /// </summary>
        public static Task<bool> CloneDirAsync(string SourceDir, string DestDir, Action<State, string, long, long> progress_)
        {
            return CloneDirAsync(SourceDir, DestDir, progress_, false);
        }

        private static async Task<bool> CloneDirAsync(string SourceDir, string DestDir, Action<State, string, long, long> progress_, bool nested)
        {
            // The counters are static, so only the outermost call starts them again from zero.
            if (!nested)
            {
                m_filesProcessed = 0;
                m_totalCount = 0;
            }
            try
            {
                // The total is computed once, before any copying, so every progress report uses
                // the same total.
                if (!nested)
                    m_totalCount = TotalFileCount(SourceDir);
                if (progress_ != null && !nested)
                    progress_(State.START, string.Format("Total Files to copy {0}",m_totalCount), m_totalCount, 0);
                if (!Directory.Exists(DestDir))
                    Directory.CreateDirectory(DestDir);
            }
            catch(Exception ex)
            {
                if (progress_ != null)
                    progress_(State.ERROR,ex.Message,  0,0);
                return false;
            }


            try
            {
                var dirs = Directory.GetDirectories(SourceDir);

                foreach (var dir in dirs)
                {
                    // Subdirectories also advance the processed counter, not only files.
                    m_filesProcessed++;
                    var dirName = Path.GetFileName(dir);
                    if (!Directory.Exists(Path.Combine(DestDir, dirName)))
                        Directory.CreateDirectory(Path.Combine(DestDir, dirName));
                    // A false result from the nested call skips the remaining entries at this
                    // level and is passed upward.
                    if (!await CloneDirAsync(dir, Path.Combine(DestDir, dirName),progress_, true))
                        return false;
                }

                var files = Directory.GetFiles(SourceDir);
                
                foreach (string file in files)
                {
                    // The copy runs on the thread pool, and the true argument overwrites any
                    // existing file at the destination.
                    await Task.Run(()=>File.Copy(file, Path.Combine(DestDir, Path.GetFileName(file)), true));
                    // The prefix increment counts the file before it is reported.
                    if (progress_ != null)
                        progress_(State.PROCESSING,file + " copied",m_totalCount,++m_filesProcessed);
                }
            }
            catch (Exception ex)
            {
                if (progress_ != null)
                    progress_(State.ERROR,ex.Message,m_totalCount,m_totalCount);
                return false;
            }
            if (progress_ != null && !nested)
                progress_(State.END,"Completed",m_totalCount,m_filesProcessed);
            return true;
        }

     

        
        private static int TotalFileCount(string path)
        {
            var result = 0;

            // The result adds the recursive count of the root to the recursive count of each
            // immediate subdirectory.
            result += GetFileCount(path);

            foreach (var directory in Directory.EnumerateDirectories(path))
            {
              
                result += GetFileCount(directory);
            }

            return result;
        }

        private static int GetFileCount(string directory)
        {
            // A null directory is replaced by an empty string, and files at every depth are
            // counted.
            return Directory.EnumerateFiles(directory ?? string.Empty, "*.*", SearchOption.AllDirectories).Select(file => file).Count();
           
        }

      
    }
}
