/*
 * Builds ZPL label text for the containers of a sample and can send raw bytes to a Windows print
 * queue. The CreateLabelsForOrderedCups, CreateLabelsForCups and CreateCupLabels methods pick
 * containers, attach a label script, the instrument and the test codes, and collect LabelsToPrint
 * entries in m_labelsToOutput. The ZplLabels methods run each entry through CreateZplLabel and
 * repeat it per container label count. CreateZplLabel strips comments from the script, splits each
 * line into literals and function calls, and evaluates the calls with the Evaluant expression
 * engine, whose custom functions are answered by xLabel from patient data or by xLabelValidation
 * with sample values. Layout state (vertical position, font size, barcode width and height, label
 * home) lives in instance fields that CreateZplLabel and both handlers share, so one instance
 * builds one label at a time.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.IO;

using Evaluant.Calculator;

using prineTia.Framework;
using xLab.Common;
using xLab.Enums;
using xLogger = xLabShared.xLogger;

namespace xLab.Labels
{
    public partial class Labels
    {
        #region Printer

        /// <summary>
        /// Thin wrapper over the Win32 spooler. SendFileToPrinter and SendStringToPrinter both copy
        /// their data into unmanaged memory and hand it to SendBytesToPrinter, which does the open,
        /// start, write, end and close sequence against a printer name.
        /// </summary>
        public  class RawPrinterHelper
        {
            // Structure and API declarions:
            [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
            public class DOCINFOA
            {
                /// <summary>
                /// Sequential ANSI layout matching the spooler's level-1 document info: name,
                /// output file and data type, in this order. StartDocPrinter reads the fields by
                /// position, so they must not be reordered.
                /// </summary>
                [MarshalAs(UnmanagedType.LPStr)] public string pDocName;

                /// <summary>
                /// SendBytesToPrinter never sets this, so it stays null and the job goes to the
                /// printer rather than to a file.
                /// </summary>
                [MarshalAs(UnmanagedType.LPStr)] public string pOutputFile;

                /// <summary>
                /// Set to RAW by SendBytesToPrinter, so the spooler passes the bytes to the device
                /// without rendering them.
                /// </summary>
                [MarshalAs(UnmanagedType.LPStr)] public string pDataType;
            }
            #region C# wrappers for the Win32 Spooler API functions

            // OpenPrinter
            [DllImport("winspool.Drv", EntryPoint = "OpenPrinterA", SetLastError = true, CharSet = CharSet.Ansi,
                ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
            public static extern bool OpenPrinter([MarshalAs(UnmanagedType.LPStr)] string szPrinter, out IntPtr hPrinter,
                IntPtr pd);

            // ClosePrinter
            [DllImport("winspool.Drv", EntryPoint = "ClosePrinter", SetLastError = true, ExactSpelling = true,
                CallingConvention = CallingConvention.StdCall)]
            public static extern bool ClosePrinter(IntPtr hPrinter);

            // StartDocPrinter
            [DllImport("winspool.Drv", EntryPoint = "StartDocPrinterA", SetLastError = true, CharSet = CharSet.Ansi,
                ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
            public static extern bool StartDocPrinter(IntPtr hPrinter, Int32 level,
                [In, MarshalAs(UnmanagedType.LPStruct)] DOCINFOA di);

            // EndDocPrinter
            [DllImport("winspool.Drv", EntryPoint = "EndDocPrinter", SetLastError = true, ExactSpelling = true,
                CallingConvention = CallingConvention.StdCall)]
            public static extern bool EndDocPrinter(IntPtr hPrinter);

            // StartPagePrinter
            [DllImport("winspool.Drv", EntryPoint = "StartPagePrinter", SetLastError = true, ExactSpelling = true,
                CallingConvention = CallingConvention.StdCall)]
            public static extern bool StartPagePrinter(IntPtr hPrinter);

            // EndPagePrinter
            [DllImport("winspool.Drv", EntryPoint = "EndPagePrinter", SetLastError = true, ExactSpelling = true,
                CallingConvention = CallingConvention.StdCall)]
            public static extern bool EndPagePrinter(IntPtr hPrinter);

            // WritePrinter
            [DllImport("winspool.Drv", EntryPoint = "WritePrinter", SetLastError = true, ExactSpelling = true,
                CallingConvention = CallingConvention.StdCall)]
            public static extern bool WritePrinter(IntPtr hPrinter, IntPtr pBytes, Int32 dwCount, out Int32 dwWritten);

            #endregion C# wrappers for the Win32 Spooler API functions

            // SendBytesToPrinter()
            // When the function is given a printer name and an unmanaged array
            // of bytes, the function sends those bytes to the print queue.
            // Returns true on success, false on failure.
            public static bool SendBytesToPrinter(string szPrinterName, IntPtr pBytes, Int32 dwCount)
            {
                // dwWritten receives the byte count reported by WritePrinter; dwError holds the
                // Win32 error code read after a failed send.
                Int32 dwError = 0, dwWritten = 0;
                // Filled by OpenPrinter; it is only used and closed inside the branch where the
                // open succeeded.
                IntPtr hPrinter = new IntPtr(0);
                DOCINFOA di = new DOCINFOA();
                var bSuccess = false; // Assume failure unless you specifically succeed.

                // Name under which the job appears in the print queue.
                di.pDocName = "My C#.NET RAW Document";
                // RAW means the ZPL text reaches the label printer exactly as built, with no
                // driver translation.
                di.pDataType = "RAW";

                // Open the printer.
                if (OpenPrinter(szPrinterName.Normalize(), out hPrinter, IntPtr.Zero))
                {
                    // Start a document.
                    if (StartDocPrinter(hPrinter, 1, di))
                    {
                        // Start a page.
                        if (StartPagePrinter(hPrinter))
                        {
                            // Write your bytes.
                            bSuccess = WritePrinter(hPrinter, pBytes, dwCount, out dwWritten);
                            // Each End call is reached only when its matching Start succeeded, so
                            // the page, document and printer are closed in reverse order of
                            // opening and never closed when they were never opened.
                            EndPagePrinter(hPrinter);
                        }

                        // Closes the document even when StartPagePrinter failed, since
                        // StartDocPrinter did succeed on this path.
                        EndDocPrinter(hPrinter);
                    }

                    // The handle is released on every path where OpenPrinter returned true,
                    // whether or not the write worked.
                    ClosePrinter(hPrinter);
                }
                // If you did not succeed, GetLastError may give more information
                // about why not.
                if (bSuccess == false)
                {
                    // SetLastError = true on the imports is what makes GetLastWin32Error return
                    // the spooler's code here.
                    dwError = Marshal.GetLastWin32Error();
                }

                // The result is WritePrinter's return value, so false comes from a failed open,
                // start or write.
                return bSuccess;
            } //SendBytesToPrinter()

            /// <summary>
            /// Reads the whole file into memory, copies it to a CoTaskMem block, sends it and frees
            /// the block. A missing or unreadable file throws from the FileStream constructor,
            /// before anything reaches the printer.
            /// </summary>
            public static bool SendFileToPrinter(string szPrinterName, string szFileName)
            {
                // Open the file.
                FileStream fs = new FileStream(szFileName, FileMode.Open, FileAccess.Read);
                BinaryReader br = new BinaryReader(fs);
                // This array is replaced by the one ReadBytes returns below; its only role is the
                // initial declaration.
                Byte[] bytes = new Byte[fs.Length];
                var success = false;
                IntPtr pUnmanagedBytes = new IntPtr(0);
                int nLength;

                // Convert.ToInt32 throws OverflowException for a file longer than int.MaxValue
                // bytes, so the whole file must fit one int-sized buffer.
                nLength = Convert.ToInt32(fs.Length);
                // Read the contents of the file into the array.
                bytes = br.ReadBytes(nLength);
                // Allocate some unmanaged memory for those bytes.
                pUnmanagedBytes = Marshal.AllocCoTaskMem(nLength);
                // Copy the managed byte array into the unmanaged array.
                Marshal.Copy(bytes, 0, pUnmanagedBytes, nLength);
                // Send the unmanaged bytes to the printer.
                success = SendBytesToPrinter(szPrinterName, pUnmanagedBytes, nLength);
                // Free the unmanaged memory that you allocated earlier.
                Marshal.FreeCoTaskMem(pUnmanagedBytes);
                // Reports what SendBytesToPrinter returned; the unmanaged block is already freed
                // at this point.
                return success;
            } //SendFileToPrinter()

            /// <summary>
            /// Converts the string to ANSI bytes in unmanaged memory and sends them as one raw job.
            /// Callers such as label printing pass the complete ZPL text here.
            /// </summary>
            public static bool SendStringToPrinter(string szPrinterName, string szString)
            {
                // Points at the buffer StringToCoTaskMemAnsi allocates; it must stay valid until
                // SendBytesToPrinter returns.
                IntPtr pBytes;
                // Taken from the string's character count, which does not include the trailing
                // null that StringToCoTaskMemAnsi appends, so the terminator is not sent.
                Int32 dwCount;
                // How many characters are in the string?
                dwCount = szString.Length;
                // Assume that the printer is expecting ANSI text, and then convert
                // the string to ANSI text.
                pBytes = Marshal.StringToCoTaskMemAnsi(szString);
                // Send the converted ANSI string to the printer.
                SendBytesToPrinter(szPrinterName, pBytes, dwCount);
                // Freed only after the send returns, because WritePrinter reads directly from this
                // block.
                Marshal.FreeCoTaskMem(pBytes);
                return true;
            } //SendStringToPrinter()
        } //class RawPrinterHelper

        #endregion Printer

        #region globals

        /// <summary>
        /// Container currently being labelled. The Tube, Container and RunFacility functions of
        /// xLabel read it, so it must be set before evaluating a script that uses them.
        /// </summary>
        private ContainerLabelDto fcurrentContainer;
        /// <summary>
        /// Shared logger obtained from xLogger.Instance.
        /// </summary>
        private xLogger logger = xLogger.Instance;

        /// <summary>
        /// Patient whose names, birth date, sex and record number xLabel prints; set by the
        /// constructors or by PrintLabel.
        /// </summary>
        private PatientDto m_Patient { get; set; }
        /// <summary>
        /// Visit taken from the patient; the label functions here read the sample rather than the
        /// visit.
        /// </summary>
        private VisitDto m_Visit { get; set; }
        /// <summary>
        /// Sample supplying the container list, accession number, collection details, order
        /// location and physician.
        /// </summary>
        private SampleDto m_Sample { get; set; }
        /// <summary>
        /// Work list rebuilt from scratch by each Create method and then read by the ZplLabels
        /// methods; each entry carries its own script, container, instrument and test codes.
        /// </summary>
        public List<LabelsToPrint> m_labelsToOutput = new List<LabelsToPrint>();
        /// <summary>
        /// Instrument of the container in hand; its inst_referenceby decides what the Container
        /// function prints.
        /// </summary>
        public InstrumentDto fthisInstrument { get; set; }
        /// <summary>
        /// Label script chosen for the container in hand, either by instrument or from the
        /// facility's default.
        /// </summary>
        public LabelScriptDto fthisScript { get; set; }
        /// <summary>
        /// Public list of label scripts; none of the methods here read it.
        /// </summary>
        public List<LabelScriptDto> fLabelList { get; set; }
        /// <summary>
        /// Test codes for the container in hand, read by the TestList function. The Create methods
        /// copy it into each entry with ToList, so clearing it for the next container does not
        /// change earlier entries.
        /// </summary>
        private List<string> ftestlist { get; set; }

        /// <summary>
        /// Multiplier used by SetFontSize: font dots = points × resolution / 72 with integer
        /// division.
        /// </summary>
        private int resolution = 200;
        
        /// <summary>
        /// Vertical position of the next field. Each text line moves it down by fontSize, and
        /// initLabel resets it to 5.
        /// </summary>
        private int runningVerticalDots = 5;
        /// <summary>
        /// Height passed to the barcode commands. xLabel resets it to 50 on each BarCode call;
        /// xLabelValidation only changes it when a height is given.
        /// </summary>
        private int barcodeHeight = 50;
        /// <summary>
        /// Font height and width in dots, used by initLine for ^A0; SetFontSize replaces it and
        /// initLabel restores 22.
        /// </summary>
        private int fontSize = 22;
        /// <summary>
        /// Module width set by SetBarCodeWidth for the next barcode only; BarCode puts it back to 0
        /// after using it, and 0 means a width of 2.
        /// </summary>
        private int barcodeWidth;
         /// <summary>
         /// Last ^FO field-origin and ^A0 font commands built by initLine.
         /// </summary>
         private string F0;
        private string A0;
        /// <summary>
        /// Label home offsets set by SetHome. They are not reset by initLabel, so a value set by
        /// one script stays in effect for later labels built by the same instance.
        /// </summary>
        private int labelHomex;
        private int labelHomey;
        /// <summary>
        /// Compared with the number of sample orders in the TestList function; when equal, TestList
        /// prints a single space.
        /// </summary>
        private int testListCount;

        #endregion globals

        #region Constructors

        /// <summary>
        /// Uses the given patient, visit and sample as they are; no collection is indexed.
        /// </summary>
        public Labels(PatientDto patient, VisitDto visit, SampleDto sample)
        {
            m_Patient = patient;
            m_Visit = visit;
            m_Sample = sample;
        }


        /// <summary>
        /// Takes the first visit of the patient and the first sample of that visit, so the patient
        /// must have at least one visit and that visit at least one sample.
        /// </summary>
        public Labels(PatientDto dto_)
        {
            m_Patient = dto_;
            m_Visit = m_Patient.Visits[0];
            m_Sample = m_Visit.Samples[0];
        }

        /// <summary>
        /// Leaves patient, visit and sample unset; PrintLabel(patient, …) fills them before
        /// building a label.
        /// </summary>
        public Labels()
        {
        }

        #endregion Constructors

        #region Label Creation

        /// <summary>
        /// Chosen by CreateZplLabel and read by validateLabel: Validation selects xLabelValidation,
        /// any other value selects xLabel.
        /// </summary>
        private eLabelCreateType m_CreateType { get; set; }

        /// <summary>
        /// Restores the per-label layout defaults before a script is read: start position 5,
        /// barcode height 50, font 22. Barcode width and label home are not touched.
        /// </summary>
        public void initLabel()  //To create ZPL Script
        {
            runningVerticalDots = 5;
            barcodeHeight = 50;
            fontSize = 22;
        }

        /// <summary>
        /// Starts a text field at the current position and then moves the position down by one font
        /// height. With defaults it returns ^FO10,5^A0,22,22^FD and leaves runningVerticalDots at
        /// 27.
        /// </summary>
        public string initLine()
        {
            F0 = "^FO10," + runningVerticalDots;
            A0 = "^A0," + fontSize + "," + fontSize;

            runningVerticalDots = runningVerticalDots + fontSize;
            return F0 + A0 + "^FD";
        }

        /// <summary>
        /// A barcode field gets only a field origin; its size comes from the ^BY and barcode
        /// commands the BarCode function returns. It reads the current position without moving it.
        /// </summary>
        public string initBarcodeLine()
        {
            return "^FO10," + runningVerticalDots;
        }

        /// <summary>
        /// Appends evaluated or literal text to the field being built.
        /// </summary>
        public string addLabelItem(string line, string item)
        {
            return line + item;
        }
        /// <summary>
        /// Closes the field with ^FS, which every ^FO line needs before the next field starts.
        /// </summary>
        public string endLine(string line)
        {
            return line + "^FS";
        }

        /// <summary>
        /// Labels only the containers whose cups are in the sample's cup list with status O, then
        /// renders each one. On failure error_ carries the message and the labels made before it
        /// are returned.
        /// </summary>
        public List<string> ZplLabelsOrderedOnly(eLabelCreateType createType, out string error_)
        {
            var zplLabels = new List<string>();
            error_ = string.Empty;

            var createLabelsForCupsMsg = string.Empty;
            // Fills m_labelsToOutput, which the loop below reads; any exception inside comes back
            // as the message, not as a throw.
            this.CreateLabelsForOrderedCups(this.m_Sample.cuplist, out createLabelsForCupsMsg);

            // Selection failed, so no label is rendered and an empty list is returned with the
            // message.
            if (!string.IsNullOrWhiteSpace(createLabelsForCupsMsg))
            {
                error_ = createLabelsForCupsMsg;
                return zplLabels;
            }

            // Each entry sets the shared container, instrument and test fields inside
            // CreateZplLabel before its script is evaluated.
            foreach (var label in m_labelsToOutput)
            {
                vFunctionArgs res;
                var newLabel = CreateZplLabel(createType, label, out res);
                // CreateZplLabel returns null together with ErrorTxt when a script does not parse
                // or a function throws.
                if (res.ErrorTxt != null)
                {
                    error_ = (string)res.ErrorTxt;
                    // Stops at the first bad label; labels already added stay in the returned
                    // list.
                    break;
                }

                zplLabels.Add(newLabel);

                // Each container is printed cs_labels times: with cs_labels 3 the label is added
                // once and then the loop adds it for i = 1 and 2, giving 3 copies. A null or value
                // of 1 or less gives one copy.
                if (label.oContainer.cs_labels > 1)
                {
                    for (int i = 1; i < label.oContainer.cs_labels; i++)
                    {
                        zplLabels.Add(newLabel);
                    }
                }
            }

            // Rendered ZPL strings in entry order, repeated copies next to each other.
            return zplLabels;
        }

        /// <summary>
        /// Same flow as ZplLabelsOrderedOnly, but every cup of the sample found in its cup list is
        /// labelled, whatever its status.
        /// </summary>
        public List<string> ZplLabels(eLabelCreateType createType, out string error_)
        {
            var zplLabels = new List<string>();
            error_ = string.Empty;
            string localErrorTxt = string.Empty;
            // Builds m_labelsToOutput from the sample's containers, keeping those whose cup is in
            // the sample's cup list.
            this.CreateLabelsForCups(this.m_Sample.cuplist, out localErrorTxt);
            if (!string.IsNullOrWhiteSpace(localErrorTxt))
            {
                error_ = localErrorTxt;
                return zplLabels;
            }

            foreach (var label in m_labelsToOutput)
            {
                vFunctionArgs res;
                var newLabel = CreateZplLabel(createType, label, out res);
                if (res.ErrorTxt != null)
                {
                    error_ = (string)res.ErrorTxt;
                    // The first failing label ends the run; earlier labels are kept.
                    break;
                }

                zplLabels.Add(newLabel);

                // Adds the extra copies so each container ends with cs_labels identical labels.
                if (label.oContainer.cs_labels > 1)
                {
                    for (int i = 1; i < label.oContainer.cs_labels; i++)
                    {
                        zplLabels.Add(newLabel);
                    }
                }
            }

            return zplLabels;
        }

        /// <summary>
        /// Renders labels for an explicit cup list, using CreateCupLabels, which finds containers
        /// by cup index instead of by sample.
        /// </summary>
        public List<string> ZplLabels(eLabelCreateType createType, List<CupDto> cups_, out string error_)
        {
            var zplLabels = new List<string>();
            error_ = string.Empty;
            var createLabelsForCupsMsg = string.Empty;
            // Also stored in m_labelsToOutput; here the returned list is the one iterated.
            var labelsToOutput = this.CreateCupLabels(cups_, out createLabelsForCupsMsg);

            if (!string.IsNullOrWhiteSpace(createLabelsForCupsMsg))
            {
                error_ = createLabelsForCupsMsg;
                return zplLabels;
            }

            // Same render and copy loop as the other overloads.
            foreach (var label in labelsToOutput)
            {
                vFunctionArgs res;
                var newLabel = this.CreateZplLabel(createType, label, out res);
                if (res.ErrorTxt != null)
                {
                    error_ = (string)res.ErrorTxt;
                    break;
                }

                zplLabels.Add(newLabel);

                if (label.oContainer.cs_labels > 1)
                {
                    for (int i = 1; i < label.oContainer.cs_labels; i++)
                    {
                        zplLabels.Add(newLabel);
                    }
                }
            }

            return zplLabels;
        }

        /// <summary>
        /// Turns one label script into a ZPL format. Each script line becomes zero or more ^FO
        /// fields stacked downwards; the output is ^XA, an optional ^LH, the fields, then ^XZ, each
        /// followed by a newline. On any parse or evaluation error it returns null and sets
        /// args.ErrorTxt.
        /// </summary>
        public string CreateZplLabel(eLabelCreateType createType, LabelsToPrint labelsToPrint, out vFunctionArgs args)
        {
            // Must be set before validateLabel runs, because it picks which function handler
            // answers the script.
            m_CreateType = createType;
            // Raw script text stored on the label script record.
            var label = labelsToPrint.oLabelScript.lbl_script;
            // These shared fields are what the label functions read, so they are copied from the
            // entry before any line is evaluated.
            this.ftestlist = labelsToPrint.oTestlist;
            this.fcurrentContainer = labelsToPrint.oContainer;
            this.fthisInstrument = labelsToPrint.oInstrument;

            int dblQuote = 0;
            int dblQuoteEnd = 0;

            // Drops tab-carriage-return pairs; a plain trailing carriage return is removed later
            // by Trim.
            label = label.Replace("\t\r", "");
            List<string> zplLines = new List<string>();

            List<string> elmList = new List<string>();
            string raw;
            List<string> items = new List<string>();
            args = new vFunctionArgs();

            // One entry per script line, split on line feed only.
            items.AddRange(label.Split('\n'));
            var isComment = false;
            string line = string.Empty;
            vFunctionArgs res = new vFunctionArgs();
            // Resets position, font and barcode height so each label starts at the top with
            // default sizes.
            initLabel();
            {
                // Per line: strip comments, treat an empty line as a blank field, mark where each
                // element ends with '|', then evaluate the elements one by one.
                foreach (var item in items)
                {
                    raw = item;
                    // Trim also removes the carriage return left from CRLF line ends and any
                    // indentation.
                    raw = raw.Trim();
                    // Positions of the block-comment markers on this line; -1 when absent.
                    dblQuote = raw.IndexOf("/*");
                    dblQuoteEnd = raw.IndexOf("*/");
                    if (dblQuote != -1 && !isComment)
                    {
                        // A line that starts with the opener and has no closer is dropped whole
                        // and later lines are skipped until the closer appears.
                        if ((dblQuote == 0) && (dblQuoteEnd == -1))
                        {
                            //At the beginning and no end of Comment End
                            isComment = true;
                            continue;
                        }

                        if (dblQuoteEnd == -1)
                        {
                            // Text before an opener that is not closed on this line is kept; the
                            // rest of the line is dropped.
                            raw = raw.Substring(0, dblQuote);
                            isComment = true;
                        }
                        else
                        {
                            raw = raw.Substring(0, dblQuote) + raw.Substring(dblQuoteEnd + 2);
                            if (raw.Length == 0)
                            {
                                continue;
                            }
                        }
                    }
                    // A line read inside a comment is skipped up to its close; a line that opens
                    // the comment keeps its text before the marker.
                    else if (isComment)
                    {
                        // Still inside a block comment and no closer here, so the whole line is
                        // ignored.
                        if (dblQuoteEnd == -1)
                        {
                            continue;
                        }

                        isComment = false;
                        // The comment ends on this line; only text after the closer is processed.
                        raw = raw.Substring(dblQuoteEnd + 2);
                        if (raw.Length == 0)
                        {
                            continue;
                        }
                    }


                    // A line comment is cut at the first //, even when it sits inside quoted text.
                    dblQuote = raw.IndexOf("//");

                    if (dblQuote != -1)
                    {
                        // A line that starts with // is skipped entirely and, unlike an empty
                        // line, adds no blank field.
                        if (dblQuote == 0)
                        {
                            continue;
                        }
                        else
                        {
                            // Keeps the code before the //.
                            raw = raw.Substring(0, dblQuote);
                        }
                    }

                    // An empty script line still emits an empty field so the next line moves down.
                    // With defaults this writes ^FO10,5^A0,22,22^FD^FS and the next field starts
                    // at 27.
                    if (raw.Length == 0)
                    {
                        line = initLine();
                        zplLines.Add(string.Format("{0}", this.endLine(line)));
                        line = string.Empty;
                        continue;
                    }

                    //find beginning end ending quotes (in place of '|') //



                    dblQuote = 0;
                    dblQuoteEnd = 0;
                    // Marks where each element ends by inserting '|', so the split below yields
                    // one literal or one function call per element. The last character is not
                    // examined as a start of an element.
                    for (int i = 0; i < raw.Length - 1; i++)
                    {
                        // A single-quoted string runs to the next single quote and is later handed
                        // to the evaluator as a string literal.
                        if ((raw[i] == '\''))
                        {
                            dblQuote = i;
                            i++;
                            if (i == raw.Length)
                            {
                                args.ErrorTxt = "You are missing a Closing ': " + item;
                                return null;
                            }

                            // Offset of the closing quote relative to the character after the
                            // opening one; no closer fails the whole label.
                            dblQuoteEnd = raw.Substring(i).IndexOf('\'');
                            if (dblQuoteEnd == -1)
                            {
                                args.ErrorTxt = "You are missing a Closing ': " + item;
                                return null;
                            }

                            // For 'Hi' X() at i = 1 the closer is at offset 2, so '|' goes to
                            // index 4, right after the closing quote.
                            raw = raw.Insert(dblQuoteEnd + 1 + i, "|");
                            // Moves i onto the inserted '|'; the loop increment then resumes after
                            // it.
                            i = dblQuoteEnd + 1 + i;
                        }
                        else if ((raw[i] != ' '))
                        {
                            // Depth counter for a call such as PatName(20,'PLN'): -1 before the
                            // first '(', 0 inside it, and the ')' met at depth 0 ends the element.
                            var parenCount = -1;
                            dblQuote = i;
                            // An element that starts with '(' begins at depth 1 rather than -1.
                            if (raw[i] == '(')
                            {
                                parenCount = 1;
                            }

                            dblQuoteEnd = -1;
                            // Parentheses are counted only; quotes inside the call are not treated
                            // specially here.
                            for (int j = i + 1; j < raw.Length; j++)
                            {
                                if ((raw[j] == '('))
                                {
                                    parenCount += 1;
                                }

                                if ((raw[j] == ')'))
                                {
                                    if (parenCount != 0)
                                    {
                                        parenCount -= 1;
                                    }
                                    else
                                    {
                                        // End is just past the matching ')', so the whole call
                                        // including its arguments stays one element.
                                        dblQuoteEnd = j + 1;
                                        break;
                                    }
                                }
                            }

                            // An element that never reaches a closing ')' at depth 0, such as a
                            // bare word with no call, fails the whole label with this message.
                            if (dblQuoteEnd == -1)
                            {
                                args.ErrorTxt = "Unbalanced Parens': " + item;
                                return null;
                            }

                            // Marks the call's end and continues scanning after the inserted '|'.
                            raw = raw.Insert(dblQuoteEnd, "|");
                            i = dblQuoteEnd;
                        }
                    }

                    // Elements between markers; empty and blank pieces produced by the markers are
                    // skipped below.
                    elmList.Clear();
                    elmList.AddRange(raw.Split('|'));
                    line = string.Empty;
                    foreach (var i in elmList)
                    {
                        // Whitespace-only pieces, such as the empty tail after the last '|', are
                        // ignored.
                        if (i.Trim().Length != 0)
                        {
                            // An element whose first character is a double quote is appended as
                            // written, quotes included, without evaluation.
                            if (i[0] == '\"')
                            {
                                if (line == string.Empty)
                                {
                                    // A literal opens a new text field at the current position if
                                    // none is open.
                                    line = initLine();
                                }

                                line = addLabelItem(line, i);
                                continue;
                            }

                            // Everything else is evaluated; function names are resolved by xLabel
                            // or xLabelValidation depending on m_CreateType.
                            res = validateLabel(i);
                            if (res.ErrorTxt == null)
                            {
                                // A result containing ^B is a barcode command from the BarCode
                                // function and gets a field of its own.
                                if (res.Result.ToString().IndexOf("^B") != -1)
                                {
                                    if (line != string.Empty)
                                    {
                                        // Text gathered earlier on this script line is closed
                                        // first so the barcode does not join that field.
                                        zplLines.Add(string.Format("{0}", this.endLine(line))); //Close Line From Before
                                    }

                                    // Barcode field: ^FO at the current position, then the ^BY,
                                    // barcode command and ^FD data, then ^FS.
                                    line = this.initBarcodeLine();
                                    line = this.addLabelItem(line, res.Result.ToString());
                                    zplLines.Add(string.Format("{0}", this.endLine(line)));
                                    line = String.Empty;
                                    continue;
                                }

                                // SetHome, SetFontSize and SetBarCodeWidth return the character
                                // with code 1. Such an element prints nothing, and any text
                                // already gathered on this script line is discarded.
                                if (res.Result.ToString() == Convert.ToChar(1).ToString())
                                {
                                    line = String.Empty;
                                    continue;
                                }

                                // The first printable element of a line opens the field and moves
                                // the position down by the font height.
                                if (line == string.Empty)
                                {
                                    line = initLine();
                                }

                                // Appends the evaluated value; numbers from Out are appended
                                // through ToString.
                                line = this.addLabelItem(line, res.Result.ToString());
                            }
                            else
                            {
                                // Evaluation errors, including unknown function names, end the
                                // whole label with null.
                                args.ErrorTxt = res.ErrorTxt;
                                return null;
                            }
                        }
                    }

                    // Closes the text field left open by this line, if any.
                    if (line != string.Empty)
                    {
                        zplLines.Add(string.Format("{0}", this.endLine(line)));
                    }
                }
            }


            // Start of the ZPL format; must precede every field.
            zplLines.Insert(0, "^XA");
            // ^LH is emitted only when SetHome gave a nonzero offset. Because the home fields
            // persist, a value from an earlier script also applies here.
            if (labelHomex != 0 || labelHomey != 0)
            {
                zplLines.Insert(1, "^LH" + labelHomex.ToString() + "," + labelHomey.ToString());
            }

            // End of the ZPL format.
            zplLines.Add("^XZ");
            var zplLabel = string.Empty;
            foreach (string item in zplLines)
            {
                // Each command ends with Environment.NewLine, including the final ^XZ.
                zplLabel = string.Format("{0}{1}{2}", zplLabel, item, Environment.NewLine);
            }

            {
                // Clears any error that was set on args earlier and returns the finished text.
                args.ErrorTxt = null;
                return zplLabel;
            }
        }
        #endregion Label Creation

        #region Create Labels To Print

        /// <summary>
        /// Builds the work list from a cup list: each cup is matched to its container label by cup
        /// index, given the tests ordered on it and a script chosen by instrument or facility
        /// default. Optionally a requisition label is added at the end. Exceptions give an empty
        /// list and the message in error_.
        /// </summary>
        public List<LabelsToPrint> CreateCupLabels(List<CupDto> cups_, out string error_)
        {

            // Each call starts a new list, so entries from a previous call are discarded.
            this.m_labelsToOutput = new List<LabelsToPrint>();
            error_ = string.Empty;
            var containerLabels = new List<ContainerLabelDto>();

            try
            {
                foreach (var cup in cups_)
                {
                    // Cups without a container label record are left out.
                    var vcontainerLabelExpanded = ContainerLabelModel.FromCupIdx(cup.cup_idx);
                    if (vcontainerLabelExpanded != null)
                    {
                        containerLabels.Add(vcontainerLabelExpanded);
                    }
                }

                // Nothing to label returns the empty list with no error.
                if (containerLabels.Count == 0)
                {
                    return this.m_labelsToOutput;
                }

                // Label settings looked up by the patient's facility value as stored, without
                // mapping it through FacilityModel.
                var parameter = ParamSysModel.FromType("label", this.m_Patient.pt_facility);

                // Reused for every container; each entry gets a copy taken with ToList.
                this.ftestlist = new List<string>();
                foreach (var toPrintLabel in containerLabels)
                {
                    this.ftestlist.Clear();
                    // The cup is found again by index to read its ordered tests; a container with
                    // no matching cup is skipped.
                    var cup = cups_.Find(c => c.cup_idx == toPrintLabel.cup_idx);

                    if (cup == null)
                    {
                        continue;
                    }

                    foreach (var ctest in cup.ctlist)
                    {
                        // The code of every test on the cup, in cup order, is what TestList later
                        // prints.
                        this.ftestlist.Add(TestModel.FromTid(ctest.ct_tsid, false).ts_code);
                    }

                    // A script bound to the container's instrument wins over the facility default.
                    this.fthisScript = LabelScriptModel.FromInstrument(toPrintLabel.cup_instrument);

                    if (this.fthisScript == null)
                    {
                        if (parameter == null)
                        {
                            continue;
                        }
                        // Falls back to the script whose id is the facility's default parameter;
                        // with no parameter record the container is skipped.
                        this.fthisScript = LabelScriptModel.FromId(parameter.ParamInt("default", "0"));
                    }

                    // Both lookups can fail, in which case the container gets no label.
                    if (this.fthisScript !=  null)
                    {
                        // Also left in the shared fields, which the requisition entry below
                        // reuses.
                        this.fthisInstrument = InstrumentModel.ReadInstrument(toPrintLabel.cup_instrument);
                        this.fcurrentContainer = toPrintLabel;

                        var labelsToPrint = new LabelsToPrint();
                        labelsToPrint.oInstrument = this.fthisInstrument;
                        labelsToPrint.oLabelScript = this.fthisScript;
                        labelsToPrint.oContainer = toPrintLabel;
                        // ToList copies the codes, so the Clear at the start of the next pass does
                        // not change this entry.
                        labelsToPrint.oTestlist = this.ftestlist.ToList();

                        this.m_labelsToOutput.Add(labelsToPrint);
                    }
                }

                // Unless the facility's print_req flag is true, no requisition label is added.
                if (parameter == null || parameter.ParamBool("print_req", "false") != true)
                {
                    return this.m_labelsToOutput;
                }

                {
                    // The script stored for instrument -1 is used for the extra label.
                    this.fthisScript = LabelScriptModel.FromInstrument(-1);
                    if (this.fthisScript != null)
                    {
                        // Built from the shared fields as the loop left them, so it carries the
                        // instrument, container and test codes of the last container that got a
                        // script.
                        this.m_labelsToOutput.Add(new LabelsToPrint() { oInstrument = this.fthisInstrument, oLabelScript = this.fthisScript, oContainer = this.fcurrentContainer, oTestlist = this.ftestlist.ToList() });
                    }
                }

                return this.m_labelsToOutput;
            }
            catch (Exception e)
            {
                // Any failure, including a failed database lookup, becomes the message and an
                // empty list.
                error_ = e.Message;
                return new List<LabelsToPrint>();
            }
        }

        /// <summary>
        /// Like CreateLabelsForCups, but when a cup list is given only containers whose cup has
        /// status O are labelled.
        /// </summary>
        public List<LabelsToPrint> CreateLabelsForOrderedCups(List<CupDto> cupList_, out string error_)
        {
            this.m_labelsToOutput = new List<LabelsToPrint>();
            error_ = string.Empty;

            try
            {
                // Container records of the current sample; m_Sample must be set.
                var containerIDList = ContainerLabelModel.FromSid(m_Sample.s_id);

                if (containerIDList == null)
                {
                    // Thrown here and turned into error_ by the catch below.
                    throw new Exception(this.m_Sample.s_accno + " has no containers");
                }

                var toPrintLabelList = new List<ContainerLabelDto>();
                this.ftestlist = new List<string>();

                foreach (var cid in containerIDList)
                {
                    // With a cup list, containers whose cup is absent or not in status O are
                    // skipped.
                    if (cupList_ != null)
                    {
                        CupDto cup = cupList_.Find(c => c.cup_idx == cid.cup_idx);
                        if (cup == null || cup.cup_status != "O")
                        {
                            continue;
                        }
                    }

                    // Keeps one container per w_name and cup_id pair and drops containers with a
                    // null label count. With two records both named A with cup 1, only the first
                    // is kept.
                    if ((toPrintLabelList.Find(c => c.w_name == cid.w_name && c.cup_id == cid.cup_id) == null) && (cid.cs_labels != null))
                    {
                        toPrintLabelList.Add(cid);
                    }
                }

                if (toPrintLabelList.Count == 0)
                {
                    return this.m_labelsToOutput;
                }

                // The facility parameter key is mapped through FacilityModel.FromClient when a
                // match exists; otherwise the patient's value is used as is.
                var facilityId = this.m_Patient.pt_facility;
                var facility = FacilityModel.FromClient(this.m_Patient.pt_facility);
                if (facility != null)
                {
                    facilityId = facility.fid;
                }
                // Label settings for that facility: default script id and print_req flag.
                var parameter = ParamSysModel.FromType("label", facilityId);

                foreach (var toPrintLabel in toPrintLabelList)
                {
                    this.ftestlist.Clear();
                    // Finds the cup again to collect its ordered test codes.
                    var cup = cupList_.Find(c => c.cup_idx == toPrintLabel.cup_idx);
                    foreach (var ctest in cup.ctlist)
                    {
                        this.ftestlist.Add(TestModel.FromTid(ctest.ct_tsid, false).ts_code);
                    }

                    // Instrument script first, facility default second, skip the container if
                    // neither exists.
                    this.fthisScript = LabelScriptModel.FromInstrument(toPrintLabel.cup_instrument);

                    if (this.fthisScript == null)
                    {
                        if (parameter == null)
                        {
                            continue;
                        }
                        this.fthisScript = LabelScriptModel.FromId(parameter.ParamInt("default", "0"));
                    }

                    if (this.fthisScript !=  null)
                    {
                        this.fthisInstrument = InstrumentModel.ReadInstrument(toPrintLabel.cup_instrument);
                        this.fcurrentContainer = toPrintLabel;

                        var labelsToPrint = new LabelsToPrint();
                        labelsToPrint.oInstrument = this.fthisInstrument;
                        labelsToPrint.oLabelScript = this.fthisScript;
                        labelsToPrint.oContainer = toPrintLabel;
                        labelsToPrint.oTestlist = this.ftestlist.ToList();

                        this.m_labelsToOutput.Add(labelsToPrint);
                    }

                }

                // The requisition label is added only when print_req is set for the facility.
                if (parameter == null || parameter.ParamBool("print_req", "false") != true)
                {
                    return this.m_labelsToOutput;
                }
                
                {
                    // Requisition script stored for instrument -1; it uses the last container's
                    // data left in the shared fields.
                    this.fthisScript = LabelScriptModel.FromInstrument(-1);
                    if (this.fthisScript != null)
                    {
                        this.m_labelsToOutput.Add(new LabelsToPrint() { oInstrument = this.fthisInstrument, oLabelScript = this.fthisScript, oContainer = this.fcurrentContainer, oTestlist = this.ftestlist.ToList() });
                    }
                }

                return this.m_labelsToOutput;
            }
            catch (Exception e)
            {
                error_ = e.Message;
                return new List<LabelsToPrint>();
            }
        }

        /// <summary>
        /// Selects every sample container whose cup appears in the list, regardless of status;
        /// otherwise the flow matches CreateLabelsForOrderedCups.
        /// </summary>
        private List<LabelsToPrint> CreateLabelsForCups(List<CupDto> cupList_, out string error_)
        {
            this.m_labelsToOutput = new List<LabelsToPrint>();
            error_ = string.Empty;

            try
            {
                List<ContainerLabelDto> containerIDList = ContainerLabelModel.FromSid(m_Sample.s_id);

                // A sample without container records fails with the accession number in the
                // message.
                if (containerIDList == null)
                {
                    throw new Exception(this.m_Sample.s_accno + " has no containers");
                }

                var toPrintLabelList = new List<ContainerLabelDto>();

                this.ftestlist = new List<string>();

                // Without a cup list every container passes this filter.
                foreach (var cid in containerIDList)
                {
                    if (cupList_ != null)
                    {
                        CupDto cup = cupList_.Find(c => c.cup_idx == cid.cup_idx);
                        if (cup == null)
                        {
                            continue;
                        }
                    }

                    // Duplicates of the same w_name and cup_id, and containers with no label
                    // count, are dropped.
                    if ((toPrintLabelList.Find(c => c.w_name == cid.w_name && c.cup_id == cid.cup_id) == null) && (cid.cs_labels != null))
                    {
                        toPrintLabelList.Add(cid);
                    }
                }

                if (toPrintLabelList.Count == 0)
                {
                    return this.m_labelsToOutput;
                }

                // Same facility mapping as CreateLabelsForOrderedCups.
                var facilityId = this.m_Patient.pt_facility;
                var facility = FacilityModel.FromClient(this.m_Patient.pt_facility);
                if (facility != null)
                {
                    facilityId = facility.fid;
                }
                var parameter = ParamSysModel.FromType("label", facilityId);

                // One entry per remaining container, with its own copy of the test codes.
                foreach (var toPrintLabel in toPrintLabelList)
                {
                    this.ftestlist.Clear();
                    var cup = cupList_.Find(c => c.cup_idx == toPrintLabel.cup_idx);
                    foreach (var ctest in cup.ctlist)
                    {
                        this.ftestlist.Add(TestModel.FromTid(ctest.ct_tsid, false).ts_code);
                    }

                    this.fthisScript = LabelScriptModel.FromInstrument(toPrintLabel.cup_instrument);

                    if (this.fthisScript == null)
                    {
                        if (parameter == null)
                        {
                            continue;
                        }
                        this.fthisScript = LabelScriptModel.FromId(parameter.ParamInt("default", "0"));
                    }

                    if (this.fthisScript !=  null)
                    {
                        this.fthisInstrument = InstrumentModel.ReadInstrument(toPrintLabel.cup_instrument);
                        this.fcurrentContainer = toPrintLabel;

                        var labelsToPrint = new LabelsToPrint();
                        labelsToPrint.oInstrument = this.fthisInstrument;
                        labelsToPrint.oLabelScript = this.fthisScript;
                        labelsToPrint.oContainer = toPrintLabel;
                        labelsToPrint.oTestlist = this.ftestlist.ToList();

                        this.m_labelsToOutput.Add(labelsToPrint);
                    }

                }

                if (parameter == null || parameter.ParamBool("print_req", "false") != true)
                {
                    return this.m_labelsToOutput;
                }

                {
                    this.fthisScript = LabelScriptModel.FromInstrument(-1);
                    if (this.fthisScript != null)
                    {
                        this.m_labelsToOutput.Add(new LabelsToPrint() { oInstrument = this.fthisInstrument, oLabelScript = this.fthisScript, oContainer = this.fcurrentContainer, oTestlist = this.ftestlist.ToList() });
                    }
                }

                return this.m_labelsToOutput;
            }
            catch (Exception e)
            {
                error_ = e.Message;
                return new List<LabelsToPrint>();
            }
        }

        /// <summary>
        /// Renders every entry without stopping on errors or adding copies; an entry whose script
        /// fails contributes the null that CreateZplLabel returns.
        /// </summary>
        public List<string> CreateLabelsToOutput(eLabelCreateType createType, List<LabelsToPrint> labelsToPrint)
        {
            List<string> labelToPrint = new List<string>();
            vFunctionArgs finalRes;
            foreach (var label in labelsToPrint)
            {

                labelToPrint.Add(CreateZplLabel(createType, label, out finalRes));

            }
            return labelToPrint;
        }

        /// <summary>
        /// Prints one script for the first cup of the first sample of the patient's first visit.
        /// The patient, visit and sample fields are replaced, the container and instrument are
        /// looked up, the test codes are collected and the label is rendered once and sent
        /// numLabels times.
        /// </summary>
        public void PrintLabel(PatientDto patient, LabelPrinterDto printer, LabelScriptDto script,
            int? numLabels)
        {
            m_Patient = patient;
            // The patient must have a visit with a sample that has at least one cup.
            m_Visit = m_Patient.Visits[0];
            m_Sample = m_Patient.Visits[0].Samples[0];
            this.ftestlist = new List<string>();
            var cup = this.m_Sample.cuplist[0];
            // Container record found by sample id and the cup's container, so Tube, Container and
            // RunFacility print that container.
            this.fcurrentContainer = ContainerLabelModel.FromSidContainer(this.m_Sample.s_id, cup.cup_container);
            this.fthisInstrument = InstrumentModel.ReadInstrument(cup.cup_instrument);

            this.ftestlist.Clear();

            vFunctionArgs res;
                foreach (var ctest in cup.ctlist)
                {

                    this.ftestlist.Add(TestModel.FromTid(ctest.ct_tsid, false).ts_code);
                }

            // Rendered with the real-data handler; the shared test list is passed as it is, not
            // copied.
            var labelToPrint =
                CreateZplLabel(eLabelCreateType.Creation, new LabelsToPrint()
                {
                    oInstrument = this.fthisInstrument,
                    oContainer = this.fcurrentContainer,
                    oLabelScript = script,
                    oTestlist = this.ftestlist
                }, out res);
            // With a null count the comparison is false and nothing prints.
            for (int i = 0; i < numLabels; i++)
            {
                PrintLabel(printer, labelToPrint);
            }
        }

        /// <summary>
        /// Routes one ZPL label by where the configured printer sits: a printer on the server or on
        /// this machine gets the label, other locations return a message instead of printing.
        /// </summary>
        public string PrintLabel(string labelZpl)
        {
            var results = string.Empty;
            var printer = this.getLabelPrinter();
            // Any location value not listed below leaves the result empty.
            switch (printer.device.dev_location)
            {
                case DeviceLocation.Server:
                case DeviceLocation.ThisMachine:
                {
					return this.PrintLabel(printer, labelZpl);
				}
                case DeviceLocation.OtherMachine:
                    results = "Label Printer not used by this Workstation";
                    break;
                case DeviceLocation.NotFound:
                    results = "No label printer found";
                    break;
            }
            return results;
        }

        /// <summary>
        /// Sends each label in order; the returned text is the result of the last label sent.
        /// </summary>
        public string PrintLabels(List<string> zplLabels_)
        {
            string results = string.Empty;
            foreach (var label in zplLabels_)
            {
                results = this.PrintLabel(label);
            }

            return results;
        }


        /// <summary>
        /// Resolves the workstation's label printer from the client settings. Every failure path
        /// returns a new printer whose location says why nothing can print, rather than null.
        /// </summary>
        public LabelPrinterDto getLabelPrinter()
        {
			var printer = new LabelPrinterDto();

			// When the labels bit is clear in the client flags, this workstation does not print
			// labels.
			if ((QSCommonEnv.xClientFlags & QSCommonEnv.XLABELS) == 0)
			{
				printer.device.dev_location = DeviceLocation.OtherMachine;
				return printer;
			}
			// No printer alias configured for this client.
			if (QSCommonEnv.xClientLabelPrinter == null || QSCommonEnv.xClientLabelPrinter == string.Empty)
			{
				printer.device.dev_location = DeviceLocation.NotFound;
				return printer;
			}
			// Looks up the printer by alias; an unknown alias is reported as not found.
			printer = LabelPrinterModel.FromAlias(QSCommonEnv.xClientLabelPrinter);
			if (printer == null)
			{
				printer = new LabelPrinterDto();
				printer.device.dev_location = DeviceLocation.NotFound;
			}

            return printer;
        }

        #endregion Create Labels To Print

        #region Validators

        /// <summary>
        /// Evaluates one element as an expression. Custom function names are answered by the
        /// handler chosen from m_CreateType. Argument and evaluation errors come back in ErrorTxt
        /// instead of being thrown.
        /// </summary>
        vFunctionArgs validateLabel(string expression)
        {
            var output = new vFunctionArgs();
            object result;
            // The Evaluant engine parses the element text; single-quoted text is a string literal,
            // and a name with parentheses triggers EvaluateFunction.
            Expression e = new Expression(expression);


            // Validation answers functions with fixed sample values, so a script can be checked
            // without patient data; other modes use the real patient, sample and container.
            if (m_CreateType == eLabelCreateType.Validation)
            {
                e.EvaluateFunction += xLabelValidation;
            }
            else
            {
                e.EvaluateFunction += xLabel;
            }

            result = null;

            output.Result = null;

            // Only ArgumentException and EvaluationException are caught; other exceptions reach
            // the caller.
            try
            {
                result = e.Evaluate();
                output.Result = result;
            }
            catch (ArgumentException e1)
            {
                output.ErrorTxt = e1.Message;
            }
            catch (EvaluationException e2)
            {
                output.ErrorTxt = e2.Message;
            }

            if (m_CreateType == eLabelCreateType.Validation)
            {
                e.EvaluateFunction += xLabelValidation;
            }
            else
            {
                e.EvaluateFunction += xLabel;
            }
            e.EvaluateFunction -= xLabelValidation;
            return output;
        }

        public void xLabelValidation(string name, FunctionArgs Args)
        {
            switch (name)
            {
                // Parses both offsets straight into labelHomex and labelHomey, which
                // CreateZplLabel turns into ^LH.
                case "SetHome":
                {
                    if (Args.Parameters.Length != 2)
                    {
                        throw new ArgumentException(name + " takes exactly two arguments");
                    }

                    if (!Int32.TryParse(Args.Parameters[0].ToString(), out labelHomex))
                    {
                        throw new ArgumentException(name + " x Size must be an integer between 0 and 200");
                    }

                    if (!Int32.TryParse(Args.Parameters[1].ToString(), out labelHomey))
                    {
                        throw new ArgumentException(name + " y Size must be an integer between 0 and 200");
                    }

                    // The code-1 character tells CreateZplLabel that the call only changed
                    // settings.
                    Args.Result = Convert.ToChar(1);
                    return;
                }

                // An integer argument is returned as the number; otherwise a three-character
                // argument ending in H is expected.
                case "Out":
                {
                    if ((Args.Parameters.Length == 0) || (Args.Parameters.Length > 1))
                    {
                        throw new ArgumentException(name + " takes exactly one argument");
                    }

                    int i;
                    if (Int32.TryParse(Args.Parameters[0].ToString(), out i))
                    {
                        Args.Result = i;
                        return;
                    }

                    // For a non-integer argument, the first two characters are turned into the
                    // hexadecimal of their character codes.
                    char[] temp = Args.Parameters[0].ToString().ToCharArray();
                    if (temp.Length != 3)
                    {
                        throw new ArgumentException(name + " has incorrect number of characters in its parameter");
                    }

                    if (!((temp[2] == 'H') || (temp[2] == 'h')))
                    {
                        throw new ArgumentException(name + " Parameter has incorrect Hex specifier");
                    }

                    // For "41H", '4' has code 52 and '1' has code 49, giving "3431"; the result is
                    // the hex of the two character codes, not the value 41.
                    var firstCharCode = Convert.ToInt32(temp[0]);
                    var secondCharCode = Convert.ToInt32(temp[1]);
                    string hex = string.Format("{0:X}{1:X}", firstCharCode, secondCharCode);
                    Args.Result = hex;
                }
                    break;

                // Width must be an integer from 1 to 10 and is used only by the next BarCode call.
                case "SetBarCodeWidth":
                {
                    if ((Args.Parameters.Length == 0) || (Args.Parameters.Length > 1))
                    {
                        throw new ArgumentException(name + " takes exactly one argument");
                    }

                    var barSize = 0;
                    if (!Int32.TryParse(Args.Parameters[0].ToString(), out barSize))
                    {
                        throw new ArgumentException(name + " Width Size must be an integer between 1 and 10");
                    }

                    if ((barSize < 1) || (barSize > 10))
                    {
                        throw new ArgumentException(name + " Width Size must be an integer between 1 and 10");
                    }

                    // Stored until BarCode consumes it.
                    this.barcodeWidth = barSize;
                    Args.Result = Convert.ToChar(1);
                    return;
                }

                // Size must be 6 to 20 and is converted to dots for the following fields.
                case "SetFontSize":
                {
                    if ((Args.Parameters.Length == 0) || (Args.Parameters.Length > 1))
                    {
                        throw new ArgumentException(name + " takes exactly one argument");
                    }

                    var fSize = 0;
                    if (!Int32.TryParse(Args.Parameters[0].ToString(), out fSize))
                    {
                        throw new ArgumentException(name + " Font Size must be an integer between 6 and 20");
                    }

                    if ((fSize < 6) || (fSize > 20))
                    {
                        throw new ArgumentException(name + " Font Size must be an integer between 6 and 20");
                    }

                    // SetFontSize(10) gives 10 × 200 / 72 = 27 dots; the range ends give 16 and
                    // 55.
                    fontSize = (fSize * resolution) / 72;
                    Args.Result = Convert.ToChar(1);
                }
                    break;

                // Validates the length and format keyword and returns the format's placeholder
                // text, cut to the length.
                case "PatName":
                {
                    if (Args.Parameters.Length != 2)
                    {
                        throw new ArgumentException(name + " takes exactly two parameters");
                    }

                    int nSize;
                    string name_;

                    if (!int.TryParse(Args.Parameters[0].ToString(), out nSize))
                    {
                        throw new ArgumentException(name + " First parameter must be a integer");
                    }

                    switch (Args.Parameters[1].ToString().ToUpper())
                    {
                        case "PLNFN": //Lastname Firstname
                            name_ = "Lastname, Firstname";
                            break;

                        case "PLN": // Lastname Only
                            name_ = "Lastname";
                            break;

                        case "PLNFI": // Lastname Firstinital
                            name_ = "Lastname, F";
                            break;

                        default:
                            throw new ArgumentException(Args.Parameters[1].ToString() +
                                                        " Parameter two is not a valid Keyword");
                    }

                    // The placeholder is truncated, not padded: PatName(10,'PLNFN') gives
                    // "Lastname, ".
                    if (name_.Length > nSize)
                    {
                        name_ = name_.Substring(0, nSize);
                    }
                    Args.Result = name_;
                    return;
                }        

                // Takes no arguments and returns today's date in the configured date format as
                // sample text.
                case "DOB":
                {
                    if (Args.Parameters.Length != 0)
                    {
                        throw new ArgumentException(name + " takes no arguments");
                    }
                    var dob_ = DateTimeExtensions.ToDate(DateTime.Now, QSCommonEnv.DateTimeFormat);

                    Args.Result = dob_;
                    return;
                }    

                // Returns the fixed value F as sample text.
                case "Sex":
                {
                    if (Args.Parameters.Length != 0)
                    {
                        throw new ArgumentException(name + " takes no arguments");
                    }
                    Args.Result = "F";
                }
                    break;

                // Checks the length and passes the justification code through makeJustify with a
                // six-digit sample, so an unknown code fails validation when the length exceeds 6.
                case "LabNo":
                {
                    if (Args.Parameters.Length != 2)
                    {
                        throw new ArgumentException(name + " takes exactly two parameters");
                    }

                    int nSize;
                    var m_Field_ = string.Empty;

                    if (!int.TryParse(Args.Parameters[0].ToString(), out nSize))
                    {
                        throw new ArgumentException(name + " First parameter must be a integer");
                    }

                    // For LabNo(8,'RJZF') the sample gives "00123456".
                    m_Field_ = makeJustify(Args.Parameters[1].ToString().ToUpper(), nSize, "123456");

                    Args.Result = m_Field_;
                    return;
                }

                // Fixed nine-digit sample value; no arguments allowed.
                case "Pid":
                {
                    if (Args.Parameters.Length != 0)
                    {
                        throw new ArgumentException(name + " takes no parameters");
                    }
                    var m_Field_ = "987654321";
                    Args.Result = m_Field_;
                    return;
                }
                // Fixed container sample text.
                case "Tube":
                {
                    if (Args.Parameters.Length != 0)
                    {
                        throw new ArgumentException(name + " takes no parameters");
                    }
                    Args.Result = "RedTop";
                    return;
                }
                // Current date and time in the configured format as sample text.
                case "Coldt":
                {
                    if (Args.Parameters.Length != 0)
                    {
                        throw new ArgumentException(name + " takes no parameters");
                    }
                    Args.Result = DateTimeExtensions.ToDateTime(DateTime.Now, QSCommonEnv.DateTimeFormat);
                    return;
                }
                // Current date in the configured format.
                case "ColDate":
                {
                    if (Args.Parameters.Length != 0)
                    {
                        throw new ArgumentException(name + " takes no parameters");
                    }
                    Args.Result = DateTimeExtensions.ToDate(DateTime.Now, QSCommonEnv.DateTimeFormat);
                    return;
                }
                // Fixed collector sample text.
                case "ColTech":
                {
                    if (Args.Parameters.Length != 0)
                    {
                        throw new ArgumentException(name + " takes no parameters");
                    }
                    Args.Result = "Tech";
                    return;
                }

                // Returns one numbered sample code per requested test: TestList(3) gives "[Code0]
                // [Code1] [Code2] " with a trailing space.
                case "TestList":
                {
                    if (Args.Parameters.Length != 1)
                    {
                        throw new ArgumentException(name + " takes exactly one parameter");
                    }

                    string pTxt = string.Empty;
                    for (int i = 0; i < Convert.ToInt32(Args.Parameters[0]); i++)
                    {
                        pTxt = string.Format("{0}[{1}{2}] ", pTxt, "Code", i.ToString());
                    }
                    Args.Result = pTxt;
                    return;
                }

                // Accepts data, a barcode keyword and an optional height, and returns the same
                // command shape xLabel builds.
                case "BarCode":
                {
                    if ((Args.Parameters.Length < 2) || (Args.Parameters.Length > 3))
                    {
                        throw new ArgumentException(name + " takes two or three Parameters");
                    }
                        //30 parameter for barcode height
                        //50 paramter for barcode hor

                    if (Args.Parameters.Length == 3)
                    {
                        barcodeHeight = (int)Args.Parameters[2];
                    }

                    string Pre_;

                    string myField = string.Empty;

                    // Keywords are matched case-insensitively; BC39 gives the ZPL Code 39 command
                    // ^B3 and BC128 the Code 128 command ^BC.
                    switch (Args.Parameters[1].ToString().ToUpper())
                    {
                        case "BC39":
                            Pre_ = "^B3N,N," + barcodeHeight.ToString() + ",Y";
                            break;

                        case "BCS2OF5":
                            Pre_ = "^B1N,N," + barcodeHeight.ToString() + ",Y";
                            break;

                        case "BC128":
                            Pre_ = "^BCN," + barcodeHeight.ToString() + ",Y,N,Y";
                            break;

                        default:
                            throw new ArgumentException(Args.Parameters[1].ToString() +
                                                        " Parameter two is not a valid Keyword");
                    }

                    // A width set by SetBarCodeWidth is used once and then cleared; otherwise the
                    // width is 2.
                    if (barcodeWidth != 0)
                    {
                        myField = "^BY" + this.barcodeWidth.ToString() + ",3.0";
                        barcodeWidth = 0;
                    }
                    else
                    {
                        myField = "^BY" + 2.ToString() + ",3.0";
                    }
                    // BarCode('123','BC39') with no width set gives ^BY2,3.0^B3N,N,50,Y^FD123.
                    Args.Result = myField + Pre_ + "^FD" + Args.Parameters[0].ToString();
                    return;
                }

                // Length and justification are optional; justification defaults to LJ, and the
                // sample barcode text is justified with them.
                case "Container":
                {
                    if (Args.Parameters.Length > 2)
                    {
                        throw new ArgumentException(name + " too many parameters");
                    }


                    var nSize = 0;
                    string nJust = string.Empty;
                    if ((Args.Parameters.Length != 0) && !Int32.TryParse(Args.Parameters[0].ToString(), out nSize))
                    {
                        throw new ArgumentException(name + " First parameter must be a integer");
                    }

                    string workstationKeyTxt = "LJ";
                    if (Args.Parameters.Length == 2)
                    {
                        workstationKeyTxt = Args.Parameters[1].ToString().ToUpper();
                    }

                    var cibsNibsBarcode = "10001234";
                    // The eight-character sample is returned unchanged when the length is 8 or
                    // less, so an invalid justification code only fails for longer lengths.
                    nJust = makeJustify(workstationKeyTxt, nSize, cibsNibsBarcode);
                    Args.Result = nJust;
                    return;
                }
                // Requires a length and a Code or Name keyword; the sample text is right-justified
                // with spaces.
                case "Location":
                {
                    if (Args.Parameters.Length != 2)
                    {
                        throw new ArgumentException(name + " takes exactly two parameter");
                    }


                    int nSize;

                    if (!int.TryParse(Args.Parameters[0].ToString(), out nSize))
                    {
                        throw new ArgumentException(name + " First parameter must be a integer");
                    }

                    var m_Field_ = string.Empty;
                    switch (Args.Parameters[1].ToString())
                    {
                        case "Code":
                            // Other keywords leave the field empty instead of failing.
                            m_Field_ = makeJustify(null, nSize, "CodeLocation");

                            break;

                        case "Name":
                            m_Field_ = makeJustify(null, nSize, "Location Full Name");
                            break;
                    }
                    Args.Result = m_Field_;
                    return;
                }
                // Same shape as Location with physician sample text.
                case "Physician":
                {
                    if (Args.Parameters.Length != 2)
                    {
                        throw new ArgumentException(name + " takes exactly two parameter");
                    }

                    int nSize;

                    if (!int.TryParse(Args.Parameters[0].ToString(), out nSize))
                    {
                        throw new ArgumentException(name + " First parameter must be a integer");
                    }

                    var m_Field_ = string.Empty;

                    switch (Args.Parameters[1].ToString())
                    {
                        case "Code":
                            m_Field_ = makeJustify(null, nSize, "CodePhy");
                            break;

                        case "Name":
                            m_Field_ = makeJustify(null, nSize, "Physician Full Name");
                            break;
                    }
                    Args.Result = m_Field_;
                    return;
                }
                // Requires one keyword, matched case-insensitively here; an unknown keyword gives
                // an empty field.
                case "RunFacility":
                {
                    if (Args.Parameters.Length != 1)
                    {
                        throw new ArgumentException(name + " Incorrect Numer Parameters");
                    }

                    string m_Field_ = string.Empty;



                            switch (Args.Parameters[0].ToString().ToUpper())
                            {
                                case "CODE":
                                    m_Field_ = "Code";
                                    break;

                                case "NAME":
                                    m_Field_ = "Facility Name";
                                break;
                            }

                    Args.Result = m_Field_;
                    return;
                }
                // Unknown names fail as an EvaluationException, which validateLabel turns into the
                // label's error text.
                default:
                    throw new EvaluationException(name + " Unknown Function!");
            }
        }

        /// <summary>
        /// Supplies real values for label functions from m_Patient, m_Sample, fcurrentContainer and
        /// fthisInstrument. Settings functions change the shared layout fields and return the
        /// code-1 marker; data functions return text that CreateZplLabel appends to the current
        /// field.
        /// </summary>
        public void xLabel(string name, FunctionArgs Args)
        {
            switch (name)
            {
                // Same parsing as in validation: the offsets go straight into the fields used for
                // ^LH.
                case "SetHome":
                {
                    if (Args.Parameters.Length != 2)
                    {
                        throw new ArgumentException(name + " takes exactly two arguments");
                    }

                    if (!Int32.TryParse(Args.Parameters[0].ToString(), out labelHomex))
                    {
                        throw new ArgumentException(name + " x Size must be an integer between 0 and 200");
                    }

                    if (!Int32.TryParse(Args.Parameters[1].ToString(), out labelHomey))
                    {
                        throw new ArgumentException(name + " y Size must be an integer between 0 and 200");
                    }

                    Args.Result = Convert.ToChar(1);
                    return;
                }

                case "Out":
                {
                    if ((Args.Parameters.Length == 0) || (Args.Parameters.Length > 1))
                    {
                        throw new ArgumentException(name + " takes exactly one argument");
                    }

                    int i;
                    if (Int32.TryParse(Args.Parameters[0].ToString(), out i))
                    {
                        Args.Result = i;
                        return;
                    }

                    char[] temp = Args.Parameters[0].ToString().ToCharArray();
                    if (temp.Length != 3)
                    {
                        throw new ArgumentException(name + " has incorrect number of characters in its parameter");
                    }

                    if (!((temp[2] == 'H') || (temp[2] == 'h')))
                    {
                        throw new ArgumentException(name + " Parameter has incorrect Hex specifier");
                    }

                    var firstCharCode = Convert.ToInt32(temp[0]);
                    var secondCharCode = Convert.ToInt32(temp[1]);
                    string hex = string.Format("{0:X}{1:X}", firstCharCode, secondCharCode);
                    Args.Result = hex;
                }
                    break;

                // Font sizes are converted to dots and affect only fields opened after this call.
                case "SetFontSize":
                {
                    if ((Args.Parameters.Length == 0) || (Args.Parameters.Length > 1))
                    {
                        throw new ArgumentException(name + " takes exactly one argument");
                    }

                    var fSize = 0;
                    if (!Int32.TryParse(Args.Parameters[0].ToString(), out fSize))
                    {
                        throw new ArgumentException(name + " Font Size must be an integer between 6 and 20");
                    }

                    if ((fSize < 6) || (fSize > 20))
                    {
                        throw new ArgumentException(name + " Font Size must be an integer between 6 and 20");
                    }

                    fontSize = (fSize * resolution) / 72;
                    Args.Result = Convert.ToChar(1);
                }
                    break;

                // Stored width is applied to the next BarCode and then cleared.
                case "SetBarCodeWidth":
                {
                    if ((Args.Parameters.Length == 0) || (Args.Parameters.Length > 1))
                    {
                        throw new ArgumentException(name + " takes exactly one argument");
                    }

                    var barSize = 0;
                    if (!Int32.TryParse(Args.Parameters[0].ToString(), out barSize))
                    {
                        throw new ArgumentException(name + " Width Size must be an integer between 1 and 10");
                    }

                    if ((barSize < 1) || (barSize > 10))
                    {
                        throw new ArgumentException(name + " Width Size must be an integer between 1 and 10");
                    }

                    this.barcodeWidth = barSize;
                    Args.Result = Convert.ToChar(1);
                    return;
                }
                // Builds the name in the chosen format, with no space after the comma, and
                // truncates it to the given length.
                case "PatName":
                {
                    if (Args.Parameters.Length != 2)
                    {
                        throw new ArgumentException(name + " takes exactly two parameters");
                    }

                    int nSize;
                    string name_;

                    if (!int.TryParse(Args.Parameters[0].ToString(), out nSize))
                    {
                        throw new ArgumentException(name + " First parameter must be a integer");
                    }

                    switch (Args.Parameters[1].ToString().ToUpper())
                    {
                        case "PLNFN": //Lastname Firstname
                            // With last name ABCDE and first name FG, PLNFN gives "ABCDE,FG"; a
                            // length of 6 cuts it to "ABCDE,".
                            name_ = string.Format("{0},{1}", this.m_Patient.pt_lname, this.m_Patient.pt_fname);
                            break;

                        case "PLN": // Lastname Only
                            name_ = this.m_Patient.pt_lname;
                            break;

                        case "PLNFI": // Lastname Firstinital
                            // Uses the first character of the first name, so an empty first name
                            // makes Substring throw.
                            name_ = string.Format("{0},{1}", m_Patient.pt_lname, m_Patient.pt_fname.Substring(0, 1));
                            break;

                        default:
                            throw new ArgumentException(Args.Parameters[1].ToString() +
                                                        " Parameter two is not a valid Keyword");
                    }

                    if (name_.Length > nSize)
                    {
                        name_ = name_.Substring(0, nSize);
                    }
                    Args.Result = name_;
                    return;
                }
                case "DOB":
                {
                    if (Args.Parameters.Length != 0)
                    {
                        throw new ArgumentException(name + " takes no arguments");
                    }

                    // Placeholder printed when the birth date is DateTime.MinValue, meaning no
                    // date is stored.
                    Object value_ = "__/__/___";

                    if (this.m_Patient.pt_dob != DateTime.MinValue)
                    {
                        value_ = DateTimeExtensions.ToDate(this.m_Patient.pt_dob, QSCommonEnv.DateTimeFormat);
                    }

                    Args.Result = value_;
                    return;
                }

                case "Sex":
                {
                    if (Args.Parameters.Length != 0)
                    {
                        throw new ArgumentException(name + " takes no arguments");
                    }
                    // Prints the stored sex value as it is.
                    Args.Result = this.m_Patient.pt_sex;
                }
                    break;

                // Justifies the sample's accession number with the given code and length.
                case "LabNo":
                {
                    if (Args.Parameters.Length != 2)
                    {
                        throw new ArgumentException(name + " takes exactly two parameters");
                    }

                    int nSize;
                    var m_Field_ = string.Empty;

                    if (!int.TryParse(Args.Parameters[0].ToString(), out nSize))
                    {
                        throw new ArgumentException(name + " First parameter must be a integer");
                    }

                    // Accession 1234 with LabNo(6,'RJZF') gives "001234", RJSF gives "  1234", LJ
                    // gives "1234"; a length of 3 returns "1234" unchanged.
                    m_Field_ = this.makeJustify(Args.Parameters[1].ToString().ToUpper(), nSize, this.m_Sample.s_accno);

                    Args.Result = m_Field_;
                    return;
                }
                case "Pid":
                {
                    if (Args.Parameters.Length != 0)
                    {
                        throw new ArgumentException(name + " takes no parameters");
                    }

                    // Patient record number, printed as stored.
                    var m_Field_ = this.m_Patient.pt_mrn;
                    Args.Result = m_Field_;
                    return;
                }
                case "Tube":
                {
                    if (Args.Parameters.Length != 0)
                    {
                        throw new ArgumentException(name + " takes no parameters");
                    }
                    // Code of the container being labelled; fcurrentContainer must be set.
                    Args.Result = this.fcurrentContainer.cs_code;
                    return;
                }
                case "Coldt":
                {
                    if (Args.Parameters.Length != 0)
                    {
                        throw new ArgumentException(name + " takes no parameters");
                    }
                    // Placeholder used when no collection time is stored.
                    object val = "__/__/____ __:__";
                    if (this.m_Sample.s_dtcollected != DateTime.MinValue)
                    {
                        var by_ = DateTimeExtensions.ToDate(this.m_Sample.s_dtcollected, QSCommonEnv.DateTimeFormat);
                        var ti_ = DateTimeExtensions.ToTime(this.m_Sample.s_dtcollected, QSCommonEnv.DateTimeFormat);
                        DateTime t = this.m_Sample.s_dtcollected;
                        // Compares the current culture's short-time text with 12:00 AM, so in a
                        // culture that prints midnight that way a midnight time shows the date
                        // followed by a blank time.
                        if (t.ToString("t") == "12:00 AM")
                        {
                            val = by_ + " __:__";
                        }
                        else
                        {
                            val = by_ + " " + ti_;
                        }
                        val.ToString();
                    }
                    Args.Result = val;
                    return;
                }
                case "ColDate":
                {
                    if (Args.Parameters.Length != 0)
                    {
                        throw new ArgumentException(name + " takes no parameters");
                    }
                    // Date only, or the placeholder when no collection time exists.
                    object val = "__/__/___";
                    if (this.m_Sample.s_dtcollected != DateTime.MinValue)
                    {
                        val = DateTimeExtensions.ToDate(this.m_Sample.s_dtcollected, QSCommonEnv.DateTimeFormat);
                    }
                    Args.Result = val;
                    return;
                }
                case "ColTech":
                {
                    if (Args.Parameters.Length != 0)
                    {
                        throw new ArgumentException(name + " takes no parameters");
                    }
                    // Prints the collector's user code when the collector id is present, positive
                    // and found; otherwise the underscore placeholder.
                    object val = "____";
                    if (this.m_Sample.s_bycollected != null)
                    {
                        if (this.m_Sample.s_bycollected > 0)
                        {
                            UserDto by_ = UserModel.FromId(this.m_Sample.s_bycollected);
                            if (by_ != null)
                            {
                                val = by_.ucode;
                            }
                        }
                    }
                    Args.Result = val;
                    return;
                }

                // Prints up to the requested number of test codes of the current container, each
                // in brackets with no separator.
                case "TestList":
                {
                    if (Args.Parameters.Length != 1)
                    {
                        throw new ArgumentException(name + " takes exactly one parameter");
                    }

                    // When testListCount equals the sample's order count, a single space is
                    // printed instead of codes.
                    if (testListCount == m_Sample.SampleOrders.Count)
                    {
                        Args.Result = " ";
                        return;
                    }

                    string pTxt = string.Empty;
                    // With codes A, B, C and TestList(2) the result is "[A][B]"; TestList(5) stops
                    // at the list's end with "[A][B][C]".
                    for (int i = 0; i < Convert.ToInt32(Args.Parameters[0]); i++)
                    {
                        if (i == this.ftestlist.Count)
                        {
                            break;
                        }

                        pTxt = string.Format("{0}[{1}]", pTxt, this.ftestlist[i]);
                    }

                    Args.Result = pTxt;
                    return;
                }

                case "BarCode":
                {
                    if ((Args.Parameters.Length < 2) || (Args.Parameters.Length > 3))
                    {
                        throw new ArgumentException(name + " takes two or three Parameters");
                    }
                        //30 parameter for barcode height
                        //50 paramter for barcode hor

                    barcodeHeight = 50;
                    // The optional third argument overrides the default height of 50 for this
                    // barcode only, since the next call sets 50 again.
                    if (Args.Parameters.Length == 3)
                    {
                        barcodeHeight = Convert.ToInt32(Args.Parameters[2]);
                    }

                    string Pre_;

                    string myField = string.Empty;
                    // Keyword chooses the barcode command with the current height; unknown
                    // keywords fail the label.
                    switch (Args.Parameters[1].ToString().ToUpper())
                    {
                        case "BC39":
                            Pre_ = string.Format("^B3N,N,{0},Y", barcodeHeight);
                            break;

                        case "BCS2OF5":
                            Pre_ = string.Format("^B1N,N,{0},Y", barcodeHeight);
                            break;

                        case "BC128":
                            Pre_ = string.Format("^BCN,{0},Y", barcodeHeight);
                            break;

                        default:
                            throw new ArgumentException(Args.Parameters[1].ToString() +
                                                        " Parameter two is not a valid Keyword");
                    }

                    // SetBarCodeWidth's value is consumed here and cleared, so it applies to one
                    // barcode.
                    if (barcodeWidth != 0)
                    {
                        myField = string.Format("^BY{0},3.0", barcodeWidth);
                        this.barcodeWidth = 0;
                    }
                    else
                    {
                        myField = string.Format("^BY{0},3.0", 2);
                    }
                    // BarCode('123','BC128',30) with no width set gives ^BY2,3.0^BCN,30,Y^FD123,
                    // which CreateZplLabel places in its own ^FO field.
                    Args.Result = myField + string.Format("{0}^FD{1}", Pre_, Args.Parameters[0]);
                    return;
                }
                // Prints the container identifier chosen by the instrument's reference mode,
                // justified with the optional length and code (default LJ).
                case "Container":
                {
                    if (Args.Parameters.Length > 2)
                    {
                        throw new ArgumentException(name + " too many parameters");
                    }


                    int nSize = 0;
                    if ((Args.Parameters.Length != 0) && !(Int32.TryParse(Args.Parameters[0].ToString(), out nSize)))
                    {
                        throw new ArgumentException(name + " First parameter must be a integer");
                    }

                    var workstationKeyTxt = "LJ";
                    if (Args.Parameters.Length == 2)
                    {
                        workstationKeyTxt = Args.Parameters[1].ToString().ToUpper();
                    }

                    var nJust = string.Empty;
                    // Code and ContainerBarcode print cup_id, CupNumber prints cup_seq, and
                    // PostionInTray prints cup_trayCup without justification; any other mode gives
                    // an empty field.
                    switch (this.fthisInstrument.inst_referenceby)
                    {
                        case WorkstationRefBy.Code:
                            nJust = this.makeJustify(workstationKeyTxt, nSize, this.fcurrentContainer.cup_id);
                            break;

                        case WorkstationRefBy.ContainerBarcode:
                            nJust = this.makeJustify(workstationKeyTxt, nSize, this.fcurrentContainer.cup_id);
                            break;

                        case WorkstationRefBy.CupNumber:
                            nJust = this.makeJustify(workstationKeyTxt, nSize, this.fcurrentContainer.cup_seq);
                            break;

                        case WorkstationRefBy.PostionInTray:
                            nJust = this.fcurrentContainer.cup_trayCup;
                            break;
                    }

                    Args.Result = nJust;
                    return;
                }
                // Looks up the order location of the sample; a missing location or a keyword other
                // than Code or Name prints an empty field.
                case "Location":
                {
                    if (Args.Parameters.Length != 2)
                    {
                        throw new ArgumentException(name + " takes exactly two parameter");
                    }


                    int nSize;

                    if (!int.TryParse(Args.Parameters[0].ToString(), out nSize))
                    {
                        throw new ArgumentException(name + " First parameter must be a integer");
                    }

                    var m_Field_ = string.Empty;
                    LocationDto loc = LocationModel.FromId(m_Sample.s_orderlocation);
                    if (loc != null)
                    {
                        switch (Args.Parameters[1].ToString())
                        {
                            case "Code":
                                // makeJustify with no code right-justifies with spaces: code AB
                                // with length 5 gives "   AB".
                                m_Field_ = this.makeJustify(null, nSize, loc.loc_code);
                                break;

                            case "Name":
                                m_Field_ = this.makeJustify(null, nSize, loc.loc_name);
                                break;
                        }
                    }
                    Args.Result = m_Field_;
                    return;
                }
                // Looks up the ordering physician; Code gives the physician code and Name gives
                // "last,first", both right-justified with spaces to the length.
                case "Physician":
                {
                    if (Args.Parameters.Length != 2)
                    {
                        throw new ArgumentException(name + " takes exactly two parameter");
                    }

                    {
                        int nSize;

                        if (!int.TryParse(Args.Parameters[0].ToString(), out nSize))
                        {
                            throw new ArgumentException(name + " First parameter must be a integer");
                        }

                        var m_Field_ = string.Empty;
                        // A physician not found leaves the field empty.
                        PhysicianDto doc = PhysicianModel.FromId(m_Sample.s_orderphysician, false);
                        if (doc != null)
                        {
                            switch (Args.Parameters[1].ToString())
                            {
                                case "Code":
                                    m_Field_ = this.makeJustify(null, nSize, doc.doc_code);
                                    break;

                                case "Name":
                                    string docName = string.Format("{0},{1}", doc.doc_lname, doc.doc_fname);
                                    m_Field_ = this.makeJustify(null, nSize, docName);
                                    break;
                            }
                        }
                        Args.Result = m_Field_;
                    }
                }
                    break;

                // Finds the facility through the current container's sample-container record and
                // prints its code or name. Keywords are matched exactly as Code or Name.
                case "RunFacility":
                {
                    if (Args.Parameters.Length != 1)
                    {
                        throw new ArgumentException(name + " Incorrect Numer Parameters");
                    }
                    string m_Field_ = string.Empty;
                    // Needs fcurrentContainer with a cont_id whose record and facility exist.
                    FacilityDto fac = FacilityModel.FromId(SampleContainerModel.FromId(this.fcurrentContainer.cont_id).facility);
                    switch (Args.Parameters[0].ToString())
                    {
                        case "Code":
                            m_Field_ = fac.fcode;
                            break;

                        case "Name":
                            m_Field_ = fac.fname;
                            break;
                    }

                    Args.Result = m_Field_;
                    return;
                }
                // Unknown function names end evaluation of the whole label through validateLabel.
                default:
                    throw new EvaluationException(name + " Unknown Function!");
            }
        }

        /// <summary>
        /// makeJustify fits a value into len_ characters. A value that is already this long, or
        /// longer, is returned unchanged (never truncated). A shorter one is right-justified with
        /// spaces (no code, RJSF) or zeros (RJZF); LJ leaves it as it is. A null value gives an
        /// empty string. An unknown code throws, but only when the value is shorter than len_.
        /// </summary>
        private string makeJustify(string type_, int len_, string value_)
        {
            if (value_ == null)
            {
                return string.Empty;
            }

            if (value_.Length >= len_)
            {
                return value_;
            }

            if (string.IsNullOrWhiteSpace(type_))
            {
                return value_.PadLeft(len_);
            }

            // Value 42 with length 5 gives "00042" for RJZF, "   42" for RJSF and "42" for LJ.
            switch (type_)
            {
                case "LJ":
                    return value_;

                case "RJSF":
                    return value_.PadLeft(len_);

                case "RJZF":
                    return value_.PadLeft(len_, '0');

                default:
                    throw new ArgumentException(type_ + " invalid justification");
            }
        }
        #endregion Validators
    }

    
}
