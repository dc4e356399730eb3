/*
 * Declares a static xMessage method whose body is empty, so calls do nothing.
 */
namespace xLab.Common
{
    public class xMessageBox
    {
        public static void xMessage(string msg_)
        {
        }
    }
}
