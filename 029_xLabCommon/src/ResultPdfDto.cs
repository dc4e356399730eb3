/*
 * Loads, converts and saves file attachments stored against a key in the resultpdf table, with the
 * file bytes moved separately through the proxy's PullAttachment and PushAttachment. Read and
 * RefreshResultPdf pull the bytes into stream and let ToPdf fill pdfStream: images and Word files
 * are converted, and anything else is passed through. Both InsertOrUpdate overloads act on the
 * record's Status: New pushes the file then inserts the row, Updt updates the row then pushes, and
 * Delt deletes. The overload that takes a sample then marks that sample's outbound list entries
 * for resending. Most failures are logged and recorded in the static Status.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using MySqlClient;
using xLab.Types;
using xLab.Enums;
using Syncfusion.Pdf;

using Syncfusion.DocIO;
using Syncfusion.DocIO.DLS;
using Syncfusion.DocToPDFConverter;
using prineTia.Framework;


using static xLab.Common.QSCommonEnv;
namespace xLab.Common
{
    /// <summary>
    /// Adds no members to ResultPdfTypeDto; the model reads and writes records as this type.
    /// </summary>
    public class ResultPdfDto:ResultPdfTypeDto
    {
    }

    public class ResultPdfModel
    {
        /// <summary>
        /// Replaced at the start of every call except ResultPdfExists, so an earlier error stays
        /// visible after a successful ResultPdfExists.
        /// </summary>
        public static DataBaseStatus Status = new DataBaseStatus();
        /// <summary>
        /// Returns every row for key_, and when fWithAttachments is set, pulls each record's bytes
        /// and converts them to PDF. A record whose pull or conversion throws is skipped silently
        /// and keeps whatever streams it had. Any other failure yields an empty list and leaves
        /// Status unset.
        /// </summary>
        public static List<ResultPdfDto> Read(int? key_, bool fWithAttachments)
        {
            try
            {
                Status = new DataBaseStatus();
                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {
                    string sQuery = @"
SELECT
    *
FROM
    resultpdf
WHERE
    `key` = @Key";
                    dbSQL.ClearParameters();
                    dbSQL.SetAndAdd("@Key", key_, dbSQL);
                    DataTable dt = dbSQL.DtQuery(sQuery);
                    List<ResultPdfDto> rDto = dt.ConvertToList<ResultPdfDto>();
                    if (fWithAttachments)
                    {
                        foreach (ResultPdfDto dto in rDto)
                        {
                            // Status is set to Clean before the pull, so even a record whose
                            // conversion fails comes back Clean.
                            dto.Status = eStatus.Clean;
                            try
                            {
                                byte[] buffer = dbSQL.PullAttachment(dto.file);
                                dto.stream = new MemoryStream(buffer, writable: true);
                                // Rewinding to 0 makes the converters read from the first byte.
                                dto.stream.Seek(0, SeekOrigin.Begin);
                                // A fresh pdfStream is needed because the Word branches of ToPdf
                                // save into the existing pdfStream, while the image and default
                                // branches replace it.
                                dto.pdfStream = new MemoryStream();
                                ToPdf(dto);
                                dto.Status = eStatus.Clean;
                            }
                            catch
                            {
                            }
                        }
                    }
                    return rDto;
                }
            }
            catch (Exception)
            {
                return new List<ResultPdfDto>();
            }
        }
        /// <summary>
        /// Reloads one attachment's bytes and rebuilds its PDF; like Read, pdfStream is reset
        /// first, so Word output is written into a fresh stream.
        /// </summary>
        public static ResultPdfDto RefreshResultPdf(ResultPdfDto itm)
        {
            try
            {
                Status = new DataBaseStatus();
                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {
                    byte[] buffer = dbSQL.PullAttachment(itm.file);
                    itm.stream = new MemoryStream(buffer, writable: true);
                    itm.stream.Seek(0, SeekOrigin.Begin);
                    itm.pdfStream = new MemoryStream();
                    ToPdf(itm);
                    itm.Status = eStatus.Clean;
                    return itm;
                }
            }
            catch (Exception ex)
            {
                // On failure the caller gets a new empty ResultPdfDto, not itm, which may already
                // hold a new stream.
                xLog.logEvnt(xLogger.ErrorType.Database, "SampleModel-Read", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "SamplePdfModel-Read, " + ex.Message;
                return new ResultPdfDto();
            }
        }
        /// <summary>
        /// We want to check if ResultPdfDto is available or not, but we don't want to 
        /// bring back a bunch of data. THis will answer the question quickly.
        /// </summary>
        /// <param name="key_"></param>
        /// <returns></returns>
        public static bool ResultPdfExists(string key_)
        {
            try
            {
                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {
                    string sQuery = @"
SELECT
    Count(*)
FROM
    resultpdf
WHERE
    `key` = @Key
";
                    dbSQL.ClearParameters();
                    dbSQL.SetAndAdd("@Key", key_, dbSQL);
                    // Any count above zero means a row exists. Errors also fall through to false,
                    // so false can mean either no row or a failed query.
                    int iCount = dbSQL.GetScalarInt(sQuery);
                    if (iCount > 0)
                        return true;
                }
            }
            catch (Exception ex)
            {
                xLog.logEvnt(xLogger.ErrorType.Database, "SampleModel-Read", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "SampleModel-Read, " + ex.Message;
            }
            return false;
        }

        /// <summary>
        /// Chooses the conversion by file extension, compared in upper case, so ".Png" and ".PNG"
        /// both take the image path. A name without an extension gives an empty string and falls to
        /// the default, where pdfStream becomes the same object as stream; a null file makes
        /// ToUpper throw. The Word branches need pdfStream already set, because they save into it.
        /// </summary>
        public static void ToPdf(ResultPdfDto attachment)
        {
            string sExt = Path.GetExtension(attachment.file);
            switch (sExt.ToUpper())
            {
                case ".JPG":
                case ".JPEG":
                case ".PNG":
                case ".BMP":
                case ".GIF":
                    attachment.pdfStream = APFileIO.ConvertImageToPdfStream(attachment.stream);
                    break;
                case ".DOC":
                    WordDocument wordDocument = new WordDocument(attachment.stream, FormatType.Doc);
                    DocToPDFConverter converter = new DocToPDFConverter();
                    PdfDocument pdfDocument = converter.ConvertToPDF(wordDocument);
                    pdfDocument.Save(attachment.pdfStream);
                    break;
                case ".DOCX":
                    WordDocument wordDocumentx = new WordDocument(attachment.stream, FormatType.Docx);
                    DocToPDFConverter converterx = new DocToPDFConverter();
                    PdfDocument pdfDocumentx = converterx.ConvertToPDF(wordDocumentx);
                    pdfDocumentx.Save(attachment.pdfStream);
                    break;
                default:
                    attachment.pdfStream = attachment.stream;
                    break;
            }
        }
        /// <summary>
        /// Writes one record according to its Status, then queues the sample for resending. A Clean
        /// record returns true at once and triggers no resend.
        /// </summary>
        public static bool InsertOrUpdate(ResultPdfDto pdfDto_, SampleDto sample_)
        {
            try
            {
                Status = new DataBaseStatus();
                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {
                    switch (pdfDto_.Status)
                    {
                        case eStatus.New:
                            string sQueryNew = @"
INSERT INTO
    resultpdf
SET
    `key` = @Key,
    `file` = @File";
                            dbSQL.ClearParameters();
                            dbSQL.SetAndAdd("@Key", pdfDto_.key, dbSQL);
                            dbSQL.SetAndAdd("@File", pdfDto_.file, dbSQL);
                            // The file is pushed before the row is written, so a failed push
                            // leaves no row and the record stays New.
                            pdfDto_.stream.Seek(0, SeekOrigin.Begin);
                            if (!dbSQL.PushAttachment(pdfDto_.file, pdfDto_.stream))
                                return false;
                            pdfDto_.idx = dbSQL.Insert(sQueryNew);
                            // Ids below 1 count as a failed insert.
                            if (pdfDto_.idx < 1)
                                return false;
                            pdfDto_.Status = eStatus.Clean;
                            break;
                        case eStatus.Updt:
                            string sQuery = @"
UPDATE 
    resultpdf
SET
    `key` = @Key,
    `file` = @File
WHERE
    `idx` = @IDX
";
                            dbSQL.ClearParameters();
                            dbSQL.SetAndAdd("@Key", pdfDto_.key, dbSQL);
                            dbSQL.SetAndAdd("@File", pdfDto_.file, dbSQL);
                            dbSQL.SetAndAdd("@IDX", pdfDto_.idx, dbSQL);
                            // A failed update or push returns here, so the requeue below is
                            // skipped on those paths.
                            if (dbSQL.Update(sQuery))
                            {
                                pdfDto_.Status = eStatus.Clean;
                                // Status is set to Clean before the push, so a failed push returns
                                // false with the record already Clean.
                                pdfDto_.stream.Seek(0, SeekOrigin.Begin);
                                if (!dbSQL.PushAttachment(pdfDto_.file, pdfDto_.stream)) return false;
                            }
                            else
                                return false;
                            break;
                        case eStatus.Delt:
                            string sQueryD = @"
DELETE FROM
    resultpdf
WHERE
    `idx` = @IDX
";
                            dbSQL.ClearParameters();
                            dbSQL.SetAndAdd("@IDX", pdfDto_.idx, dbSQL);
                            // The Delete result is ignored, so a failed delete still goes on to
                            // the resend step.
                            dbSQL.Delete(sQueryD);
                            break;
                        case eStatus.Clean:
                            return true;
                    }
                    // Samples whose status is not "V" are resent through their ooutList entries,
                    // and all others through soutList. In both cases the timestamp is cleared to
                    // MinValue and Clean entries become Updt, so the model writes them.
                    if (sample_.s_status != "V")
                    {
                        foreach (OOutListDto o in sample_.ooutList)
                        {
                            o.oo_dt = DateTime.MinValue;
                            if (o.Status == eStatus.Clean)
                                o.Status = eStatus.Updt;
                        }
                        OOutListModel.InsertOrUpdate(sample_);
                    }
                    else
                    {

                        foreach (SoutListDto s in sample_.soutList)
                        {
                            s.so_dt = DateTime.MinValue;
                            if (s.Status == eStatus.Clean)
                                s.Status = eStatus.Updt;
                        }
                        SoutListModel.InsertOrUpdateAll(sample_);
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and recorded in Status, then control reaches the final
                // return true, so only Status shows that the write failed.
                xLog.logEvnt(xLogger.ErrorType.Database, "SampleModel-Read", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "SampleModel-Read, " + ex.Message;
            }
            return true;
        }
        /// <summary>
        /// Makes the same writes as the overload above, without the resend step, and reports every
        /// outcome through the return value. Updt returns the push result, Delt returns the delete
        /// result, a Clean record reaches the final true, and an exception gives false.
        /// </summary>
        public static bool InsertOrUpdate(ResultPdfDto Dto)
        {
            try
            {
                Status = new DataBaseStatus();
                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {
                    switch (Dto.Status)
                    {
                        case eStatus.New:
                            string sQueryNew = @"
INSERT INTO
    resultpdf
SET
    `key` = @Key,
    `file` = @File";
                            dbSQL.ClearParameters();
                            dbSQL.SetAndAdd("@Key", Dto.key, dbSQL);
                            dbSQL.SetAndAdd("@File", Dto.file, dbSQL);
                            // The file is pushed before the row is written, so a failed push
                            // leaves no row and the record stays New.
                            if(Dto.stream != null)
                            {
                                Dto.stream.Seek(0, SeekOrigin.Begin);
                                if (!dbSQL.PushAttachment(Dto.file, Dto.stream))
                                    return false;
                            }
                            // When stream is null, no file is pushed and only the row is inserted.
                            Dto.idx = dbSQL.Insert(sQueryNew);
                            if (Dto.idx < 1)
                                return false;
                            Dto.Status = eStatus.Clean;
                            break;
                        case eStatus.Updt:
                            string sQuery = @"
UPDATE 
    resultpdf
SET
    `key` = @Key,
    `file` = @File
WHERE
    `idx` = @IDX
";
                            dbSQL.ClearParameters();
                            dbSQL.SetAndAdd("@Key", Dto.key, dbSQL);
                            dbSQL.SetAndAdd("@File", Dto.file, dbSQL);
                            dbSQL.SetAndAdd("@IDX", Dto.idx, dbSQL);
                            if (dbSQL.Update(sQuery))
                            {
                                Dto.Status = eStatus.Clean;
                                // Updt needs a non-null stream. A null one throws here, and the
                                // catch returns false with the record already marked Clean.
                                Dto.stream.Seek(0, SeekOrigin.Begin);
                                return dbSQL.PushAttachment(Dto.file ,Dto.stream);
                            }
                            return false;
                        case eStatus.Delt:
                            string sQueryD = @"
DELETE FROM
    resultpdf
WHERE
    `idx` = @IDX
";
                            dbSQL.ClearParameters();
                            dbSQL.SetAndAdd("@IDX", Dto.idx, dbSQL);
                            return dbSQL.Delete(sQueryD);
                    }
                }
            }
            catch (Exception ex)
            {
                xLog.logEvnt(xLogger.ErrorType.Database, "SampleModel-Read", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "SampleModel-Read, " + ex.Message;
                return false;
            }
            return true;
        }
        /// <summary>
        /// Builds the storage path for an attachment. Only the file name of sourceFile is kept, so
        /// "C:\in\scan.pdf" contributes "scan.pdf". It is placed in the directory that
        /// StablePathFrom derives from a fixed folder under \ProgramData and key_, and backslashes
        /// then become forward slashes.
        /// </summary>
        public static string AttachmentFullPath(string sourceFile, string key_)
	    {
		    string sFileName = null;
		    string sFileWithName = null;
		    string sAttachmentPath = null;
		    string sPath = null;
		    sFileName = Path.GetFileName(sourceFile);
            sPath = Path.Combine(@"\ProgramData", "TorsaLor", "lfs", "atts");
		    sAttachmentPath = UniformFileNameHash.StablePathFrom(sPath, key_);
		    sFileWithName = Path.Combine(sAttachmentPath , sFileName);
		    return sFileWithName.Replace('\\', '/');
	    }
    }
}
