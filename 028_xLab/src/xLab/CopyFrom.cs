/*
 * Pairs a numeric host value with a host name; each property passes straight through to a public
 * field.
 */
namespace xLab
{
    internal class CopyFrom
    {
        public int _host;
        public string _host_name;

        public int host
        {
            get { return _host; }
            set { _host = value; }
        }

        public string host_name
        {
            get { return _host_name; }
            set { _host_name = value; }
        }
    }
}
