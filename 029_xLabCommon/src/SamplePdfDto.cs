/*
 * Gives SamplePdfTypeDto, with nothing added, the type name that SamplePdfModel reads, converts
 * and saves.
 */
using xLab.Types;

namespace xLab.Common
{
    public class SamplePdfDto : SamplePdfTypeDto
    {
    }
}
