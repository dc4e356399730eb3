/*
 * Holds one row of the fax queue table together with its in-memory state. Status defaults to New,
 * so saving a fresh instance inserts it. device and dev_facility are not columns of the queue
 * table: they come from the device cache, looked up by the fax_destdevice guid. fax_data holds the
 * uncompressed bytes, and compression happens only on read and write.
 */
using System;
using prineTia.Framework;
using xLab.Enums;

namespace xLab.Common
{
    public class FaxQueueDto
    {
        private int? _idx;
        private int? _fax_sid;
        private int? _fax_facility;
        private int? _dev_facility;

        #region Db Properties

        public int? idx
        {
            get => _idx;
            set => _idx = value;
        }

        public string fax_status { get; set; } = string.Empty;
        public kvPriority fax_priority { get; set; } = default(kvPriority);
        public DateTime fax_dt { get; set; } = DateTime.MinValue;
        public string fax_phone { get; set; } = string.Empty;
        public int? fax_sid
        {
            get => _fax_sid;
            set => _fax_sid = value;
        }
        public string fax_destdevice { get; set; } = string.Empty;
        public string fax_message { get; set; } = string.Empty;
        public string fax_messageUid { get; set; } = string.Empty;
        public int? fax_facility
        {
            get => _fax_facility;
            set => _fax_facility = value;
        }
        public byte[] fax_data { get; set; }
        public int? dev_facility
        {
            get => _dev_facility;
            set => _dev_facility = value;
        }
        #endregion

        #region Class Properties

        public eStatus Status { get; set; } = eStatus.New;

        public BaseDeviceDto device { get; set; } = null;

        #endregion
    }
}
