/*
 * Holds a numeric command and its text; each property reads and writes its public backing field,
 * so both routes see one value.
 */
namespace xLab
{
    internal class Commands
    {
        public int _command;
        public string _scommand;

        public int Command
        {
            get { return _command; }
            set { _command = value; }
        }

        public string CommandTxt
        {
            get { return _scommand; }
            set { _scommand = value; }
        }
    }
}
