/*
 * Holds two plain data classes: STATS groups one GroupBox with its statistic text boxes, and XDATA
 * pairs start and end DateTimeContainer values created at construction.
 */
using System.Windows.Forms;
using xLabShared;
using xLab;

namespace xLab
{
    public class STATS
    {        
        public GroupBox gb;
        public TextBox test;
        public TextBox SD;
        public TextBox N;
        public TextBox Mean;
        public TextBox oMean;
        public TextBox oSD;        
    }

    public class XDATA
    {
        public DateTimeContainer start = new DateTimeContainer();
        public DateTimeContainer end = new DateTimeContainer();
    }
}
