using System.IO;
using xLab.Enums;

namespace xLab.Types
{
    /// <summary>
    /// Columns of a row of samplepdf (an attachment of a sample) and the attachment's data.
    /// </summary>
    public class SamplePdfTypeDto
    {
        public int? idx { get; set; }
        public string key { get; set; }
        public string file { get; set; }
        public bool exclude { get; set; }
        public Stream stream { get; set; }
        public Stream pdfStream { get; set; }
        public eStatus Status { get; set; }
    }
}
