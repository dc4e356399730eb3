/*
 * Saves report data to a file picked in a save dialog, and queues rendered reports for printing,
 * faxing or email. The four Apv export methods ask GetExportFile for a path and return without
 * writing when it comes back empty. Otherwise they copy a stream to disk, build an .xlsx workbook
 * from a DataTable, or write CSV text. PrintStream, FaxStream and EmailStream turn the stream into
 * bytes and store them as a queue record through the model InsertOrUpdate calls. Both Excel
 * writers set the shared static Utils.OutputDir before resolving the target file, so they depend
 * on that global and also change it.
 */
using OfficeOpenXml;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using C1.C1Pdf;
using prineTia.Framework;

namespace xLab.Common
{
    public class FileTypeExtension
    {
        public const string Excel = ".xlsx";
        public const string Word = ".doc";
        public const string Csv = ".csv";
        public const string Pdf = ".pdf";
    }
    public class APExport
    {

        /// <summary>
        /// Keyed by the FileTypeExtension constants, so GetExportFile can look up the dialog filter
        /// text for the requested type.
        /// </summary>
        static xParamDictionary Filters = new xParamDictionary()
        {
            { FileTypeExtension.Excel, "excel (*.xlsx)|*.xlsx"},
            { FileTypeExtension.Csv, "Comma Separated (.csv)|*.csv" },
            { FileTypeExtension.Word, "Word (*.doc)|*.doc"},
            { FileTypeExtension.Pdf, "Pdf (*.pdf)|*.pdf" },
        };

        /// <summary>
        /// Shows a modal save dialog that starts in c:\ and offers only the filter for the
        /// requested type. It returns the chosen full path, or string.Empty when the user does not
        /// press OK, and every Apv export method treats that empty result as a cancel.
        /// </summary>
        public static string GetExportFile(string type)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.InitialDirectory = "c:\\";
            dlg.Filter = Filters.ParamString(type,null) ;
            dlg.FilterIndex = 1;
            dlg.AddExtension = true;
            if (dlg.ShowDialog() == DialogResult.OK)
                return dlg.FileName;
            return string.Empty;
        }



        /// <summary>
        /// Creates or truncates the target file and then copies the whole stream into it. The
        /// stream must support seeking. A failure inside File.Create happens outside the try, so it
        /// propagates instead of returning false.
        /// </summary>
        static bool StreamToFile(Stream fs, string filepath, string filename)
        {
            using (FileStream fileStream = File.Create(Path.Combine(filepath, filename)))
            {
                try
                {
                    // Rewinds first because the caller may have just written the stream and left
                    // its position at the end; CopyTo would then copy nothing.
                    fs.Seek(0, SeekOrigin.Begin);
                    fs.CopyTo(fileStream);
                }
                catch (Exception)
                {
                    return false;
                }
                return true;
            }
        }


        public static void ApvExportPdf(Stream stream)
        {

            string filepath = GetExportFile(FileTypeExtension.Pdf);

            if (string.IsNullOrEmpty(filepath))
                return;

            // Splits the chosen path into folder and name only because StreamToFile takes them
            // separately and joins them again.
            StreamToFile(stream, Path.GetDirectoryName(filepath), Path.GetFileName(filepath));
        }


        public static void ApvExportExcel(DataTable dt_)
        {

            string filepath = GetExportFile(FileTypeExtension.Excel);

            if (string.IsNullOrEmpty(filepath))
                return;

            // The worksheet is always named Billing Report here, whatever the export is.
            GenerateExcel(dt_, filepath);
        }

        public static void ApvExportCsv(DataTable dt_)
        {

            string filepath = GetExportFile(FileTypeExtension.Csv);

            if (string.IsNullOrEmpty(filepath))
                return;

            // Always comma-separated, which matches the quoting test in GenerateCSV because that
            // test looks for a literal comma.
            string from = GenerateCSV(dt_, ',');

            // WriteAllText without an encoding argument writes UTF-8 without a byte order mark and
            // replaces any existing file.
            File.WriteAllText(filepath, from);
        }

        public static void ApvExportWord(Stream stream)
        {
            string filepath = GetExportFile(FileTypeExtension.Word);

            if (string.IsNullOrEmpty(filepath))
                return;

            StreamToFile(stream, Path.GetDirectoryName(filepath), Path.GetFileName(filepath));
        }





