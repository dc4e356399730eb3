/*
 * Builds the text of an ASTM message for an instrument. An xAstmStorage owns a header, the header
 * owns the patient records, and each patient owns its order records. ToText walks that tree in
 * order, numbering patients from 1 and appending the terminator, and Serialize writes the result
 * into a PacketBuffer. Each record puts its fields in an array or argument list whose index is the
 * field number minus one. The shared Record helper turns nulls into empty fields and drops
 * trailing empty ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace prineTia.Framework
{
    /// <summary>
    /// An ASTM E1394 message (header, patients with their orders, terminator) as it goes to an
    /// instrument in an xwmOrder: the records joined by CR, fields by |, repeats by \ and
    /// components by ^.
    /// </summary>
    public class xAstmStorage
    {
        public xAstmHeader Header;
        public xAstmTerminator Terminator;

        public xAstmStorage()
        {
            Header = new xAstmHeader(this);
        }

        /// <summary>
        /// DateTime.MinValue stands for no date and yields an empty field; any other value is
        /// written as 14 digits, from year to second.
        /// </summary>
        internal static string Date(DateTime value_) => value_ == DateTime.MinValue ? string.Empty : value_.ToString("yyyyMMddHHmmss");

        /// <summary>
        /// Null fields become empty text and trailing separators are trimmed; for example, ("O", 1,
        /// null, "x", null) gives O|1||x.
        /// </summary>
        internal static string Record(params object[] fields_) => string.Join("|", fields_.Select(f => f?.ToString() ?? string.Empty)).TrimEnd('|');

        public string ToText()
        {
            var records = new List<string> { Header.Record() };
            // Patients are numbered here by their position, 1, 2 and so on, while order sequence
            // numbers are written as set.
            int p = 0;
            foreach (xAstmPatient patient in Header.Patients)
            {
                records.Add(patient.Record(++p));
                records.AddRange(patient.Orders.Select(o => o.Record()));
            }
            // Without a Terminator, a default L|1|N closes the message, and every record, the last
            // included, ends with a CR.
            records.Add(Terminator?.Record() ?? "L|1|N");
            return string.Join("\r", records) + "\r";
        }

        public PacketBuffer Serialize(PacketBuffer pb_)
        {
            pb_.WriteString(ToText());
            return pb_;
        }
    }

    public class xAstmHeader
    {
        public List<string> f05_SenderId = new List<string>();
        public string f12_ProcessingID = "P";
        public DateTime f14_Timestamp = DateTime.MinValue;
        public List<xAstmPatient> Patients = new List<xAstmPatient>();

        /// <summary>
        /// storage_ is accepted but neither stored nor used, here and in the other record
        /// constructors.
        /// </summary>
        public xAstmHeader(xAstmStorage storage_) { }

        /// <summary>
        /// Field 2 carries the delimiter definition, sender ids are joined as components, and field
        /// 14 is the timestamp. For example, sender ids A and B with no timestamp give
        /// H|\^&amp;|||A^B|||||||P.
        /// </summary>
        internal string Record() => xAstmStorage.Record("H", @"\^&", "", "", string.Join("^", f05_SenderId), "", "", "", "", "", "", f12_ProcessingID, "", xAstmStorage.Date(f14_Timestamp));
    }

    public class xAstmPatientInfo
    {
        public string c01_LastName = string.Empty;
        public string c02_FirstName = string.Empty;
        public string c03_Initial = string.Empty;

        public xAstmPatientInfo(xAstmStorage storage_) { }

        public override string ToString() => c01_LastName + "^" + c02_FirstName + "^" + c03_Initial;
    }

    public class xAstmPhysicianInfo
    {
        public string c01_ID = string.Empty;
        public string c02_LastName = string.Empty;
        public string c03_FirstName = string.Empty;
        public string c04_Initial = string.Empty;

        public xAstmPhysicianInfo(xAstmStorage storage_) { }

        public override string ToString() => c01_ID + "^" + c02_LastName + "^" + c03_FirstName + "^" + c04_Initial;
    }

    public class xAstmPatient
    {
        public string f03_PracticeId = string.Empty;
        public string f04_LabId = string.Empty;
        public xAstmPatientInfo f06_Patient;
        public DateTime f08_DOB = DateTime.MinValue;
        public string f09_Sex = "U";
        public List<xAstmPhysicianInfo> f14_Physicians = new List<xAstmPhysicianInfo>();
        public string f26_Location = string.Empty;
        public string f36x_PatientType = string.Empty;
        public List<xAstmOrder> Orders = new List<xAstmOrder>();

        public xAstmPatient(xAstmStorage storage_) { }

        internal string Record(int seq_)
        {
            // Slot i holds field i+1, so 36 slots reach field 36, the patient type; unset slots
            // stay null and print empty.
            var f = new object[36];
            f[0] = "P"; f[1] = seq_; f[2] = f03_PracticeId; f[3] = f04_LabId; f[5] = f06_Patient;
            // The date of birth keeps only yyyyMMdd, and MinValue leaves the field empty.
            f[7] = f08_DOB == DateTime.MinValue ? string.Empty : f08_DOB.ToString("yyyyMMdd"); f[8] = f09_Sex;
            // Physicians are joined with the repeat delimiter, each written as
            // ID^last^first^initial.
            f[13] = string.Join(@"\", f14_Physicians); f[25] = f26_Location; f[35] = f36x_PatientType;
            return xAstmStorage.Record(f);
        }
    }

    public class xAstmTestInfo
    {
        public string c04_TestCode = string.Empty;

        public xAstmTestInfo(xAstmStorage storage_) { }

        /// <summary>
        /// The code goes in the fourth component, with the first three left empty.
        /// </summary>
        public override string ToString() => "^^^" + c04_TestCode;
    }

    public class xAstmSpecimenDescriptor
    {
        public string c01_SpecimenType = string.Empty;

        public override string ToString() => c01_SpecimenType;
    }

    public class xAstmOrder
    {
        public int f02_SequenceNr = 1;
        public List<string> f03_SpecimenIds = new List<string>();
        public List<xAstmTestInfo> f05_TestIds = new List<xAstmTestInfo>();
        public List<string> f06_Priorities = new List<string>();
        public DateTime f07_RequestedOrderedTimestamp = DateTime.MinValue;
        public DateTime f08_SpecimenCollectionTimestamp = DateTime.MinValue;
        public string f12_ActionCode = string.Empty;
        public xAstmSpecimenDescriptor f16_SpecimenDescriptor = new xAstmSpecimenDescriptor();
        public string f26_RecordType = "O";

        public xAstmOrder(xAstmStorage storage_) { }

        internal string Record()
        {
            // Slot i holds field i+1. Specimen ids, test ids and priorities are repeats joined by
            // a backslash, and the record type lands in field 26.
            var f = new object[26];
            f[0] = "O"; f[1] = f02_SequenceNr; f[2] = string.Join(@"\", f03_SpecimenIds); f[4] = string.Join(@"\", f05_TestIds);
            f[5] = string.Join(@"\", f06_Priorities); f[6] = xAstmStorage.Date(f07_RequestedOrderedTimestamp);
            f[7] = xAstmStorage.Date(f08_SpecimenCollectionTimestamp); f[11] = f12_ActionCode; f[15] = f16_SpecimenDescriptor; f[25] = f26_RecordType;
            return xAstmStorage.Record(f);
        }
    }

    public class xAstmTerminator
    {
        public int f02_SequenceNr = 1;

        public xAstmTerminator(xAstmStorage storage_) { }

        /// <summary>
        /// Built directly rather than through the shared helper, always with N as the third field.
        /// </summary>
        internal string Record() => "L|" + f02_SequenceNr + "|N";
    }
}
