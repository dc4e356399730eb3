/*
 * Loads, converts and stores file attachments keyed in the samplepdf table. Read fetches rows by
 * key and, when asked, pulls each file's bytes through the proxy and runs ToPdf, which turns
 * images and Word files into PDF streams and passes other files through unchanged. Each
 * InsertOrUpdate overload writes one row according to its Status and pushes the file with it; the
 * overload that takes a sample then flags that sample's outgoing result lists. The shared static
 * Status is reset at the start of most calls. RequisitionAttachment and AttachmentFullPath build
 * forward-slash paths under fixed ProgramData folders.
 */
using System;
using System.IO;
using MySqlClient;
using xLab.Enums;
using prineTia.Framework;
using System.Collections.Generic;

using PdfSharp.Pdf;

using Syncfusion.DocToPDFConverter;
using Syncfusion.DocIO.DLS;

using Syncfusion.Pdf;

using Syncfusion.DocIO;


namespace xLab.Common
{
    public class SamplePdfModel
    {
        #region Static
        /// <summary>
        /// Shared by every call. Read, RefreshSamplePdf and both InsertOrUpdate overloads reset it;
        /// SamplePdfExists does not, so after a successful check it may still hold an earlier
        /// result.
        /// </summary>
        public static DataBaseStatus Status = new DataBaseStatus();
        #endregion Static


        /// <summary>
        /// An exception returns an empty list without logging and without changing Status. When
        /// fWithAttachments is false, rows come back without streams and their Status is not set
        /// here.
        /// </summary>
        public static List<SamplePdfDto> Read(string key_, bool fWithAttachments)
        {
            try
            {
                Status = new DataBaseStatus();
                using (var dbSQL = new MySqlClientProxy())
                {
                    string query = $@"
SELECT
    *
FROM
    samplepdf
WHERE
    `key` = @Key";

                    dbSQL.ClearParameters();
                    dbSQL.SetAndAdd("@Key", key_, dbSQL);
                    var dt = dbSQL.DtQuery(query);
                    var pdfs = dt.ConvertToList<SamplePdfDto>();

                    //1:M pieces list
                    if (fWithAttachments)
                    {
                        // Each attachment has its own try, so a file that cannot be pulled or
                        // converted does not stop the rest; a failed one still has Status eOK,
                        // which is set before the try, and keeps whatever streams were set before
                        // the failure.
                        foreach (var pdf in pdfs)
                        {
                            pdf.Status = eStatus.eOK;
                            try
                            {
                                var data = dbSQL.PullAttachment(pdf.file);
                                // The stream wraps the pulled byte array directly and is writable,
                                // so it can be rewound and pushed back later by InsertOrUpdate.
                                pdf.stream = new MemoryStream(data, true);
                                pdf.stream.Seek(0, SeekOrigin.Begin);
                                // An empty pdfStream is needed because the Word branches of ToPdf
                                // save into it; the image and default branches replace it.
                                pdf.pdfStream = new MemoryStream();
                                ToPdf(pdf);
                                pdf.Status = eStatus.eOK;
                            }
                            catch

                            { }
                        }
                    }
                    return pdfs;
                }
            }
            catch (Exception)
            {
                return new List<SamplePdfDto>();
            }
        }


        /// <summary>
        /// Reloads the file for one DTO in place and returns that same instance; on failure it
        /// logs, sets Status to Error and returns a new empty DTO rather than itm.
        /// </summary>
        public static SamplePdfDto RefreshSamplePdf(SamplePdfDto itm)
        {
            try
            {
                Status = new DataBaseStatus();
                using (var dbSQL = new MySqlClientProxy())
                {
                    var data = dbSQL.PullAttachment(itm.file);
                    itm.stream = new MemoryStream(data, true);
                    itm.stream.Seek(0, SeekOrigin.Begin);
                    itm.pdfStream = new MemoryStream();
                    ToPdf(itm);
                    itm.Status = eStatus.eOK;

                    return itm;
                }
            }
            catch (Exception e)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "SampleModel-Read", e.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "SamplePdfModel-Read, " + e.Message;
                return new SamplePdfDto();
            }
        }


