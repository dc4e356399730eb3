using xLab.Enums;
using System.Windows.Forms;

namespace  xLab.Common
{
    /// <summary>
    /// Plain holder of what is needed to identify and open one form.
    /// </summary>
    public class FormInfo
    {
        public int FormID;
        public string formType;
        public Control form;
        public Form newform;
        public int? arg1;
        public int? arg2;
        public string formname;
    }
}
