/*
 * One row of the xclient table, held in value containers, with a status that xClientHelper uses to
 * choose between insert and update.
 */
using xLabShared;

namespace CommonLib
{
    public class xClient
    {
        public xLab.Enums.eStatus status;
        public NullableInt32Container xclient_id = new NullableInt32Container();
        public StringContainer xclient_guid = new StringContainer();
        public StringContainer xclient_name = new StringContainer();
        public StringContainer xclient_code = new StringContainer();
        public DateTimeContainer xclient_dtcreated = new DateTimeContainer();
        public StringContainer xclient_labelprinter = new StringContainer();
        public NullableInt32Container xclient_flags = new NullableInt32Container();
        public StringContainer xclient_printer = new StringContainer();

        public xClient()
        {
            // neverSaved makes writexClient insert the record; rows read back are set to
            // cleanStatus.
            status = xLab.Enums.eStatus.neverSaved;
        }
    }
}
