/*
 * Holds one station record per row and fills a UserStationModel from a query result. Init walks
 * every DataRow of the table and converts each named column with the row helpers. It tags the new
 * entry as FETCHED and appends it to the model's lDto list.
 */
using System;
using System.Data;
using xLab.Enums;
using prineTia.Framework;

namespace xLab.Common
{
    public class UserStationDto
    {
        public                  string          xclient_guid            { get; set; } = string.Empty;
        public                  DateTime        xclient_dtcreated       { get; set; } = DateTime.MinValue;
        public                  string          xclient_name            { get; set; } = string.Empty;
        public                  string          xclient_code            { get; set; } = string.Empty;
        public          int?                    xclient_id              { get; set; } = default(int?);
        public          int?                    xclient_facility        { get; set; } = default(int?);
        public                  string          xclient_labelprinter    { get; set; } = string.Empty;
        /// <summary>
        /// Unlike the other nullable ints, flags default to 0 rather than null when a dto is built
        /// in code.
        /// </summary>
        public          int?                    xclient_flags           { get; set; } = 0;
        public                  string          xclient_printer         { get; set; } = string.Empty;
        public                  DateTime        lastmodified            { get; set; } = DateTime.MinValue;
        /// <summary>
        /// The default is the eStatus member with value zero; Init overwrites it with FETCHED.
        /// </summary>
        public                  eStatus         Status                  { get; set; } = default(eStatus);
    }
    public static class UserStationModelExtensions
    {
        /// <summary>
        /// Appends without clearing lDto, so calling Init twice with the same table lists each
        /// station twice; an empty table adds nothing.
        /// </summary>
        public static void Init(this UserStationModel model_, DataTable dt_)
        {
            foreach (DataRow row in dt_.Rows)
            {

                // FETCHED marks these entries as loaded from the database, apart from the default
                // status a dto gets when it is built in code.
                model_.lDto.Add(new UserStationDto {
                    xclient_id              = row.ToInt( "xclient_id",                  true ),
                    xclient_guid            = row.ToDbString( "xclient_guid"            ),
                    xclient_dtcreated       = row.DbToDateTime( "xclient_dtcreated"     ),
                    xclient_name            = row.ToDbString( "xclient_name"            ),
                    xclient_code            = row.ToDbString( "xclient_code"            ),
                    xclient_facility        = row.ToInt(  "xclient_facility",            true ),
                    xclient_labelprinter    = row.ToDbString( "xclient_labelprinter"    ),
                    xclient_flags           = row.ToInt( "xclient_flags",                true   ),
                    xclient_printer         = row.ToDbString( "xclient_printer"         ),
                    lastmodified            = row.DbToDateTime( "lastmodified"          ),
                    Status                  = eStatus.FETCHED,
                });
            }
        }
    }
}
