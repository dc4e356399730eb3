// Stand-in for Syncfusion.Windows.Forms.Barcode.SfBarcode: draws the Code 39 (full ASCII) barcode
// of its text through ZXing.Net.
using System.Drawing;
using ZXing;
using ZXing.Common;

namespace Syncfusion.Windows.Forms.Barcode
{
    /// <summary>
    /// Symbology is ignored: this stub always draws CODE_39, while SfBarcode draws whichever
    /// symbology is set.
    /// </summary>
    public enum BarcodeSymbolType
    {
        Code39Extended
    }

    public class Code39ExtendedSetting
    {
        public int BarHeight { get; set; } = 40;
    }

    public class SfBarcode
    {
        public string Text { get; set; }
        public BarcodeSymbolType Symbology { get; set; }
        public Code39ExtendedSetting SymbologySettings { get; set; } = new Code39ExtendedSetting();

        public Image ToImage()
        {
            var writer = new BarcodeWriter
            {
                Format = BarcodeFormat.CODE_39,
                Options = new EncodingOptions { Height = SymbologySettings.BarHeight, Margin = 10, PureBarcode = false }
            };
            return writer.Write(Text);
        }
    }
}
