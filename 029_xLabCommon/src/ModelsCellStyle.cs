/*
 * Stores named cell styles (back color, fore color, font) in the cellstyles table. eCellStyles
 * supplies style names as string constants. ReadAll loads every row and caches it in the static
 * Persistent list, FromStyleName fetches one style, and InsertOrUpdate writes a style back
 * according to its Status. Each database method opens its own MySqlClientProxy and catches every
 * exception, returning an empty list, null, or nothing instead.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using prineTia.Framework;
using xLab.Enums;

namespace xLab.Common
{
    public class eCellStyles
    {

        /// <summary>
        /// Values are the stored stylename strings and do not always match the constant name:
        /// Placeholder is "PlaceHolder", Rem is "REM", Nrem is "NREM".
        /// </summary>
        public const string Selected = "Selected";
        public const string NotSelected = "NotSelected";
        public const string NoWorklist = "NoWorklist";
        public const string NoReimburse = "NoReimburse";

        public const string Deleted = "Deleted";
        public const string Placeholder = "PlaceHolder";
        public const string AllowPriority = "AllowPriority";
        public const string Normal = "Normal";
        public const string Abnormal = "Abnormal";
        public const string Critical = "Critical";
        public const string InstError = "InstError";
        public const string ResultsIn = "ResultsIn";
        public const string Verified = "Verified";
        public const string Unmatched = "Unmatched";
        public const string SelectedRun = "SelectedRun";
        public const string Location = "Location";
        public const string Rem = "REM";
        public const string Nrem = "NREM";


    }


    public class CellStyleDto
    {
        public int? idx { get; set; }
        public string stylename { get; set; }
        public string backcolor { get; set; }
        public string forecolor { get; set; }
        public string font { get; set; }
        public eStatus Status { get; set; } = eStatus.New;

    }



    public static class CellStyleModelExtensions
    {

        /// <summary>
        /// Appends one DTO per row with Status Persistent and does not clear lDto beforehand.
        /// </summary>
        public static void Init(this CellStyleModel model_, DataTable dt_)
        {
            foreach (DataRow row in dt_.Rows)
            {
                model_.lDto.Add(new CellStyleDto
                {
                    idx = row.ToInt("idx"),
                    stylename = row.ToDbString("stylename"),
                    backcolor = row.ToDbString("backcolor"),
                    forecolor = row.ToDbString("forecolor"),
                    font = row.ToDbString("font"),
                    Status = eStatus.Persistent
                });
            }

        }
    }

    public class CellStyleModel
    {
        /// <summary>
        /// Replaced as a whole by each successful ReadAll; a failed read leaves the previous list
        /// in place.
        /// </summary>
        public static List<CellStyleDto> Persistent = new List<CellStyleDto>();

        public static List<CellStyleDto> ReadAll()
        {
            try
            {
                CellStyleModel model = new CellStyleModel();

                using (MySqlClient.MySqlClientProxy dbSQL = new MySqlClient.MySqlClientProxy())
                {
                    string qString = @"
SELECT
    `idx`,`stylename`, `backcolor`, `forecolor`, `font`
FROM
    `cellstyles`";
                    DataTable dt = dbSQL.DtQuery(qString);

                    model.Init(dt);
                    // Persistent keeps the model's own list while the caller gets a copy from
                    // ToList. Adding to or removing from the returned list leaves Persistent
                    // unchanged, but both share the same DTO objects.
                    Persistent = model.lDto;  // Update Persistent
                    return model.lDto.ToList();
                }
            }
            catch (Exception)
            {
                return new List<CellStyleDto>();
            }
        }
        public static CellStyleModel Create() => new CellStyleModel();
        public static CellStyleDto FromStyleName(string stylename_)
        {
            string qString = @"
SELECT
    `idx`,`stylename`, `backcolor`, `forecolor`, `font`
FROM
    `cellstyles`
WHERE
    `stylename` = @Code";
            try
            {
                CellStyleModel model = new CellStyleModel();

                using (MySqlClient.MySqlClientProxy dbSQL = new MySqlClient.MySqlClientProxy())
                {
                    dbSQL.ClearParameters();
                    dbSQL.SetAndAdd("@Code", stylename_, dbSQL);

                    DataTable dt = dbSQL.DtQuery(qString);

                    // No match yields null, and if several rows share the name only the first is
                    // returned.
                    if (dt.Rows.Count == 0) return null;

                    model.Init(dt);
                    return model.lDto[0];

                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static void InsertOrUpdate(CellStyleDto dto_)
        {
            try
            {
                using (MySqlClient.MySqlClientProxy dbSQL = new MySqlClient.MySqlClientProxy())
                {

                    // Only New and Modified are acted on; any other Status, such as Persistent,
                    // writes nothing.
                    switch (dto_.Status)
                    {

                        case eStatus.New:       // Insert

                            dto_.idx = dbSQL.Insert(SetQuery(dto_, dbSQL, "INSERT INTO cellstyles ", true));
                            // If Insert returns zero or less, the DTO stays New and a later call
                            // tries the insert again. Errors are caught and dropped, so idx and
                            // Status are the only signs of the outcome.
                            if (dto_.idx > 0) dto_.Status = eStatus.Persistent;

                            break;
                        case eStatus.Modified:  // Update
                            // Status is left as Modified after the update.
                            dbSQL.Update(SetQuery(dto_, dbSQL, "UPDATE cellstyles ", false));

                            break;
                    }

                }
            }

            catch (Exception ex) { string s = ex.Message; }
        }
        /// <summary>
        /// Uses MySQL's INSERT ... SET form, which lists columns the same way as UPDATE, so one
        /// builder serves both. Each SetAndAdd registers its parameter on dbSQL, and its return
        /// value is spliced into the text. The idx filter is appended only when fNew is false, so
        /// an insert has no WHERE and an update touches only the row with that idx.
        /// </summary>
        private static string SetQuery(CellStyleDto Dto_, MySqlClient.MySqlClientProxy dbSQL, string qString_, bool fNew)
        {
            qString_ += @" Set `stylename` = " + dbSQL.SetAndAdd("@Code", Dto_.stylename, dbSQL);
            qString_ += @" ,`font` =  " + dbSQL.SetAndAdd("@Font", Dto_.font, dbSQL);
            qString_ += @" ,`backcolor` = " + dbSQL.SetAndAdd("@Bgcolor", Dto_.backcolor, dbSQL);
            qString_ += @" ,`forecolor` =  " + dbSQL.SetAndAdd("@Fgcolor", Dto_.forecolor, dbSQL);

            if (!fNew) qString_ += @" Where `idx` = " + dbSQL.SetAndAdd("@IDX", Dto_.idx, dbSQL);

            return qString_;
        }

        /// <summary>
        /// Filled by Init; ReadAll passes this list to Persistent.
        /// </summary>
        public List<CellStyleDto> lDto = new List<CellStyleDto>();
        public CellStyleDto Dto { get; set; }

    }

}
