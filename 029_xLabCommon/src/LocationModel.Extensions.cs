/*
 * Loads location rows from the database into a LocationModel's lDto list. The table overload
 * merges by loc_id, refreshing an existing entry in place or appending a new one, while the
 * single-row overload always appends. Both read the same columns, map loc_requireicd onto
 * loc_icdrequired, and mark each entry SyncOk because it now matches the database.
 */
using System.Data;
using prineTia.Framework;
using xLab.Enums;

namespace xLab.Common
{
    public static class LocationModelExtensions
    {
        /// <summary>
        /// Each row is matched by loc_id against the entries already in the model, so a later call
        /// with newer data updates those objects instead of duplicating them, and entries whose
        /// rows are absent from dt_ stay in the list. Every row needs a non-null loc_id, since
        /// .Value on a null int? throws InvalidOperationException. Example: lDto holds id 7 and dt_
        /// has ids 7 and 9; the id 7 object keeps its identity with the new values, and a new
        /// object for 9 is appended.
        /// </summary>
        public static void Init(this LocationModel model_, DataTable dt_)
        {
            foreach (DataRow dr in dt_.Rows)
            {
                LocationDto ind_ = model_.lDto.Find(l => l.loc_id == dr.ToInt("loc_id").Value);
                if (ind_ != null)
                {
                    // Updating in place keeps every existing reference to this object valid and
                    // shows it the refreshed values.
                    ind_.loc_id = dr.ToInt("loc_id").Value;
                    ind_.loc_code = dr.ToDbString("loc_code");
                    ind_.loc_name = dr.ToDbString("loc_name");
                    ind_.loc_addr1 = dr.ToDbString("loc_addr1");
                    ind_.loc_addr2 = dr.ToDbString("loc_addr2");
                    ind_.loc_city = dr.ToDbString("loc_city");
                    ind_.loc_state = dr.ToDbString("loc_state");
                    ind_.loc_country = dr.ToDbString("loc_country");
                    ind_.loc_zip = dr.ToDbString("loc_zip");
                    ind_.loc_phone = dr.ToDbString("loc_phone");
                    ind_.loc_fax = dr.ToDbString("loc_fax");
                    ind_.loc_faxvalidate = dr.ToBool("loc_faxvalidate");
                    ind_.loc_email = dr.ToDbString("loc_email");
                    ind_.loc_password = dr.ToDbString("loc_password");
                    ind_.loc_guid = dr.ToDbString("loc_guid");
                    ind_.lastModified = dr.DbToDateTime("lastModified");
                    ind_.loc_facility = dr.ToInt("loc_facility");
                    ind_.useqrcode = dr.ToBool("useqrcode");
                    // The column name differs from the property here: loc_requireicd feeds
                    // loc_icdrequired, and the append branch below maps it the same way.
                    ind_.loc_icdrequired = dr.ToBool("loc_requireicd");
                    ind_.Status = eStatus.SyncOk;
                }
                else
                {
                    model_.lDto.Add(
                    new LocationDto
                    {
                        loc_id = dr.ToInt("loc_id").Value,
                        loc_code = dr.ToDbString("loc_code"),
                        loc_name = dr.ToDbString("loc_name"),
                        loc_addr1 = dr.ToDbString("loc_addr1"),
                        loc_addr2 = dr.ToDbString("loc_addr2"),
                        loc_city = dr.ToDbString("loc_city"),
                        loc_state = dr.ToDbString("loc_state"),
                        loc_country = dr.ToDbString("loc_country"),
                        loc_zip = dr.ToDbString("loc_zip"),
                        loc_phone = dr.ToDbString("loc_phone"),
                        loc_fax = dr.ToDbString("loc_fax"),
                        loc_faxvalidate = dr.ToBool("loc_faxvalidate"),
                        loc_email = dr.ToDbString("loc_email"),
                        loc_password = dr.ToDbString("loc_password"),
                        loc_guid = dr.ToDbString("loc_guid"),
                        lastModified = dr.DbToDateTime("lastModified"),
                        loc_facility = (dr.ToInt("loc_facility")),
                        useqrcode = dr.ToBool("useqrcode"),
                        loc_icdrequired = dr.ToBool("loc_requireicd"),
                        Status = eStatus.SyncOk
                    });
                };
            }
        }
        /// <summary>
        /// Appends without checking for an existing entry, so calling it for an id already in lDto
        /// leaves two entries with that id; loc_id must not be null here either.
        /// </summary>
        public static void Init(this LocationModel model_, DataRow dr)
        {
            model_.lDto.Add(
            new LocationDto
            {
                loc_id = dr.ToInt("loc_id").Value,
                loc_code = dr.ToDbString("loc_code"),
                loc_name = dr.ToDbString("loc_name"),
                loc_addr1 = dr.ToDbString("loc_addr1"),
                loc_addr2 = dr.ToDbString("loc_addr2"),
                loc_city = dr.ToDbString("loc_city"),
                loc_state = dr.ToDbString("loc_state"),
                loc_country = dr.ToDbString("loc_country"),
                loc_zip = dr.ToDbString("loc_zip"),
                loc_phone = dr.ToDbString("loc_phone"),
                loc_fax = dr.ToDbString("loc_fax"),
                loc_faxvalidate = dr.ToBool("loc_faxvalidate"),
                loc_email = dr.ToDbString("loc_email"),
                loc_password = dr.ToDbString("loc_password"),
                loc_guid = dr.ToDbString("loc_guid"),
                lastModified = dr.DbToDateTime("lastModified"),
                loc_facility = (dr.ToInt("loc_facility")),
                useqrcode = dr.ToBool("useqrcode"),
                loc_icdrequired = dr.ToBool("loc_requireicd"),
                Status = eStatus.SyncOk
            });
        }
    }
}
