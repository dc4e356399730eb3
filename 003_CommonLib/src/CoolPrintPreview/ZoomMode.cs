/*
 * Names the five zoom settings a print preview can use, including custom.
 */
namespace CoolPrintPreview
{
    enum ZoomMode
    {
        ActualSize,
        FullPage,
        PageWidth,
        TwoPages,
        Custom
    }
}
