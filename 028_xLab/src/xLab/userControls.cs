/*
 * Groups a control with an id and a name, the name starting empty rather than null.
 */
namespace xLab
{
    internal class userControls
    {
        public System.Windows.Forms.Control control;
        public string id;
        public string name = string.Empty;
    }
}
