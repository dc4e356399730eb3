/*
 * Holds one form's id, type name, control, window and two optional integers, exposing the control
 * and first integer through xLabShared.IFormInfo.
 */
using xLab.Enums;
using System.Windows.Forms;

namespace  xLab.Common
{
    public class FormInfo : xLabShared.IFormInfo
    {
        public int FormID;
        public string formType;
        public Control form;
        public Form newform;
        public int? arg1;
        public int? arg2;
        public string formname;
        Control xLabShared.IFormInfo.form => form;
        int? xLabShared.IFormInfo.arg1 => arg1;
    }
}