        /// <summary>
        /// Row 1 holds the column names and each DataRow follows from row 2. EPPlus cells are
        /// 1-based, so a table with 3 columns and 2 rows fills A1:C3. Every value is written as its
        /// ToString text, so numbers and dates land as text and DBNull becomes an empty cell. The
        /// file goes to filePath_ joined with fileName_, and an existing file there is deleted
        /// first.
        /// </summary>
        public static void ExportExcelXlsx(DataTable dt, string workSheetName_, string fileName_, string filePath_)
        {

            using (ExcelPackage package = new ExcelPackage())
            {

                string fileLocation = Path.Combine(filePath_, fileName_);

                DirectoryInfo outputDir = new DirectoryInfo(filePath_);

                ExcelWorksheet worksheet = package.Workbook.Worksheets.Add(workSheetName_);

                int i = 1, j = 1;
                int n = dt.Columns.Count;

                foreach (DataColumn dc in dt.Columns)
                {

                    // Post-increment writes the first name to column 1 and then moves right.
                    worksheet.Cells[i, j++].Value = dc.ColumnName;
                }
                // Reset to column 1 and move to the first data row before the row loop.
                j = 1;
                i = 2;


                foreach (DataRow row in dt.Rows)
                {
                    foreach (DataColumn cellCol in dt.Columns)
                    {
                        worksheet.Cells[i, j++].Value = row[cellCol.ColumnName].ToString();
                    }
                    i++;
                    // Each row starts again at column 1 after the row counter advances.
                    j = 1;
                }

                // Setting OutputDir creates the folder if it is missing. It also replaces the
                // shared directory that any later Utils.GetFileInfo(file) call resolves against.
                Utils.OutputDir = outputDir;

                // The file name is resolved against the OutputDir just set. Passing true deletes
                // an existing file, so SaveAs writes a fresh workbook.
                FileInfo xlsxFile = Utils.GetFileInfo(fileName_, true);


                package.SaveAs(xlsxFile);
            }

        }
        /// <summary>
        /// Same layout as ExportExcelXlsx, always on a sheet named Billing Report.
        /// </summary>
        public static void GenerateExcel(DataTable dt, string filename)
        {

            using (ExcelPackage package = new ExcelPackage())
            {

                // A relative name is resolved against the current directory, so GetDirectoryName
                // below yields a real folder to set as OutputDir.
                string fileLocation = Path.GetFullPath(filename);

                DirectoryInfo outputDir = new DirectoryInfo(Path.GetDirectoryName(fileLocation));

                string fileName_ = Path.GetFileName(filename);

                ExcelWorksheet worksheet = package.Workbook.Worksheets.Add("Billing Report");

                int i = 1, j = 1;
                int n = dt.Columns.Count;

                foreach (DataColumn dc in dt.Columns)
                {

                    worksheet.Cells[i, j++].Value = dc.ColumnName;
                }
                j = 1;
                i = 2;


                foreach (DataRow row in dt.Rows)
                {
                    foreach (DataColumn cellCol in dt.Columns)
                    {
                        worksheet.Cells[i, j++].Value = row[cellCol.ColumnName].ToString();
                    }
                    i++;
                    j = 1;
                }

                Utils.OutputDir = outputDir;

                FileInfo xlsxFile = Utils.GetFileInfo(fileName_, true);


                package.SaveAs(xlsxFile);
            }

        }

        /// <summary>
        /// Writes a header line of column names, then one line per row, each ended by AppendLine.
        /// Column names are never quoted. Any exception is swallowed, and the text built up to that
        /// point is returned, which may be partial or empty.
        /// </summary>
        public static string GenerateCSV(DataTable dt, char seperator)
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                int i = 1;
                int n = dt.Columns.Count;

                foreach (DataColumn dc in dt.Columns)
                {
                    sb.Append(dc.ColumnName);

                    // i runs from 1 to n, so the separator goes after every name except the last.
                    if (i != n)
                    {
                        sb.Append(seperator);
                    }
                    i++;
                }
                sb.AppendLine();

                string value = string.Empty;

