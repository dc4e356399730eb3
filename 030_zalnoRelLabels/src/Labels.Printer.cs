using System;
using System.IO;

using xLab.Common;

namespace xLab.Labels
{
    public partial class Labels
    {
        /// <summary>
        /// Sends one rendered label to the printer as raw text. Windows spools it to the printer
        /// queue named dev_name; elsewhere there is no spooler, so dev_name is the printer's device
        /// or a file, and the label is written to its end. Returns an empty string when sent, else
        /// the reason.
        /// </summary>
        public string PrintLabel(LabelPrinterDto printer, string labelZpl)
        {
            try
            {
                if (Environment.OSVersion.Platform != PlatformID.Unix)
                {
                    RawPrinterHelper.SendStringToPrinter(printer.device.dev_name, labelZpl);
                }
                else
                {
                    File.AppendAllText(printer.device.dev_name, labelZpl);
                }
            }
            catch (Exception e)
            {
                logger.logEvnt(xLabShared.xLogger.ErrorType.Exception, "Labels.PrintLabel", e.Message);
                return e.Message;
            }

            return string.Empty;
        }
    }
}
