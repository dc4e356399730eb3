// Stand-in for CrystalDecisions.Shared and CrystalDecisions.ReportSource: the export formats, the
// report exception and the types that the generated report classes (crGenericSample*) name.
using System;

namespace CrystalDecisions.Shared
{
    public enum ExportFormatType
    {
        WordForWindows,
        PortableDocFormat,
        TabSeperatedText
    }

    public class CrystalReportsException : Exception
    {
        public CrystalReportsException(string message) : base(message)
        {
        }
    }

    public class ExportOptions
    {
    }

    public interface IParameterField
    {
    }

    public class RequestContext
    {
    }
}

namespace CrystalDecisions.ReportSource
{
    public interface ICachedReport
    {
    }

    public static class CachedReportConstants
    {
        public static readonly TimeSpan DEFAULT_TIMEOUT = TimeSpan.FromMinutes(10);
    }
}