                foreach (DataRow dr in dt.Rows)
                {
                    for (int j = 0; j < n; j++)
                    {
                        value = dr[j].ToString();

                        // The test looks for a literal comma, not the separator argument, and
                        // values holding only a line break are left unquoted.
                        if (value.Contains(",") || value.Contains("\""))
                        {
                            // Inner quotes are doubled and the value is wrapped. For example, say
                            // "hi", becomes "say ""hi"",".
                            value = "\"" + value.Replace("\"", "\"\"") + "\"";
                        }


                        sb.Append(value);

                        if (j != n - 1)
                        {
                            sb.Append(seperator);
                        }
                    }
                    sb.AppendLine();
                }

            }

            catch (Exception)
            {

            }
            return sb.ToString();

        }






        /// <summary>
        /// A Local printer is printed to at once, and the job is stored as Complete with the raw
        /// report bytes. Any other location gets a wire message wrapping those bytes, stored as New
        /// with data type WireMessage so it can be handled later. In both branches the destination
        /// and source device are the printer's own guid, and the record is saved at the end.
        /// </summary>
        public static void PrintStream(Stream stream,ReportPrinterDto printer, FENRILIAMessageType msgType)
        {
            APFileIO aPFileIO = new APFileIO(QSCommonEnv.ws_log);

            // The bytes are read before the local branch hands the same stream to PrintPdf.
            byte[] data = APFileIO.StreamToByte(stream);

            FenriliaDto fenrilia = null;

            if(printer.device.dev_location == DeviceLocation.Local)
            {  
                aPFileIO.PrintPdf(stream, printer.device.dev_name);
                fenrilia = new FenriliaDto()
                {
                    fenrilia_status = FENRILIAStatus.Complete,
                    fenrilia_type = FENRILIADirection.Outbound,
                    fenrilia_messagetype = msgType,
                    fenrilia_typeid = 0,
                    fenrilia_dtadd = DateTime.Now,
                    fenrilia_dtcomplete = DateTime.Now,
                    fenrilia_destdevice = printer.device.dev_guid,
                    fenrilia_sourcedevice = printer.device.dev_guid,
                    fenrilia_sourceUID = Guid.NewGuid().ToString(),
                    fenrilia_data = data,
                };
                // The fenrilia_dtdstry value is copied from fenrilia_dtadd, so both fields carry
                // the same timestamp.
                fenrilia.fenrilia_dtdstry = fenrilia.fenrilia_dtadd;
            }
            else
            {
                var wmResults = new xwmResults();
                wmResults.MessageUid = Guid.NewGuid();
                wmResults.SendingEntityUidType = kvKey.xLab_GUID;
                // Guid.Parse throws a FormatException if the configured xLabGUID or the device
                // guid below is not a valid guid.
                wmResults.SendingEntityUid = Guid.Parse(QSCommonEnv.xLabGUID);
                wmResults.RecipientEntityUidType = kvKey.Receipent_GUID;
                wmResults.SourceDeviceUid = Guid.Parse(printer.device.dev_guid);
                wmResults.BlobType = kvKey.RenderedReport;
                wmResults.BinaryBlob = data;

                // The explicit cast produces the byte payload stored as fenrilia_data in place of
                // the raw report.
                byte[] bytes = (byte[])wmResults;

                fenrilia = new FenriliaDto()
                {
                    fenrilia_status = FENRILIAStatus.New,
                    fenrilia_type = FENRILIADirection.Outbound,
                    fenrilia_messagetype = msgType,
                    fenrilia_typeid = 0,
                    fenrilia_dtadd = DateTime.Now,
                    fenrilia_destdevice = printer.device.dev_guid,
                    fenrilia_sourcedevice = printer.device.dev_guid,
                    fenrilia_datatype = FENRILIADataType.WireMessage,
                    fenrilia_sourceUID = wmResults.MessageUid.ToString(),
                    fenrilia_data = bytes,

                };
                fenrilia.fenrilia_dtdstry = fenrilia.fenrilia_dtadd;

            }

            FenriliaModel.InsertOrUpdate(fenrilia);

        }


        /// <summary>
        /// Merges the single stream into a temporary PDF file and reads that file back into memory.
        /// It then deletes the temporary file and queues the bytes as a new fax record with status
        /// "new" and fax_sid -1. Errors while building the record are logged and not rethrown.
        /// </summary>
        public static void FaxStream(Stream stream, FaxPrinterDto faxPrinter, FaxReceipentDto faxReceipent,kvPriority priority, GenericFaxCover faxCover,FENRILIAMessageType msgType)
        {
            List<Stream> streamList = new List<Stream>();

            RenderReport renderReport = new RenderReport(null);

            streamList.Add(stream);


            PdfCreator creator = new PdfCreator();
            APFileIO aPFileIO = new APFileIO(QSCommonEnv.ws_log);


            APFileIO.FileInfo fileInfo = aPFileIO.CreateFile("pdf");
            // MergeFiles writes its output to the path that CreateFile just reserved.
            creator.MergeFiles(fileInfo.fullFile, streamList);


            // The file is loaded into memory first so it can be deleted before the bytes are
            // taken.
            MemoryStream memoryStream = aPFileIO.FileToMemoryStream(fileInfo.fullFile);


            FaxQueueDto faxqdto = null;
            try
            {
                APFileIO.DeleteFile(fileInfo.fullFile);
                byte[] data = APFileIO.StreamToByte(memoryStream);
                faxqdto = new FaxQueueDto()
                {
                    fax_status = "new",
                    fax_priority = priority,
                    fax_dt = DateTime.Now,
                    fax_phone = faxReceipent.faxnumber,
                    fax_sid = -1,
                    fax_destdevice = faxPrinter.device.dev_guid,
                    fax_message = String.Empty,
                    fax_messageUid = Guid.NewGuid().ToString(),
                    fax_data = data,
                };
            }
            catch (Exception e)
            {
                QSCommonEnv.ws_log.Error("EXCEPTION: " + e.Message);
            }
            FaxQueueModel.InsertOrUpdate(faxqdto);
        }

        /// <summary>
        /// Checks only the address format, using the DataAnnotations EmailAddressAttribute rules.
        /// </summary>
        public static bool IsValidEmailAddress(string email_)
        {
            EmailAddressAttribute emailAddress = new EmailAddressAttribute();

            if (emailAddress.IsValid(email_))
                return true;


            return false;
        }

        /// <summary>
        /// Puts the report bytes into the email, serialises the email into a PacketBuffer and wraps
        /// that in an email wire message. Both the source and destination device come from the
        /// facility's email record. One record is then saved and handed to the email connector for
        /// each billing address. If the list has no billing address, nothing is stored or queued.
        /// </summary>
        public static void EmailStream(Stream stream, EmailServerDto eMailServer, xEmail email, FacilityDto facility)
        {
            FenriliaDto fenrilia;
            APFileIO aPFileIO = new APFileIO(QSCommonEnv.ws_log);

            email.blob = APFileIO.StreamToByte(stream);

            // The device guid read here is used for SourceDeviceUid and for both device fields of
            // the record.
            EmailDto emailBill = EmailModel.FromFacility(facility.fid);

            var eb = new PacketBuffer();
            eb = email.Serialize(eb);

            var mailMessage = new xwmEmail()
            {
                MessageUid = Guid.NewGuid(),
                SendingEntityUidType = kvKey.xLab_GUID,
                SendingEntityUid = Guid.Parse(QSCommonEnv.xLabGUID),
                RecipientEntityUidType = kvKey.Receipent_GUID,
                SourceDeviceUid = Guid.Parse(emailBill.device.dev_guid),
                BlobType = kvKey.RenderedReport,
                BinaryBlob = eb.GetRangeCopy(0, eb.Length)
            };

            byte[] bytes = (byte[])mailMessage;


            fenrilia = new FenriliaDto()
            {
                fenrilia_status = FENRILIAStatus.New,
                fenrilia_type = FENRILIADirection.Outbound,
                fenrilia_messagetype = FENRILIAMessageType.Email,
                fenrilia_typeid = 0,
                fenrilia_dtadd = DateTime.Now,
                fenrilia_dtcomplete = DateTime.Now,
                fenrilia_destdevice = emailBill.device.dev_guid,
                fenrilia_sourcedevice = emailBill.device.dev_guid,
                fenrilia_sourceUID = Guid.NewGuid().ToString(),
                fenrilia_data = bytes,
            };
            fenrilia.fenrilia_dtdstry = fenrilia.fenrilia_dtadd;
            // Seeds the text that the billing addresses are appended to.
            fenrilia.fenrilia_exceptions = "Queued eMail";

            // The same FenriliaDto is reused, so each billing address is appended to fenrilia_exceptions on
            // top of the earlier ones.
            foreach (EmailAddressInfo em in email.emailAddresses)
            {
                if (em.EmailType == kvKey.BillingEMailOption)
                {
                    fenrilia.fenrilia_status = FENRILIAStatus.Waiting;
                    // With billing addresses A and B, the first save holds "Queued eMail;A" and
                    // the second "Queued eMail;A;B".
                    fenrilia.fenrilia_exceptions = fenrilia.fenrilia_exceptions + ";" + em.EmailAddress;
                    FenriliaModel.InsertOrUpdate(fenrilia);
                    eMailConnector.m_emailConnector.Add(fenrilia);
                }
            }
        }
    }
}
