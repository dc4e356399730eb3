using System.IO;
using xLab.Enums;

namespace xLab.Types
{
    /// <summary>
    /// Columns of a row of resultpdf (an attachment of a result) and the attachment's data.
    /// </summary>
    public class ResultPdfTypeDto
    {
        public int? idx { get; set; }
        public string key { get; set; }
        public string file { get; set; }
        public Stream stream { get; set; }
        public Stream pdfStream { get; set; }
        public eStatus Status { get; set; }
    }
}
