/*
 * Holds a shared output directory and builds FileInfo and DirectoryInfo paths from it. Setting
 * OutputDir creates the folder. GetFileInfo(file) and GetDirectoryInfo both read that shared
 * directory, so OutputDir must be set before either is called.
 */
using System.IO;
using System.Windows.Forms;

namespace xLab.Common
{
    public class Utils
    {
        private static DirectoryInfo _outputDir;

        public static DirectoryInfo OutputDir
        {
            get
            {
                return _outputDir;
            }
            set
            {
                _outputDir = value;

                if (!_outputDir.Exists)
                {
                    _outputDir.Create();
                }
            }
        }

        /// <summary>
        /// By default an existing file at the path is deleted, so the caller writes to a fresh
        /// file.
        /// </summary>
        public static FileInfo GetFileInfoFromFullPath(
            string path, bool deleteIfExists = true
        )
        {
            FileInfo result = new FileInfo(path);

            if (deleteIfExists && result.Exists)
            {
                result.Delete();
            }

            return result;
        }

        public static FileInfo GetFileInfo(string file, bool deleteIfExists = true)
        {
            // With OutputDir C:\out and file a.xlsx this yields C:\out\a.xlsx, and an existing
            // file there is deleted when deleteIfExists is true.
            FileInfo result = new FileInfo(OutputDir.FullName + System.IO.Path.DirectorySeparatorChar + file);

            if (deleteIfExists && result.Exists)
            {
                result.Delete();
            }

            return result;
        }

        /// <summary>
        /// Same as the overload above, but it uses the given folder and ignores OutputDir.
        /// </summary>
        public static FileInfo GetFileInfo(DirectoryInfo altOutputDir, string file, bool deleteIfExists = true)
        {
            FileInfo result = new FileInfo(altOutputDir.FullName + System.IO.Path.DirectorySeparatorChar + file);

            if (deleteIfExists && result.Exists)
            {
                result.Delete();
            }

            return result;
        }

        internal static DirectoryInfo GetDirectoryInfo(string directory)
        {
            // Reads the backing field and creates the subfolder under it when missing.
            DirectoryInfo result = new DirectoryInfo(_outputDir.FullName + System.IO.Path.DirectorySeparatorChar + directory);

            if (!result.Exists)
            {
                result.Create();
            }

            return result;
        }
    }
}
