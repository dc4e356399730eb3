using System;
using System.Collections.Generic;
using System.Linq;

namespace prineTia.Framework
{
    /// <summary>
    /// An HL7 v2 message as it goes to a host in a wire message: segments joined by CR, fields by
    /// |, components by ^. Times are written with DateTimeFormat, birth dates with
    /// DateTimeFormat_Patient, both applied when the message is serialized.
    /// </summary>
    public class xHL7Storage
    {
        /// <summary>A date of birth: written with DateTimeFormat_Patient.</summary>
        public class PatientDate
        {
            public DateTime? Value;
        }

        public string DateTimeFormat { get; set; } = "yyyyMMddHHmmss";
        public string DateTimeFormat_Patient { get; set; } = "yyyyMMdd";
        public List<object[]> Segments { get; } = new List<object[]>();

        public void Add(params object[] fields_)
        {
            Segments.Add(fields_);
        }

        private string Field(object value_)
        {
            if (value_ is DateTime dt) return dt == DateTime.MinValue ? string.Empty : dt.ToString(DateTimeFormat);
            if (value_ is PatientDate pd) return pd.Value.HasValue ? pd.Value.Value.ToString(DateTimeFormat_Patient) : string.Empty;
            return value_?.ToString() ?? string.Empty;
        }

        public string ToText()
        {
            return string.Join("\r", Segments.Select(s => string.Join("|", s.Select(Field)))) + "\r";
        }

        public PacketBuffer Serialize(PacketBuffer pb_)
        {
            pb_.WriteString(ToText());
            return pb_;
        }
    }
}
