/*
 * Defines the in-memory form of a message queue row and the loader that builds it from a
 * DataTable. DSQueueLimit carries an offset/limit pair for paging, and FenriliaDto holds one row
 * with enum-typed fields. Init maps each row into a DTO and appends it to the model's lDto,
 * optionally decompressing the payload.
 */
using System;
using System.Data;
using prineTia.Framework;
using xLab.Enums;

#nullable enable

namespace xLab.Common
{
    public class DSQueueLimit
    {
        public DSQueueLimit()
        {
            offset = 0;
            // By default, up to 100000 rows are fetched from the start.
            limit = 100000;
        }

        public int offset { get; set; }
        public int limit { get; set; }
    }

    public class FenriliaDto
    {
        public Int32? fenrilia_id { get => _fenrilia_id; set => _fenrilia_id = value; }
        public FENRILIAMessageType fenrilia_messagetype { get; set; } = FENRILIAMessageType.None;
        public string fenrilia_exceptions { get; set; } = string.Empty;
        public string fenrilia_sourceUID { get; set; } = String.Empty;
        public FENRILIAStatus fenrilia_status { get; set; } = FENRILIAStatus.None;
        public int fenrilia_typeid { get; set; }
        public FENRILIADirection fenrilia_type { get; set; } = FENRILIADirection.None;
        /// <summary>
        /// Date fields default to the DTO's construction time until a loaded row overwrites them.
        /// </summary>
        public DateTime fenrilia_dtadd { get; set; } = DateTime.Now;
        public DateTime fenrilia_dtdstry { get; set; } = DateTime.Now;
        public DateTime fenrilia_dtcomplete { get; set; } = DateTime.Now;
        public byte[]? fenrilia_data { get; set; }
        public Int32? fenrilia_facility { get => _fenrilia_facility; set => _fenrilia_facility = value; }
        public string fenrilia_destdevice { get; set; } = string.Empty;
        public string fenrilia_sourcedevice { get; set; } = string.Empty;
        public FENRILIADataType fenrilia_datatype { get; set; } = FENRILIADataType.None;

        /// <summary>
        /// A newly built DTO counts as unsaved; Init marks loaded ones Normal.
        /// </summary>
        public eStatus Status { get; set; } = eStatus.New;

        #region " Support Functions"

        private Int32? _fenrilia_id = null;
        private Int32? _fenrilia_facility = null;

        #endregion
    }

    public static class FenriliaModelExtension
    {
        /// <summary>
        /// Turns queue rows into DTOs marked Normal. With fIncludeBytes false, fenrilia_data is left
        /// null, so listings can skip decompressing the payloads.
        /// </summary>
        public static void Init(this FenriliaModel model_, DataTable dt_, bool fIncludeBytes = true)
        {
            // Rows are appended and entries already in lDto are kept. Conversion errors are not
            // caught here and propagate to the caller.
            foreach (DataRow dr in dt_.Rows)
            {
                // The enum casts and the .Value on fenrilia_typeid throw InvalidOperationException
                // when those columns are null, since ! only silences the compiler. fenrilia_id and
                // fenrilia_facility stay nullable.
                var fenriLia = new FenriliaDto()
                {
                    fenrilia_id = dr.ToInt("fenrilia_id", true),
                    fenrilia_messagetype = (FENRILIAMessageType)dr.ToInt("fenrilia_messagetype", true)!,
                    fenrilia_exceptions = dr.ToDbString("fenrilia_exceptions"),
                    fenrilia_sourceUID = dr.ToDbString("fenrilia_sourceUID"),
                    fenrilia_status = (FENRILIAStatus)dr.ToInt("fenrilia_status", true)!,
                    fenrilia_typeid = dr.ToInt("fenrilia_typeid", true).Value,
                    fenrilia_dtadd = dr.DbToDateTime("fenrilia_dtadd"),
                    fenrilia_dtdstry = dr.DbToDateTime("fenrilia_dtdstry"),
                    fenrilia_dtcomplete = dr.DbToDateTime("fenrilia_dtcomplete"),
                    fenrilia_destdevice = dr.ToDbString("fenrilia_destdevice"),
                    fenrilia_sourcedevice = dr.ToDbString("fenrilia_sourcedevice"),
                    fenrilia_datatype = (FENRILIADataType)dr.ToInt("fenrilia_datatype", true)!,
                    fenrilia_facility = dr.ToInt("fenrilia_facility", true),

                    Status = eStatus.Normal
                };

                // The stored column holds compressed bytes, and Decompress turns them back into
                // the payload.
                if (fIncludeBytes) fenriLia.fenrilia_data = Compression.Decompress(dr.ToByte("fenrilia_data"));

                model_.lDto.Add(fenriLia);
            }
        }
    }
}
#nullable disable