        /// <summary>
        /// Returns true when at least one row has the key; an exception is logged, recorded in
        /// Status and yields false, the same result as having no rows.
        /// </summary>
        public static bool SamplePdfExists(string key_)
        {
            try
            {
                using (var dbSQL = new MySqlClientProxy())
                {
                    string query =
    $@"
SELECT
    Count(*)
FROM
    samplepdf
WHERE
    `key` = @Key
";

                    dbSQL.ClearParameters();
                    dbSQL.SetAndAdd("@Key", key_, dbSQL);
                    int count = dbSQL.GetScalarInt(query);
                    if (count > 0)
                        return true;
                    else
                        return false;
                }
            }

            catch (Exception e)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "SampleModel-Read", e.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "SampleModel-Read, " + e.Message;
            }
            return false;
        }


        /// <summary>
        /// The extension is upper-cased before matching, so "scan.png" and "SCAN.PNG" both take the
        /// image branch. Word files are loaded with DocIO and converted with DocToPDFConverter.
        /// </summary>
        public static void ToPdf(SamplePdfDto attachment)
        {
            switch (Path.GetExtension(attachment.file).ToUpper())
            {
                case ".JPG":
                case ".JPEG":
                case ".PNG":
                case ".BMP":
                case ".GIF":
                    attachment.pdfStream = APFileIO.ConvertImageToPdfStream(attachment.stream);
                    break;

                // WORD DOCUMENTS
                case ".DOC":
                    WordDocument document = new WordDocument(attachment.stream, FormatType.Doc);
                    DocToPDFConverter converter = new DocToPDFConverter();
                    Syncfusion.Pdf.PdfDocument pdf = converter.ConvertToPDF(document);
                    // Saves into the pdfStream that already exists, so callers must create it
                    // before calling ToPdf, as Read and RefreshSamplePdf do.
                    pdf.Save(attachment.pdfStream);
                    break;


                case ".DOCX":
                    WordDocument document1 = new WordDocument(attachment.stream, FormatType.Docx);
                    DocToPDFConverter converter1 = new DocToPDFConverter();
                    Syncfusion.Pdf.PdfDocument pdf1 = converter1.ConvertToPDF(document1);
                    pdf1.Save(attachment.pdfStream);
                    break;

                // Any other extension, .PDF included, makes pdfStream the same object as stream,
                // so reading one moves the position of the other.
                default:
                    // Others
                    attachment.pdfStream = attachment.stream;
                    break;
            }
        }

        /// <summary>
        /// Saves one attachment row according to its status and then marks the sample's outgoing
        /// results for resending. An exception is logged, sets Status and returns false; a failed
        /// write returns false.
        /// </summary>
        public static bool InsertOrUpdate(SamplePdfDto pdfDto_, SampleDto sample_)
        {
            try
            {
                Status = new DataBaseStatus();
                using (var dbSQL = new MySqlClientProxy())
                {
                    // A status of eOK returns true at once, writing nothing and flagging no
                    // results. A status that matches no case falls through to the results step
                    // without writing a row.
                    switch (pdfDto_.Status)
                    {
                        case eStatus.eNew:
                            string insert =
    $@"
INSERT INTO
    samplepdf
SET
    `key` = @Key,
    `file` = @File,
    `exclude` = @Exclude";

                            dbSQL.ClearParameters();
                            dbSQL.SetAndAdd("@Key", pdfDto_.key, dbSQL);
                            dbSQL.SetAndAdd("@File", pdfDto_.file, dbSQL);
                            dbSQL.SetAndAdd("@Exclude", pdfDto_.exclude, dbSQL);
                            // Rewinds the stream so the whole file is pushed, even after it was
                            // read for conversion. The file is pushed before the row is inserted,
                            // so a failed push leaves no row and the record stays new.
                            pdfDto_.stream.Seek(0, SeekOrigin.Begin);
                            if (!dbSQL.PushAttachment(pdfDto_.file, pdfDto_.stream)) return false;
                            // Insert returns the new row index; storing it in idx lets a later
                            // update or delete target this row.
                            pdfDto_.idx = dbSQL.Insert(insert);
                            // A failed insert returns before the results are marked.
                            if (pdfDto_.idx < 1) return false;
                            pdfDto_.Status = eStatus.eOK;
                            break;

                        case eStatus.eModified:
                            string update =
    $@"
UPDATE 
    samplepdf
SET
    `key` = @Key,
    `file` = @File,
    `exclude` = @Exclude
WHERE
    `idx` = @IDX
";
                            dbSQL.ClearParameters();
                            dbSQL.SetAndAdd("@Key", pdfDto_.key, dbSQL);
                            dbSQL.SetAndAdd("@File", pdfDto_.file, dbSQL);
                            dbSQL.SetAndAdd("@Exclude", pdfDto_.exclude, dbSQL);
                            dbSQL.SetAndAdd("@IDX", pdfDto_.idx, dbSQL);
                            // Status becomes eOK as soon as the row is updated, before the file is
                            // pushed.
                            if (dbSQL.Update(update))
                            {
                                pdfDto_.Status = eStatus.eOK;
                                pdfDto_.stream.Seek(0, SeekOrigin.Begin);
                                // A failed push returns here, so the outgoing results are
                                // not marked on that path.
                                if (!dbSQL.PushAttachment(pdfDto_.file, pdfDto_.stream)) return false;
                            }
                            else
                                return false;
                            break;

                        case eStatus.eDeleted:
                            string delete =
    $@"
DELETE FROM
    samplepdf
WHERE
    `idx` = @IDX
";
                            dbSQL.ClearParameters();
                            dbSQL.SetAndAdd("@IDX", pdfDto_.idx, dbSQL);
                            // Only the row is removed; no stored file is touched here, and the DTO
                            // keeps its eDeleted status.
                            if (!dbSQL.Delete(delete)) return false;
                            break;

                        case eStatus.eOK:
                            return true;
                    }

                    // SaveResults
                    if (sample_.s_status != "V")
                    {
                        foreach (OOutListDto o in sample_.ooutList)
                        {
                            o.oo_dt = DateTime.MinValue;
                            if (o.Status == eStatus.eOK)
                                o.Status = eStatus.eModified;
                        }
                        OOutListModel.InsertOrUpdate(sample_);

                    }
                    else
                    {
                        foreach (SoutListDto s in sample_.soutList)
                        {
                            s.so_dt = DateTime.MinValue;
                            if (s.Status == eStatus.eOK)
                                s.Status = eStatus.eModified;
                        }
                        SoutListModel.InsertOrUpdateAll(sample_);

                    }
                }
            }
            catch (Exception e)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "SampleModel-Read", e.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "SampleModel-Read, " + e.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Writes the same rows as the overload above but flags no results. A new record with a
        /// null stream is inserted without pushing a file, and the modify and delete branches
        /// return the result of the push or the delete. A status of eOK, or one that matches no
        /// case, returns true with nothing written.
        /// </summary>
        public static bool InsertOrUpdate(SamplePdfDto Dto)
        {
            try
            {
                Status = new DataBaseStatus();
                using (var dbSQL = new MySqlClientProxy())
                {
                    switch (Dto.Status)
                    {
                        case eStatus.eNew:
                            string insert =
    $@"
INSERT INTO
    samplepdf
SET
    `key` = @Key,
    `file` = @File,
    `exclude` = @Exclude";

                            dbSQL.ClearParameters();
                            dbSQL.SetAndAdd("@Key", Dto.key, dbSQL);
                            dbSQL.SetAndAdd("@File", Dto.file, dbSQL);
                            dbSQL.SetAndAdd("@Exclude", Dto.exclude, dbSQL);
                            // The file is pushed before the row is inserted, so a failed push
                            // leaves no row and the record stays new.
                            if (Dto.stream != null)
                            {
                                Dto.stream.Seek(0, SeekOrigin.Begin);
                                if (!dbSQL.PushAttachment(Dto.file, Dto.stream)) return false;
                            }
                            Dto.idx = dbSQL.Insert(insert);
                            if (Dto.idx < 1) return false;
                            Dto.Status = eStatus.eOK;
                            break;

                        case eStatus.eModified:
                            string update =
    $@"
UPDATE 
    samplepdf
SET
    `key` = @Key,
    `file` = @File,
    `exclude` = @Exclude
WHERE
    `idx` = @IDX
";
                            dbSQL.ClearParameters();
                            dbSQL.SetAndAdd("@Key", Dto.key, dbSQL);
                            dbSQL.SetAndAdd("@File", Dto.file, dbSQL);
                            dbSQL.SetAndAdd("@Exclude", Dto.exclude, dbSQL);
                            dbSQL.SetAndAdd("@IDX", Dto.idx, dbSQL);
                            if (dbSQL.Update(update))
                            {
                                Dto.Status = eStatus.eOK;
                                // This branch needs a non-null stream; a null one throws, and the
                                // exception is logged and returns false, after the row has already
                                // been updated.
                                Dto.stream.Seek(0, SeekOrigin.Begin);
                                return dbSQL.PushAttachment(Dto.file, Dto.stream);
                            }
                            return false;

                        case eStatus.eDeleted:
                            string delete =
    $@"
DELETE FROM
    samplepdf
WHERE
    `idx` = @IDX
";
                            dbSQL.ClearParameters();
                            dbSQL.SetAndAdd("@IDX", Dto.idx, dbSQL);
                            return dbSQL.Delete(delete);
                    }
                }
            }
            catch (Exception e)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "SampleModel-Read", e.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "SampleModel-Read, " + e.Message;
                return false;
            }
            return true;
        }



        /// <summary>
        /// Appends ".pdf" to filename_ and places the file in the requisitions folder, inside the
        /// subfolder that StablePathFrom returns for accno_. For example, filename_ "req7" gives a
        /// path ending in "/req7.pdf".
        /// </summary>
        public static string RequisitionAttachment(string filename_, string accno_)
        {
            string file = filename_ + ".pdf";
            string xferDir = Path.Combine(new string[] { @"\ProgramData", "TorsaLor", "lfs", "requisitions" });
            string path = UniformFileNameHash.StablePathFrom(xferDir, accno_);
            return Path.Combine(path, file).Replace('\\', '/');
        }

        /// <summary>
        /// Keeps only the file name from sourceFile, so a source of "C:\in\scan.png" becomes
        /// "scan.png" inside the atts subfolder that StablePathFrom returns for key_.
        /// </summary>
        public static string AttachmentFullPath(string sourceFile, string key_)
        {
            string file = Path.GetFileName(sourceFile);
            string xferDir = Path.Combine(new string[] { @"\ProgramData", "TorsaLor", "lfs", "atts" });
            string path = UniformFileNameHash.StablePathFrom(xferDir, key_);
            string fileName = System.IO.Path.Combine(path, file);
            return fileName.Replace('\\', '/');
        }


    }



}
