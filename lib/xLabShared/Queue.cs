/*
 * Keeps two work queues in MySQL tables: DSQueueHelper reads, pages, counts, adds and deletes
 * dsqueue items, and the faxque methods do the same for faxque rows without using the fields of
 * the instance they are called on. Every method opens its own MySqlClientProxy in a using block,
 * binds its values as named parameters and runs one statement, so no state is shared between calls
 * and they need no set order. Enum fields are stored as their int values and cast back when read.
 * The facility of an added dsqueue item comes from GlobalData, not from the item.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using MySqlClient;
using prineTia.Framework;
using xLab.Enums;

namespace xLabShared
{
    /// <summary>
    /// Stored as an int in fenrilia_type; incomming is the same value as Inbound, and OutBound and
    /// Sent the same as Outbound, so a value read back can't tell which alias was written.
    /// </summary>
    public enum FENRILIADirection
    {
        None = 0, Inbound = 1, incomming = Inbound, Outbound = 2, OutBound = Outbound, Sent = Outbound
    }

    /// <summary>
    /// Stored in fenrilia_status; open and Ready share the value 1 with New, so they are the same
    /// state in the table.
    /// </summary>
    public enum FENRILIAStatus
    {
        None = 0, New = 1, open = New, Ready = New, Started = 2, Waiting = 3, Processed = 4, Error = 5, Complete = 6, All = 7, Retry = 8
    }

    /// <summary>
    /// Stored in fenrilia_datatype; XmlResponse shares the value 5 with WireMessage.
    /// </summary>
    public enum FENRILIADataType
    {
        None = 0, PDF = 1, ZPL = 2, ASTM = 3, HL7 = 4, WireMessage = 5, xLabMessage = 6, XmlResponse = WireMessage
    }

    /// <summary>An item of the data server's queue (dsqueue).</summary>
    public class DSQueue
    {
        /// <summary>
        /// Set by writeDSQueue once the insert returns an id above 0, and used by deleteDSQueue to
        /// find the row.
        /// </summary>
        public NullableInt32Container fenrilia_id = new NullableInt32Container();
        public StringContainer fenrilia_destdevice = new StringContainer();
        public StringContainer fenrilia_sourcedevice = new StringContainer();
        public StringContainer fenrilia_sourceUID = new StringContainer();
        public StringContainer fenrilia_exceptions = new StringContainer();
        /// <summary>
        /// Written as the item holds it; writeDSQueue never sets it, and deleteDSQueueOlderThan
        /// compares against it.
        /// </summary>
        public DateTimeContainer fenrilia_dtadd = new DateTimeContainer();
        public DateTimeContainer fenrilia_dtcomplete = new DateTimeContainer();
        public DateTimeContainer fenrilia_dtdstry = new DateTimeContainer();
        /// <summary>
        /// Starts as an empty array, and stays empty after a readQueueList page read without data,
        /// because that query never selects the column.
        /// </summary>
        public byte[] fenrilia_data { get; set; } = new byte[0];
        public FENRILIADataType fenrilia_datatype { get; set; }
        public FENRILIAMessageType fenrilia_messagetype { get; set; }
        public FENRILIAStatus fenrilia_status { get; set; }
        public FENRILIADirection fenrilia_type { get; set; }
        public int fenrilia_typeid { get; set; }
    }

    /// <summary>Reads and writes the data server queue.</summary>
    public class DSQueueHelper
    {
        public DSQueue readDSQueue(int id_)
        {
            // Binds the id as @A and nothing as @B; null comes back when no row has that id.
            return Read("Select * From dsqueue Where fenrilia_id = @A", id_, null).FirstOrDefault();
        }

        /// <summary>A page of the queue, newest first: limit_ items from offset_; the data only withData_.</summary>
        public List<DSQueue> readQueueList(int limit_, int offset_, bool withData_)
        {
            // Newest first by id: with limit_ 20 and offset_ 40, the rows 41 to 60 counted from
            // the newest come back. The short column list leaves out fenrilia_data, so listing
            // pages doesn't carry the payloads.
            return Read("Select " + (withData_ ? "*" : "fenrilia_id, fenrilia_datatype, fenrilia_destdevice, fenrilia_dtadd, fenrilia_dtcomplete, fenrilia_dtdstry, fenrilia_exceptions,"
                + " fenrilia_messagetype, fenrilia_sourcedevice, fenrilia_sourceUID, fenrilia_status, fenrilia_type, fenrilia_typeid")
                + " From dsqueue Order By fenrilia_id Desc Limit @A Offset @B", limit_, offset_);
        }

        public int CountDsQueue()
        {
            // Counts every row in the table, with no filter on facility or status.
            using (var dbSQL = new MySqlClientProxy())
                return dbSQL.GetScalarInt("Select Count(*) From dsqueue");
        }

        /// <summary>Adds the item; its new id, -1 when the insert fails.</summary>
        public int writeDSQueue(DSQueue q_)
        {
            using (var dbSQL = new MySqlClientProxy())
            {
                // One list of column names and values builds both the column list and the
                // parameter names, so the two can't get out of step; enums go in as their ints,
                // and fenrilia_facility comes from GlobalData.Instance.Facility.
                var values = new (string, object)[]
                {
                    ("fenrilia_data", q_.fenrilia_data), ("fenrilia_datatype", (int)q_.fenrilia_datatype), ("fenrilia_destdevice", q_.fenrilia_destdevice.Get()),
                    ("fenrilia_dtadd", q_.fenrilia_dtadd.Get()), ("fenrilia_dtcomplete", q_.fenrilia_dtcomplete.Get()), ("fenrilia_dtdstry", q_.fenrilia_dtdstry.Get()),
                    ("fenrilia_exceptions", q_.fenrilia_exceptions.Get()), ("fenrilia_facility", GlobalData.Instance.Facility), ("fenrilia_messagetype", (int)q_.fenrilia_messagetype),
                    ("fenrilia_sourcedevice", q_.fenrilia_sourcedevice.Get()), ("fenrilia_sourceUID", q_.fenrilia_sourceUID.Get()), ("fenrilia_status", (int)q_.fenrilia_status),
                    ("fenrilia_type", (int)q_.fenrilia_type), ("fenrilia_typeid", q_.fenrilia_typeid)
                };
                // Each value is bound under "@" plus its column name, the same names the Values
                // clause below refers to.
                foreach (var v in values)
                    dbSQL.AddWithValue("@" + v.Item1, v.Item2);
                int id = dbSQL.Insert("Insert Into dsqueue (" + string.Join(", ", values.Select(v => v.Item1)) + ") Values (" + string.Join(", ", values.Select(v => "@" + v.Item1)) + ")");
                // The item keeps no id when the insert fails; the failed id is still returned to
                // the caller.
                if (id > 0) q_.fenrilia_id.Set(id);
                return id;
            }
        }

        public bool deleteDSQueue(DSQueue q_)
        {
            using (var dbSQL = new MySqlClientProxy())
                return dbSQL.Delete("Delete From dsqueue Where fenrilia_id = " + dbSQL.SetAndAdd("@Id", q_.fenrilia_id.Get()));
        }

        public bool deleteDSQueueOlderThan(DateTime when_)
        {
            using (var dbSQL = new MySqlClientProxy())
                return dbSQL.Delete("Delete From dsqueue Where fenrilia_dtadd < " + dbSQL.SetAndAdd("@Dt", when_));
        }

        private static List<DSQueue> Read(string query_, object a_, object b_)
        {
            using (var dbSQL = new MySqlClientProxy())
            {
                dbSQL.AddWithValue("@A", a_);
                dbSQL.AddWithValue("@B", b_);
                List<DSQueue> list = new List<DSQueue>();
                foreach (DataRow dr in dbSQL.DtQuery(query_).Rows)
                {
                    DSQueue q = new DSQueue();
                    // DbRecord.Fill copies the row into the item; the payload, the enums and
                    // typeid are then set from the row here.
                    DbRecord.Fill(q, dr);
                    // The column check lets the same reader take the short column list of
                    // readQueueList, where the payload is not selected.
                    if (dr.Table.Columns.Contains("fenrilia_data") && dr["fenrilia_data"] is byte[]) q.fenrilia_data = (byte[])dr["fenrilia_data"];
                    // A stored int that no enum member names still casts and is kept as a plain
                    // number.
                    q.fenrilia_datatype = (FENRILIADataType)dr.ToInt("fenrilia_datatype", true);
                    q.fenrilia_messagetype = (FENRILIAMessageType)dr.ToInt("fenrilia_messagetype", true);
                    q.fenrilia_status = (FENRILIAStatus)dr.ToInt("fenrilia_status", true);
                    q.fenrilia_type = (FENRILIADirection)dr.ToInt("fenrilia_type", true);
                    q.fenrilia_typeid = dr.ToInt("fenrilia_typeid", true).Value;
                    list.Add(q);
                }
                return list;
            }
        }
    }

    /// <summary>A fax waiting to be sent or sent (faxque); the methods work on the queue.</summary>
    public class faxque
    {
        public int idx { get; set; }
        public int? fax_sid { get; set; }
        public string fax_phone { get; set; }
        public string fax_message { get; set; }
        public string fax_messageUid { get; set; }
        public string fax_status { get; set; }
        public string fax_destdevice { get; set; }
        public DateTime fax_dt { get; set; }
        public byte[] fax_data { get; set; }

        /// <summary>The faxes of the status (null for any) queued between from_ and to_, of the facility (null for any); the fax data only withData_.</summary>
        public List<faxque> ReadAll(string status_, DateTime from_, DateTime to_, int? facility_, bool withData_)
        {
            // A null status_ or facility_ makes its "Is Null" test true, so that filter drops out;
            // Between includes both from_ and to_, and the rows come oldest first.
            using (var dbSQL = new MySqlClientProxy())
            {
                dbSQL.AddWithValue("@Status", status_);
                dbSQL.AddWithValue("@From", from_);
                dbSQL.AddWithValue("@To", to_);
                dbSQL.AddWithValue("@Fac", facility_);
                // Without data the fax_data column is not selected, so fax_data isn't filled.
                return dbSQL.DtQuery("Select " + Columns(withData_) + " From faxque Where (@Status Is Null Or fax_status = @Status) And fax_dt Between @From And @To"
                    + " And (@Fac Is Null Or fax_facility = @Fac) Order By fax_dt").ConvertToList<faxque>();
            }
        }

        public faxque Read(int idx_, bool withData_)
        {
            // Null when no row has that idx.
            using (var dbSQL = new MySqlClientProxy())
                return dbSQL.DtQuery("Select " + Columns(withData_) + " From faxque Where idx = " + dbSQL.SetAndAdd("@Idx", idx_)).ConvertToList<faxque>().FirstOrDefault();
        }

        public bool Update(faxque fax_)
        {
            using (var dbSQL = new MySqlClientProxy())
            {
                // Only status, message, message uid and phone are written; sid, device, date and
                // data in the table are left as they are.
                dbSQL.AddWithValue("@Idx", fax_.idx);
                dbSQL.AddWithValue("@Status", fax_.fax_status);
                dbSQL.AddWithValue("@Msg", fax_.fax_message);
                dbSQL.AddWithValue("@Uid", fax_.fax_messageUid);
                dbSQL.AddWithValue("@Phone", fax_.fax_phone);
                return dbSQL.Update("Update faxque Set fax_status = @Status, fax_message = @Msg, fax_messageUid = @Uid, fax_phone = @Phone Where idx = @Idx");
            }
        }

        public bool Delete(faxque fax_)
        {
            using (var dbSQL = new MySqlClientProxy())
                return dbSQL.Delete("Delete From faxque Where idx = " + dbSQL.SetAndAdd("@Idx", fax_.idx));
        }

        private static string Columns(bool withData_)
        {
            // "*" is the only choice that includes fax_data.
            return withData_ ? "*" : "idx, fax_sid, fax_phone, fax_message, fax_messageUid, fax_status, fax_destdevice, fax_dt";
        }
    }

    /// <summary>Reports samples whose status changed to the output lists; the lists are filled where the samples are verified, so nothing is queued here.</summary>
    public class SoutList
    {
        public void SampleStatusChanged(Sample sample_, string previous_, bool fReverseAction_ = false)
        {
        }
    }

    /// <summary>The order output list; filled where the orders are verified.</summary>
    public class OoutList
    {
    }
}
