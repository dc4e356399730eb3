/*
 * Provides file and stream helpers for temporary PDF work. Byte arrays, streams and files convert
 * into each other, images become single-page PDFs, and PDFs are merged or printed through
 * Ghostscript. Temporary files go into a fresh GUID-named folder, so DeleteFile can remove a file
 * together with its folder. Printing from a stream runs StreamToFile, then PdfPrint, then
 * DeleteFile, in that order. LogStdio sends Ghostscript's output to the logger and answers input
 * requests with newlines. CreateFile and FileToMemoryStream log errors and return null, while
 * CreatePdfFileFromByte and DeleteFile rethrow them wrapped in a new Exception.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using prineTia.Framework;

namespace xLab.Common
{
    public class APFileIO
    {
        /// <summary>
        /// The Ghostscript methods and LogStdio test this logger for null before each log call.
        /// </summary>
        private Logger m_log = null;
        private string root { get; set; }

        public APFileIO(string root_, Logger log_)
        {
            m_log = log_;

            root = root_;
           
        }

        public APFileIO(Logger log_)
        {
            m_log = log_;
            // Without an explicit root, temporary folders go under TorsaLor\temp in the
            // machine-wide application data folder.
            root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "TorsaLor", "temp");
        }

        public static string CreatePdfFileFromByte(byte[] data_, string filePath, string fileName_, string ext_ = "pdf")
        {
            // The GUID folder keeps separate calls apart, and the timestamp plus fileName_ form
            // the file name inside it, such as temp-<14 digits>_report.pdf.
            string f = Guid.NewGuid().ToString();
            string fname = "temp-" + DateTime.Now.ToString("yyyyMMddHHmmss") + "_" + fileName_ + "." + ext_;

            string newPath = Path.Combine(filePath, f);
            
            try
            {
                if (Directory.Exists(newPath))
                {
                    Directory.Delete(newPath);
                }
                else
                {
                    Directory.CreateDirectory(newPath);
                }

                newPath = Path.Combine(newPath, fname);

                // WriteAllBytes creates or overwrites the file. The full file path is returned,
                // and DeleteFile accepts it to remove the GUID folder as well.
                File.WriteAllBytes(newPath, data_);
            }
            catch (Exception x)
            {
                throw new Exception("APFileIO Error: " + x.Message);
            }

            return newPath;
        }

        /// <summary>
        /// Inside APFileIO this nested type hides System.IO.FileInfo. It only carries the names
        /// that CreateFile builds.
        /// </summary>
        public class FileInfo
        {
            public string name { get; set; }

            public string nameonly { get; set; }

            public string ext { get; set; }

            public string path { get; set; }

            public string fullFile { get; set; }
        }

        public FileInfo CreateFile(string ext_ = "pdf")
        {
            FileInfo loif = null;

            try
            {
                // Only the folder is created here; StreamToFile writes the file itself later,
                // using fullFile.
                string newPath = Path.Combine(root, Guid.NewGuid().ToString());

                if (Directory.Exists(newPath))
                {
                    Directory.Delete(newPath);
                }
                else
                {
                    Directory.CreateDirectory(newPath);
                }

                // name is nameonly plus "." plus ext_, and fullFile joins path with that name,
                // giving temp-<timestamp>.pdf inside the GUID folder.
                loif = new FileInfo() { name = "temp-" + DateTime.Now.ToString("yyyyMMddHHmmss") + "." + ext_, nameonly = "temp-" + DateTime.Now.ToString("yyyyMMddHHmmss"), ext = ext_, path = newPath, fullFile = Path.Combine(newPath, "temp-" + DateTime.Now.ToString("yyyyMMddHHmmss") + "." + ext_) };
            }
            catch (Exception x)
            {
                m_log.Error("APFileIO Error: " + x.Message);
            }

            // The result is null when the folder step threw, and StreamToFile checks for that
            // before writing.
            return loif;
        }

        public static void DeleteFile(string fullFilePath)
        {
            try
            {
                // The whole parent folder is deleted recursively, not only the file, so pass only
                // files that sit alone in a temporary folder, as CreateFile and
                // CreatePdfFileFromByte make them.
                if (Directory.Exists(Path.GetDirectoryName(fullFilePath)))
                {
                    if (File.Exists(fullFilePath)) File.Delete(fullFilePath);

                    Directory.Delete(Path.GetDirectoryName(fullFilePath), true);
                }
            }
            catch (Exception x)
            {
                throw new Exception("APFileIO Error: " + x.Message);
            }
        }

        bool IsDirectoryEmpty(string path)
        {
            return !Directory.EnumerateFileSystemEntries(path).Any();
        }

        public static Stream BitmapToStream(System.Drawing.Bitmap image)
        {
            MemoryStream ms = new MemoryStream();
            image.Save(ms, System.Drawing.Imaging.ImageFormat.Bmp);
            // The stream is rewound so the caller reads the bitmap from the start; the caller owns
            // and disposes it.
            ms.Position = 0;

            return ms;
        }

        public static Stream ConvertImageToPdfStream(Stream imgStream)
        {
            string f = Guid.NewGuid().ToString() + ".pdf";
            // This path is fixed rather than taken from root, and File.Create does not create
            // folders, so that folder must already exist.
            string saveFile = Path.Combine(@"C:\ProgramData\TorsaLor\temp", f);
            MemoryStream outStream = new MemoryStream();

            using (FileStream fs = File.Create(saveFile))
            {
                // Uses a landscape Letter page with zero margins; ScaleToFit shrinks or grows the
                // image to the page while keeping its aspect ratio.
                iTextSharp.text.Document document = new iTextSharp.text.Document(iTextSharp.text.PageSize.Letter.Rotate(), 0, 0, 0, 0);
                iTextSharp.text.pdf.PdfWriter writer = iTextSharp.text.pdf.PdfWriter.GetInstance(document, fs);
                document.Open();
                iTextSharp.text.Image image = iTextSharp.text.Image.GetInstance(imgStream);
                image.ScaleToFit(document.PageSize.Width, document.PageSize.Height);
                document.Add(image);

                writer.Flush();
                document.Close();

                // The finished PDF is copied into memory and the file deleted, so only the
                // returned stream, positioned at 0, remains.
                using (Stream s_ = File.OpenRead(saveFile))
                {
                    s_.CopyTo(outStream);
                    outStream.Seek(0, SeekOrigin.Begin);
                }

                File.Delete(saveFile);

                return outStream;
            }
        }

        public static void MergePDFs(string targetPath, List<Stream> pdfs)
        {
            // Pages are imported from each source in list order, and null entries are skipped.
            // When no pages were gathered nothing is saved, so targetPath may not exist
            // afterwards.
            using (PdfSharp.Pdf.PdfDocument targetDoc = new PdfSharp.Pdf.PdfDocument())
            {
                foreach (Stream pdf_ in pdfs)
                {
                    if (pdf_ == null) continue;

                    // Import mode is what lets pages from this document be added to targetDoc.
                    using (PdfSharp.Pdf.PdfDocument pdfDoc = PdfSharp.Pdf.IO.PdfReader.Open(pdf_, PdfSharp.Pdf.IO.PdfDocumentOpenMode.Import))
                    {
                        for (int i = 0; i < pdfDoc.PageCount; i++)
                        {
                            targetDoc.AddPage(pdfDoc.Pages[i]);
                        }
                    }
                }
                
                if (targetDoc.PageCount > 0) targetDoc.Save(targetPath);
            }
        }

        public static void StreamToFile(Stream fs, string path, string filename, bool fOverwrite = true)
        {
            string saveFile = Path.Combine(path, filename);
            // A missing folder is created. With fOverwrite false, an existing file is left
            // untouched and the stream is not read.
            if (!Directory.Exists(path)) Directory.CreateDirectory(path);

            // Create the file and copy stream to it.
            if (fOverwrite == false)
            {
                // If we ask not to overwrite then potentially exit out
                if (File.Exists(saveFile)) return;
            }
            using (FileStream fo = File.Create(saveFile))
            {
                // Seek needs a seekable stream; the whole stream is copied from position 0,
                // whatever its current position was.
                fs.Seek(0, SeekOrigin.Begin);
                fs.CopyTo(fo);
            }
        }

        public static Stream ByteToStream(byte[] bytes_)
        {
            MemoryStream ms = new MemoryStream(bytes_);

            return ms;
        }

        public static byte[] StreamToByte(Stream fs)
        {
            byte[] bytes = new byte[fs.Length];

            using (MemoryStream ms = new MemoryStream())
            {
                // Rewinding first makes the result the full stream, not just the bytes after the
                // current position.
                fs.Seek(0, SeekOrigin.Begin);
                fs.CopyTo(ms);

                bytes = ms.ToArray();
            }

            return bytes;
        }

        public MemoryStream FileToMemoryStream(string fileName)
        {
            MemoryStream ms = null;
            try
            {
                using (Stream fs = File.OpenRead(fileName))
                {
                    // The returned stream is left positioned at its end after CopyTo; StreamToByte
                    // rewinds it, and other callers must do so themselves.
                    ms = new MemoryStream();
                    fs.CopyTo(ms);
                }
            }
            catch (Exception x)
            {
                m_log.Error("APFileIO Error: " + x.Message);
            }

            return ms;
        }

        public FileInfo StreamToFile(Stream fs, string ext_)
        {
            FileInfo loif = CreateFile(ext_);

            // A null from CreateFile passes straight through, but an error while creating or
            // writing the file is not caught here.
            if (loif == null) return loif;

            using (FileStream fo = File.Create(loif.fullFile))
            {
                fs.Seek(0, SeekOrigin.Begin);
                fs.CopyTo(fo);
            }

            return loif;
        }

        public byte[] FileToByte(string fileName)
        {
            MemoryStream ms = FileToMemoryStream(fileName);
            if (ms == null) return null;
            return StreamToByte(ms);
        }

        public byte[] StreamToByte(Stream fs, long start, int len, out int pos)
        {
            fs.Position = start;

            byte[] bytes = new byte[len];

            // pos receives the count actually read, which can be less than len. For example, start
            // 90 with len 20 on a 100-byte stream gives pos 10, and the last ten array bytes stay
            // zero.
            pos = fs.Read(bytes, 0, len);

            return bytes;
        }

        public void PrintPdf(Stream s, string printerName)
        {
            // The stream is written to a fresh temporary folder so Ghostscript gets a file path,
            // and the file and folder are deleted after printing.
            FileInfo loif = StreamToFile(s, "pdf");
            if (loif == null) return;
            PrintPdf(loif.fullFile, printerName, true);
        }

        public void PrintPdf(string fileName, string printerName, bool delete_ = true)
        {
            PdfPrint(fileName, printerName);
            if (delete_) DeleteFile(fileName);
        }

        #region GHOSTSCRIPT
        /// <summary>
        /// Unlike PdfPrint, this passes no -sDEVICE or -sOutputFile switch and checks no printer
        /// name. Any exception other than code -1000 leaves the method.
        /// </summary>
        public void PrintPdf(string fileName)
        {
            // Picks the newest installed Ghostscript with a GPL or AFPL license, preferring GPL
            // when both are present.
            Ghostscript.NET.GhostscriptVersionInfo vi = Ghostscript.NET.GhostscriptVersionInfo.GetLastInstalledVersion(Ghostscript.NET.GhostscriptLicense.GPL | Ghostscript.NET.GhostscriptLicense.AFPL, Ghostscript.NET.GhostscriptLicense.GPL);

            if (m_log != null) m_log.Debug4("GhostScript Printing File: " + fileName);

            using (Ghostscript.NET.Processor.GhostscriptProcessor processor = new Ghostscript.NET.Processor.GhostscriptProcessor(vi))
            {
                // -dBATCH and -dNOPAUSE make Ghostscript exit after the file without stopping
                // between pages; -dNOSAFER lifts the safe mode's file-access limits.
                List<string> switches = new List<string>
                {
                    "-empty",
                    "-dPrinted",
                    "-dBATCH",
                    "-dNOPAUSE",
                    "-dNOSAFER",
                    "-dNOPAGEPROMPT",
                    "-dNOPROMPT",
                    "-dQUIET",
                    "-dNoCancel",
                    "-dNumCopies=1",
                    "-f",
                    fileName
                };

                LogStdio stdio = new LogStdio(m_log);

                if (m_log != null) m_log.Debug4("Starting GhostScript Process");
                
                try
                {
                    processor.Process(switches.ToArray(), stdio);
                }
                catch (Ghostscript.NET.GhostscriptAPICallException e) when (e.Code == -1000)
                {
                }

                if (m_log != null) m_log.Debug4("GhostScrpit Process Finished");
            }
        }

        private void PdfPrint(string fileName, string printerName)
        {
            // When the printer is not found, the method returns without printing, and PrintPdf
            // still deletes the file afterwards.
            if (!ReportPrinterModel.ReportPrinterExists(printerName)) return;

            Ghostscript.NET.GhostscriptVersionInfo vi = Ghostscript.NET.GhostscriptVersionInfo.GetLastInstalledVersion(Ghostscript.NET.GhostscriptLicense.GPL | Ghostscript.NET.GhostscriptLicense.AFPL, Ghostscript.NET.GhostscriptLicense.GPL);
            if (m_log != null)
            {
                m_log.Debug4("Printing to: " + printerName);
                m_log.Debug4("GhostScript Printing File: " + fileName);
                m_log.Debug4("GhostScript Parameters:");
                m_log.Debug4("DLL: " + vi.DllPath);
                m_log.Debug4("Lib: " + vi.LibPath);
                var version = string.Empty;
                version = "\r\n" + vi.Version.Major + "\r\n" +
                          vi.Version.MajorRevision + "\r\n" +
                          vi.Version.Minor + "\r\n" +
                          vi.Version.MinorRevision + "\r\n" +
                          vi.Version.Revision + "\r\n";
                m_log.Debug4("Version Info: " + version);
            }

            using (Ghostscript.NET.Processor.GhostscriptProcessor processor = new Ghostscript.NET.Processor.GhostscriptProcessor(vi))
            {
                List<string> switches = new List<string>();
                switches.Add("-empty");
                switches.Add("-dPrinted");
                switches.Add("-dBATCH");
                switches.Add("-dNOPAUSE");
                switches.Add("-dNOSAFER");
                switches.Add("-dNOPAGEPROMPT");
                switches.Add("-dNOPROMPT");
                switches.Add("-dQUIET");
                switches.Add("-dNoCancel");
                switches.Add("-dNumCopies=1");
                switches.Add("-sDEVICE=mswinpr2");
                // The mswinpr2 device with %printer% plus a name sends the rendered pages to that
                // Windows printer.
                switches.Add("-sOutputFile=%printer%" + printerName);
                switches.Add("-f");
                switches.Add(fileName);

                LogStdio stdio = new LogStdio(m_log);

                if (m_log != null) m_log.Debug4("Starting GhostScript Process");
               
                try
                {
                    processor.Process(switches.ToArray(), stdio);
                }
                catch (Ghostscript.NET.GhostscriptAPICallException e) when (e.Code == -1000)
                {
                }
                catch(Exception x)
                {
                    // Other errors are logged and not rethrown, so PrintPdf goes on to delete the
                    // file.
                    if (m_log != null) m_log.Error("GhostScrpit Error: " + x.Message);
                }

                if (m_log != null) m_log.Debug4("GhostScrpit Process Finished");
            }
        }
        #endregion

    }

    public class LogStdio : Ghostscript.NET.GhostscriptStdIO
    {
        private Logger m_log = null;

        /// <summary>
        /// Passing true three times makes the base class route input, output and error through the
        /// overrides below.
        /// </summary>
        public LogStdio(Logger log_)
            : base(true, true, true)
        {
            m_log = log_;
        }

        public override void StdIn(out string input, int count)
        {
            // Each input request is answered with count newline characters, so a prompt gets empty
            // replies.
            input = new string('\n', count);
        }

        public override void StdOut(string output)
        {
            if (m_log != null) m_log.Debug4("Ghostscript StdOut: " + output);
        }

        public override void StdError(string error)
        {
            // Error text is logged at Error level, while normal output goes to Debug4.
            if (m_log != null) m_log.Error("GhostScript StdError: " + error);

        }
    }
}
