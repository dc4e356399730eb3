/*
 * Sends lab output (PDF streams, flex grids, images, Crystal reports, HL7 result, billing or ADT
 * renderings, and e-mails) to printers, fax devices, hosts and mail. Each send is recorded as one
 * outbound FenriliaDto row saved with FenriliaModel.InsertOrUpdate. Grid, image and Crystal print
 * requests are first turned into PDF streams and then pass through printStream, which picks a
 * local or remote path from the device location. Local sends are saved as Complete with the raw
 * PDF bytes, and printStream and faxCrystal also print them on the spot. Remote sends wrap the
 * payload in a wire message whose serialized bytes are saved with status New. The sender GUID
 * given to the constructor and the PDF header list are shared instance state, read by the remote
 * paths and by the PDF rendering.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Drawing;
using System.Drawing.Printing;

using C1.Win.C1FlexGrid;
using iTextSharp.text;
using iTextSharp.text.pdf;
using CrystalDecisions;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;

using prineTia.Framework;
using xLab.Enums;

namespace xLab.Common
{
    public class OutputHelper
    {
        /// <summary>
        /// Matches the signature of a PrintDocument.PrintPage handler; printImage accepts one as
        /// its callback argument.
        /// </summary>
        public delegate void _printPage(object sender, PrintPageEventArgs e);

        /// <summary>
        /// Sender GUID string. Every remote wire message built here runs it through Guid.Parse, so
        /// it must hold valid GUID text or those paths throw.
        /// </summary>
        private string m_sendersGuid;
        public string sendersGuid { get { return m_sendersGuid; } set { m_sendersGuid = value; } }
        public string flexHeader { get; set; }
        /// <summary>
        /// Headers handed to PdfCreator whenever a grid or image is rendered to PDF. The
        /// constructor starts the list empty so callers can add to it.
        /// </summary>
        public List<PdfHeader> flexHeaderList { get; set; }

        /// <summary>
        /// File helper used for local PDF printing and for the temporary files in EncryptPdfStream.
        /// It is created with the same logger as this class.
        /// </summary>
        private APFileIO apfileio;

        private string faxFileName;

        private Logger m_log;

        /// <summary>
        /// The logger is optional; a null one is stored as is and passed on to the APFileIO helper.
        /// </summary>
        public OutputHelper(string sendersGuid_, Logger log_ = null)
        {
            m_log = log_;
            flexHeaderList = new List<PdfHeader>();
            m_sendersGuid = sendersGuid_;
            apfileio = new APFileIO(m_log);
        }

        /// <summary>
        /// Records one outbound print of an already rendered PDF stream and returns the row that
        /// was saved. The printer's device must be present among the persisted devices under
        /// rpd_devid, because its dev_guid is read on both paths without a check.
        /// </summary>
        public FenriliaDto printStream(Stream ms, ReportPrinterDto thisPrinter, FENRILIAMessageType type)
        {
            FenriliaDto fenriliaReturn;
            DeviceDto printDevice = DeviceModel.Persistent.Find(d => d.dev_id == thisPrinter.rpd_devid);
            // The PDF is read into bytes ahead of both branches: the local branch stores these
            // bytes directly, and the remote branch wraps them in a wire message.
            byte[] printStreamByte = APFileIO.StreamToByte(ms);

            // Local printers print right away, and the row is written as already Complete with a
            // completion time. The remote branch instead stores a wire message with status New and
            // no completion time.
            if (thisPrinter.device.dev_location == DeviceLocation.Local)
            {
                apfileio.PrintPdf(ms, thisPrinter.device.dev_name);
                //insert complete FENRILIA record to be safe
                fenriliaReturn = new FenriliaDto();
                fenriliaReturn.fenrilia_status = FENRILIAStatus.Complete;
                fenriliaReturn.fenrilia_type = FENRILIADirection.Outbound;
                fenriliaReturn.fenrilia_messagetype = type;
                fenriliaReturn.fenrilia_typeid = 0;
                fenriliaReturn.fenrilia_dtadd = DateTime.Now;
                fenriliaReturn.fenrilia_dtcomplete = DateTime.Now;
                fenriliaReturn.fenrilia_destdevice = printDevice.dev_guid;
                fenriliaReturn.fenrilia_sourcedevice = thisPrinter.device.dev_guid;
                fenriliaReturn.fenrilia_sourceUID = Guid.NewGuid().ToString();
                fenriliaReturn.fenrilia_data = printStreamByte;
                // The fenrilia_dtdstry time is set equal to the add time.
                fenriliaReturn.fenrilia_dtdstry = fenriliaReturn.fenrilia_dtadd;
                fenriliaReturn.fenrilia_facility = thisPrinter.dev_facility;

            }
            else
            {

                // The PDF bytes become the blob of a wire message addressed from the client
                // (sendersGuid) to the web server, with the printer's persisted device GUID as the
                // source.
                xwmResults wmResults = new xwmResults()
                {
                    MessageUid = Guid.NewGuid(),
                    SendingEntityUidType = kvKey.wsKvKeyClient,
                    SendingEntityUid = Guid.Parse(sendersGuid),
                    RecipientEntityUidType = kvKey.wsKvKeyWebServer,
                    SourceDeviceUid = Guid.Parse(printDevice.dev_guid),
                    BlobType = kvKey.wireAll5UinCode,
                    BinaryBlob = printStreamByte
                };

                // The explicit conversion serializes the wire message into the bytes stored on the
                // row. fenrilia_sourceUID below reuses its MessageUid, so the row and the message
                // share one identifier.
                byte[] fullWmBytes = (byte[])wmResults;
                fenriliaReturn = new FenriliaDto();
                fenriliaReturn.fenrilia_status = FENRILIAStatus.New;
                fenriliaReturn.fenrilia_type = FENRILIADirection.Outbound;
                fenriliaReturn.fenrilia_messagetype = type;
                fenriliaReturn.fenrilia_typeid = 0;
                fenriliaReturn.fenrilia_dtadd = DateTime.Now;
                fenriliaReturn.fenrilia_destdevice = printDevice.dev_guid;
                fenriliaReturn.fenrilia_sourcedevice = thisPrinter.device.dev_guid;
                fenriliaReturn.fenrilia_datatype = FENRILIADataType.WireMessage;
                fenriliaReturn.fenrilia_sourceUID = wmResults.MessageUid.ToString();
                fenriliaReturn.fenrilia_data = fullWmBytes;
                fenriliaReturn.fenrilia_dtdstry = fenriliaReturn.fenrilia_dtadd;
                fenriliaReturn.fenrilia_facility = thisPrinter.dev_facility;
            }
            // Both branches end here, so exactly one row is saved per call, and that same object
            // is returned to the caller.
            FenriliaModel.InsertOrUpdate(fenriliaReturn);
            return fenriliaReturn;
        }

        /// <summary>
        /// Renders the grid to a PDF using flexHeaderList, then sends it through printStream under
        /// the same local and remote rules.
        /// </summary>
        public FenriliaDto printFlexGrid(C1FlexGrid _flex, ReportPrinterDto thisPrinter, FENRILIAMessageType type)
        {
            PdfCreator _pc = new PdfCreator();
            MemoryStream ms = _pc.createFlexGridPdfStream(_flex, flexHeaderList);
            return printStream(ms, thisPrinter, type);
        }

        /// <summary>
        /// Faxes a grid as a PDF and returns nothing. On the local path it records the send as
        /// Complete without calling a print routine. On the remote path it stores a wire message.
        /// </summary>
        public void faxFlexGrid(C1FlexGrid _flex, FaxPrinterDto thisFax, FENRILIAMessageType type, string phone)
        {
            if (phone == string.Empty)
            {
            }

            PdfCreator _pc = new PdfCreator();
            MemoryStream m_faxStream = _pc.createFlexGridPdfStream(_flex, flexHeaderList);

            byte[] ba = new byte[m_faxStream.Length];
            // ToArray copies the whole memory stream regardless of its position, giving the PDF
            // bytes used on both paths.
            ba = m_faxStream.ToArray();
            faxFileName = string.Empty;

            FenriliaDto fenriliaReturn = new FenriliaDto();
            // The fax device is looked up by fax_devid in a freshly read persistent device list.
            // It must exist, since its dev_guid is read on both paths.
            DeviceDto faxDevice = DeviceModel.ReadPersistent().Find(d => d.dev_id == thisFax.fax_devid);
            if (thisFax.device.dev_location == DeviceLocation.Local)
            {
                // When the local fax gate refuses, the method returns before any row is saved.
                if (!localFax())
                    return;

                //insert complete FENRILIA record to be safe
                fenriliaReturn.fenrilia_status = FENRILIAStatus.Complete;
                fenriliaReturn.fenrilia_type = FENRILIADirection.Outbound;
                fenriliaReturn.fenrilia_messagetype = type;
                fenriliaReturn.fenrilia_typeid = 0;
                fenriliaReturn.fenrilia_dtadd = DateTime.Now;
                fenriliaReturn.fenrilia_destdevice = faxDevice.dev_guid;
                fenriliaReturn.fenrilia_sourcedevice = thisFax.device.dev_guid;
                fenriliaReturn.fenrilia_sourceUID = Guid.NewGuid().ToString();
                fenriliaReturn.fenrilia_data = ba;
                fenriliaReturn.fenrilia_dtdstry = fenriliaReturn.fenrilia_dtadd;
            }
            else
            {
                // Remote faxes wrap the raw PDF bytes in the same kind of results wire message
                // that printStream uses, sourced from the fax device's GUID.
                xwmResults wmResults = new xwmResults()
                {
                    MessageUid = Guid.NewGuid(),
                    SendingEntityUidType = kvKey.wsKvKeyClient,
                    SendingEntityUid = Guid.Parse(sendersGuid),
                    RecipientEntityUidType = kvKey.wsKvKeyWebServer,
                    SourceDeviceUid = Guid.Parse(faxDevice.dev_guid),
                    BlobType = kvKey.wireAll5UinCode,
                    BinaryBlob = ba
                };

                byte[] fullWmBytes = (byte[])wmResults;
                fenriliaReturn = new FenriliaDto();
                fenriliaReturn.fenrilia_status = FENRILIAStatus.New;
                fenriliaReturn.fenrilia_type = FENRILIADirection.Outbound;
                fenriliaReturn.fenrilia_messagetype = type;
                fenriliaReturn.fenrilia_typeid = 0;
                fenriliaReturn.fenrilia_dtadd = DateTime.Now;
                fenriliaReturn.fenrilia_destdevice = faxDevice.dev_guid;
                fenriliaReturn.fenrilia_sourcedevice = thisFax.device.dev_guid;
                fenriliaReturn.fenrilia_datatype = FENRILIADataType.WireMessage;
                fenriliaReturn.fenrilia_sourceUID = wmResults.MessageUid.ToString();
                fenriliaReturn.fenrilia_data = fullWmBytes;
                fenriliaReturn.fenrilia_dtdstry = fenriliaReturn.fenrilia_dtadd;
            }

            // One row is saved per call, unless the local gate returned early.
            FenriliaModel.InsertOrUpdate(fenriliaReturn);

        }

        /// <summary>
        /// Faxes a Crystal report. The report is exported to PDF for the stored bytes, and on the
        /// local path it is also printed directly from the report document.
        /// </summary>
        public void faxCrystal(ReportDocument crDoc, FaxPrinterDto thisFax, FENRILIAMessageType type, string phone)
        {
            if (phone == string.Empty)
            {
            }
            
            faxFileName = string.Empty;

            FenriliaDto fenriliaReturn;
            DeviceDto faxDevice = DeviceModel.ReadPersistent().Find(d => d.dev_id == thisFax.fax_devid);
            // The export is cast to MemoryStream and then copied into a second MemoryStream;
            // ToArray on the copy yields the PDF bytes.
            Stream msFAX = (MemoryStream)crDoc.ExportToStream(ExportFormatType.PortableDocFormat);
            Byte[] printStreamByte = new byte[msFAX.Length];

            using (MemoryStream printstream = new MemoryStream())
            {
                msFAX.CopyTo(printstream);
                printStreamByte = printstream.ToArray();
            }
            if (thisFax.device.dev_location == DeviceLocation.Local)
            {
                if (!localFax())
                    return;

                // Prints one uncollated copy, with start and end page both 0. This runs only after
                // the gate check, so a refused local fax is neither printed nor recorded.
                crDoc.PrintToPrinter(1, false, 0, 0);
                //insert complete FENRILIA record to be safe
                fenriliaReturn = new FenriliaDto();
                fenriliaReturn.fenrilia_status = FENRILIAStatus.Complete;
                fenriliaReturn.fenrilia_type = FENRILIADirection.Outbound;
                fenriliaReturn.fenrilia_messagetype = type;
                fenriliaReturn.fenrilia_typeid = 0;
                fenriliaReturn.fenrilia_dtadd = DateTime.Now;
                fenriliaReturn.fenrilia_destdevice = faxDevice.dev_guid;
                fenriliaReturn.fenrilia_sourcedevice = thisFax.device.dev_guid;
                fenriliaReturn.fenrilia_sourceUID = Guid.NewGuid().ToString();
                fenriliaReturn.fenrilia_data = printStreamByte;
                fenriliaReturn.fenrilia_dtdstry = fenriliaReturn.fenrilia_dtadd;
            }
            else
            {
                // Remote Crystal faxes wrap the exported PDF bytes in the same way faxFlexGrid
                // wraps grid PDFs.
                xwmResults wmResults = new xwmResults()
                {
                    MessageUid = Guid.NewGuid(),
                    SendingEntityUidType = kvKey.wsKvKeyClient,
                    SendingEntityUid = Guid.Parse(sendersGuid),
                    RecipientEntityUidType = kvKey.wsKvKeyWebServer,
                    SourceDeviceUid = Guid.Parse(faxDevice.dev_guid),
                    BlobType = kvKey.wireAll5UinCode,
                    BinaryBlob = printStreamByte
                };

                byte[] fullWmBytes = (byte[])wmResults;
                fenriliaReturn = new FenriliaDto();
                fenriliaReturn.fenrilia_status = FENRILIAStatus.New;
                fenriliaReturn.fenrilia_type = FENRILIADirection.Outbound;
                fenriliaReturn.fenrilia_messagetype = type;
                fenriliaReturn.fenrilia_typeid = 0;
                fenriliaReturn.fenrilia_dtadd = DateTime.Now;
                fenriliaReturn.fenrilia_destdevice = faxDevice.dev_guid;
                fenriliaReturn.fenrilia_sourcedevice = thisFax.device.dev_guid;
                fenriliaReturn.fenrilia_datatype = FENRILIADataType.WireMessage;
                fenriliaReturn.fenrilia_sourceUID = wmResults.MessageUid.ToString();
                fenriliaReturn.fenrilia_data = fullWmBytes;
                fenriliaReturn.fenrilia_dtdstry = fenriliaReturn.fenrilia_dtadd;
            }
            // One row is saved per call, unless the local gate returned early.
            FenriliaModel.InsertOrUpdate(fenriliaReturn);
        }

        /// <summary>
        /// Builds an HL7 rendering for a host device and queues it as a wire message, but only for
        /// remote hosts. Returns the saved row, or null when nothing was queued. The stream
        /// argument is passed only to result renderings, which are used for interface, web link and
        /// ASTM bridge hosts.
        /// </summary>
        public FenriliaDto printHL7Results(HostDto thisHost, PatientDto thisPatient, FENRILIAMessageType type, Stream stream)
        {
            //create hl7 storage msg
            xHL7Helper _hh = new xHL7Helper();

            FENRILIAMessageType messageType = FENRILIAMessageType.None;

            // Reads the first sample of the first visit. The patient needs at least one visit with
            // at least one sample, or this line throws before any rendering.
            int? s = thisPatient.Visits[0].Samples[0].s_hostid;
            xHL7Storage hl7Store = null;
            // Interface, web link and ASTM bridge hosts get result messages, billing hosts get
            // billing messages, and HostIno hosts get ADT messages. Each of these cases then
            // applies the host's date formats.
            switch (thisHost.device.dev_type)
            {
                case kvDeviceType.wsKvKeyDeviceTypeInterface:
                case kvDeviceType.wsKvKeyDeviceTypeWebLink:
                    hl7Store = _hh.renderHL7Results(thisPatient, thisHost, stream);
                    messageType = FENRILIAMessageType.HostResult;
                    // Host defaults may override the date-time and birth-date formats. Without a
                    // setting they fall back to a 14-digit timestamp pattern and an 8-digit date
                    // pattern.
                    hl7Store.DateTimeFormat = thisHost.hostDefaults.ParamString("default_dtformat", "yyyyMMddHHmmss");
                    hl7Store.DateTimeFormat_Patient = thisHost.hostDefaults.ParamString("default_dobformat", "yyyyMMdd");
                    break;
                case kvDeviceType.wsKvKeyDeviceTypeASTMBridge:
                    hl7Store = _hh.renderHL7Results(thisPatient, thisHost, stream);
                    messageType = FENRILIAMessageType.HostResult;
                    hl7Store.DateTimeFormat = thisHost.hostDefaults.ParamString("default_dtformat", "yyyyMMddHHmmss");
                    hl7Store.DateTimeFormat_Patient = thisHost.hostDefaults.ParamString("default_dobformat", "yyyyMMdd");
                    break;
                case kvDeviceType.wsKvKeyDeviceTypeHostBilling:
                    hl7Store = _hh.renderHL7Billing(thisPatient, thisHost);
                    messageType = FENRILIAMessageType.HostBilling;
                    hl7Store.DateTimeFormat = thisHost.hostDefaults.ParamString("default_dtformat", "yyyyMMddHHmmss");
                    hl7Store.DateTimeFormat_Patient = thisHost.hostDefaults.ParamString("default_dobformat", "yyyyMMdd");
                    break;
                case kvDeviceType.wsKvKeyDeviceTypeHostIno:
                    hl7Store = _hh.renderHL7Adt(thisPatient, thisHost);
                    messageType = FENRILIAMessageType.HostAdt;
                    hl7Store.DateTimeFormat = thisHost.hostDefaults.ParamString("default_dtformat", "yyyyMMddHHmmss");
                    hl7Store.DateTimeFormat_Patient = thisHost.hostDefaults.ParamString("default_dobformat", "yyyyMMdd");
                    break;
                case kvDeviceType.wsKvKeyDeviceTypeHub:
                    break;
            }

            FenriliaDto fenriliaReturn = null;
            // Hub devices, and any unmatched device type, render no HL7 store and
            // leave messageType at None, so the method returns null and nothing is queued.
            if (messageType == FENRILIAMessageType.None)
                return fenriliaReturn;

            // The rendered store is serialized into a packet buffer. Its full contents, copied
            // from offset 0 for its whole length, become the wire message blob.
            PacketBuffer srzBuff = new PacketBuffer();
            hl7Store.Serialize(srzBuff);            

            //outbound VS inbound logic 
            FENRILIAStatus newStatus = FENRILIAStatus.New;
            string exceptionString = string.Empty;
            // Only remote hosts get a row. For any other location the store is still rendered and
            // serialized, but the method returns null.
            if (thisHost.dev_location == DeviceLocation.Remote)
            {
                //don't send hl7 results that did not originate from a result
                if (!(thisHost.host_attributes & (int)kvHostAttributes.wsKvHostAttributeSendOwnResults).Equals(0)
                    && thisHost.host_id != thisPatient.Visits[0].Samples[0].s_hostid)
                {
                    newStatus = FENRILIAStatus.Error;
                    exceptionString = "Results were not sent: This patient order did not come from " + thisHost.dev_name
                        + "\nand the Host is marked to send only results where this host has placed the order";
                }
                // The same Guid is used as the wire message's MessageUid and as fenrilia_sourceUID, so
                // the queue row can be matched to the message it carries.
                Guid messageUid = Guid.NewGuid();
                {
                    byte[] fullWmBytes;
                    String destDeviceGuid = string.Empty;
                    // Web link hosts are routed to their parent device. The message type changes
                    // to xPortalResults, and a portal wire message is built that carries the web
                    // link's own GUID as ClientUid.
                    if (thisHost.device.dev_type == kvDeviceType.wsKvKeyDeviceTypeWebLink)
                    {
                        messageType = FENRILIAMessageType.xPortalResults;
                        string destDeviceGuidParent = thisHost.device.dev_parent;
                        // ReadByGuid must find the parent device, since its dev_guid becomes the
                        // destination.
                        DeviceDto destDevice = DeviceModel.ReadByGuid(destDeviceGuidParent);
                        destDeviceGuid = destDevice.dev_guid;

                        xwmPortalResults wmResults = new xwmPortalResults()
                        {
                            MessageUid = messageUid,
                            ClientUid = Guid.Parse(thisHost.device.dev_guid),
                            SendingEntityUidType = kvKey.wsKvKeyClient,
                            SendingEntityUid = Guid.Parse(sendersGuid),
                            RecipientEntityUidType = kvKey.wsKvKeyWebServer,
                            RecipientEntityUid = Guid.Parse(destDeviceGuid),
                            SourceDeviceUid = Guid.NewGuid(),
                            BlobType = kvKey.wireAll5Binary,
                            StatusCode = kvStatusCode.statAll5Normal,
                            BinaryBlob = srzBuff.GetRangeCopy(0, srzBuff.Length)
                        };
                        fullWmBytes = (byte[])wmResults;
                    }
                    else
                    {
                        destDeviceGuid = thisHost.device.dev_guid;
                        // Other host types are addressed to the host device itself. As in the web
                        // link branch, SourceDeviceUid is a new random GUID rather than a
                        // persisted device GUID.
                        xwmResults wmResults = new xwmResults()
                        {
                            MessageUid = messageUid,
                            SendingEntityUidType = kvKey.wsKvKeyClient,
                            SendingEntityUid = Guid.Parse(sendersGuid),
                            RecipientEntityUidType = kvKey.wsKvKeyWebServer,
                            RecipientEntityUid = Guid.Parse(destDeviceGuid),
                            SourceDeviceUid = Guid.NewGuid(),
                            BlobType = kvKey.wireAll5Binary,
                            BinaryBlob = srzBuff.GetRangeCopy(0, srzBuff.Length)
                        };
                        fullWmBytes = (byte[])wmResults;
                    }

                    fenriliaReturn = new FenriliaDto();
                    fenriliaReturn.fenrilia_status = newStatus;
                    fenriliaReturn.fenrilia_type = FENRILIADirection.Outbound;
                    fenriliaReturn.fenrilia_messagetype = messageType;
                    fenriliaReturn.fenrilia_typeid = 0;
                    fenriliaReturn.fenrilia_dtadd = DateTime.Now;
                    fenriliaReturn.fenrilia_destdevice = destDeviceGuid.ToString();
                    // For both web link and other hosts, the recorded source device is the host
                    // device's parent.
                    fenriliaReturn.fenrilia_sourcedevice = thisHost.device.dev_parent.ToString();
                    fenriliaReturn.fenrilia_exceptions = exceptionString;
                    fenriliaReturn.fenrilia_datatype = FENRILIADataType.WireMessage;
                    fenriliaReturn.fenrilia_data = fullWmBytes;
                    fenriliaReturn.fenrilia_sourceUID = messageUid.ToString();
                    fenriliaReturn.fenrilia_dtdstry = fenriliaReturn.fenrilia_dtadd;
                    fenriliaReturn.fenrilia_facility = thisHost.dev_facility;
                    // Saving happens only inside the Remote branch, and Error rows for refused
                    // results are saved too.
                    FenriliaModel.InsertOrUpdate(fenriliaReturn);
                }
            }
            return fenriliaReturn;
        }

        /// <summary>
        /// Renders the bitmap to a PDF with flexHeaderList and sends it through printStream.
        /// </summary>
        public FenriliaDto printImage(_printPage callback, Bitmap image, ReportPrinterDto thisPrinter, FENRILIAMessageType type)
        {
            PdfCreator _pc = new PdfCreator();
            MemoryStream ms = _pc.createImagePdfStream(image, flexHeaderList);
            return printStream(ms, thisPrinter, type);
        }

        /// <summary>
        /// Exports the report to PDF and sends it through printStream, so local printers receive
        /// the PDF through apfileio rather than through Crystal's own printing.
        /// </summary>
        public FenriliaDto printCrystal(ReportDocument crDoc, ReportPrinterDto thisPrinter, FENRILIAMessageType type)
        {
            return printStream(crDoc.ExportToStream(ExportFormatType.PortableDocFormat), thisPrinter, type);
        }        

        /// <summary>
        /// Returns a password-protected copy of a PDF stream, or the input stream itself when the
        /// password is null or empty. The input is written to a temporary file first, and the
        /// encryption reads from and writes to files.
        /// </summary>
        public System.IO.Stream EncryptPdfStream(System.IO.Stream es, string password_)
        {
            APFileIO.FileInfo fileInfo = apfileio.StreamToFile(es, "pdf");
            string s = fileInfo.fullFile;
            if (string.IsNullOrEmpty(password_))
                return es;
            // The encrypted copy is placed beside the temp file, with ".encr.pdf" appended to its
            // bare name; a temp file named report.pdf gives report.encr.pdf.
            String destinationPath = Path.Combine(fileInfo.path, fileInfo.nameonly + ".encr.pdf");

            // The nested using blocks close both file streams before the encrypted file is read
            // back below, so the read sees the finished file.
            using (FileStream fileStream = new FileStream(s ?? "", FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                using (FileStream encrFileStream = new FileStream(destinationPath, FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    PdfReader reader = new PdfReader(fileStream);
                    // The same password serves as both user and owner password, and printing is
                    // the only permission granted on the opened document.
                    PdfEncryptor.Encrypt(
                        reader,
                        encrFileStream,
                        true,
                        password_,
                        password_,
                        PdfWriter.ALLOW_PRINTING);
                }
            }
            // The encrypted file is loaded into memory before the temp files are deleted, so the
            // returned stream does not depend on them.
            System.IO.Stream encryptedPdfStream = apfileio.FileToMemoryStream(destinationPath);

            //delete temp files
            try
            {
                // Delete failures are logged and swallowed, and the encrypted stream is returned
                // either way.
                APFileIO.DeleteFile(s);
                APFileIO.DeleteFile(destinationPath);
            }
            catch (Exception ex)
            {
                QSCommonEnv.ws_log.Error("EXCEPTION: " + ex.Message);
            }

            return encryptedPdfStream;
        }

        /// <summary>
        /// Queues an e-mail. The stream's bytes become the blob of the caller's xEmail, which is
        /// serialized into an e-mail wire message and stored as a New row. The first persisted
        /// e-mail configuration supplies the device GUID used as both source and destination.
        /// </summary>
        public FenriliaDto eMailStream(Stream fs, xEmail email_)
        {
            FenriliaDto fenriliaReturn;

            EmailDto email = EmailModel.Persistent[0];
            APFileIO apio = new APFileIO(m_log);
            // Writes the blob onto the caller's xEmail object, which stays changed after the call.
            email_.blob = APFileIO.StreamToByte(fs);

            PacketBuffer srzBuff = new PacketBuffer();
            srzBuff = email_.Serialize(srzBuff);

            xwmEmail wmResults = new xwmEmail()
            {
                MessageUid = Guid.NewGuid(),
                SendingEntityUidType = kvKey.wsKvKeyClient,
                SendingEntityUid = Guid.Parse(sendersGuid),
                RecipientEntityUidType = kvKey.wsKvKeyWebServer,
                SourceDeviceUid = Guid.Parse(email.device.dev_guid),
                BlobType = kvKey.wireAll5UinCode,
                BinaryBlob = srzBuff.GetRangeCopy(0, srzBuff.Length)
            };
            byte[] fullWmBytes = (byte[])wmResults;

            fenriliaReturn = new FenriliaDto();

            fenriliaReturn.fenrilia_status = FENRILIAStatus.New;
            fenriliaReturn.fenrilia_type = FENRILIADirection.Outbound;
            fenriliaReturn.fenrilia_messagetype = FENRILIAMessageType.Email;
            fenriliaReturn.fenrilia_typeid = 0;
            fenriliaReturn.fenrilia_dtadd = DateTime.Now;
            fenriliaReturn.fenrilia_dtcomplete = DateTime.Now;
            fenriliaReturn.fenrilia_destdevice = email.device.dev_guid;
            fenriliaReturn.fenrilia_sourcedevice = email.device.dev_guid;
            fenriliaReturn.fenrilia_sourceUID = Guid.NewGuid().ToString();
            fenriliaReturn.fenrilia_data = fullWmBytes;
            fenriliaReturn.fenrilia_dtdstry = fenriliaReturn.fenrilia_dtadd;
            // The exceptions text starts as "Queued" plus a newline. Each destination-type address
            // is then appended after a semicolon, so destinations a and b plus one address of
            // another type give "Queued\n;a;b".
            fenriliaReturn.fenrilia_exceptions = "Queued\n";
            // The facility comes from QSCommonEnv rather than from a device record.
            fenriliaReturn.fenrilia_facility = QSCommonEnv.Facility;

            foreach (EmailAddressInfo emailAddrinfo in email_.emailAddresses)
            {
                if (emailAddrinfo.EmailType == kvKey.wsKvKeyEmailDest)
                {
                    fenriliaReturn.fenrilia_exceptions += ";" + emailAddrinfo.EmailAddress;
                }
            }

            FenriliaModel.InsertOrUpdate(fenriliaReturn);

            return fenriliaReturn;
        }

        /// <summary>
        /// Exports the report to PDF and queues it through eMailStream. The export is cast to
        /// MemoryStream, so any other stream type throws an InvalidCastException.
        /// </summary>
        public void eMailCrystal(ReportDocument crDoc, xEmail email_)
        {
            eMailStream((MemoryStream)crDoc.ExportToStream(ExportFormatType.PortableDocFormat), email_);
        }

        /// <summary>
        /// Gate consulted by both fax methods before their local branch. It returns true, so local
        /// faxes always go on to be recorded.
        /// </summary>
        private bool localFax()
        {
            return true;
        }

    }

}
