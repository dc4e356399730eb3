/*
 * Nests a plain data class in the user control, holding three settable string properties and no
 * logic.
 */
namespace xLab
{
    public partial class cSysMaint : System.Windows.Forms.UserControl, CommonLib.IControlInit
    {
        public class ColorData
        {
            public string colors { get; set; }
            public string backgroundHex { get; set; }
            public string foregroundHex { get; set; }
        }
    }
}
