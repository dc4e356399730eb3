/*
 * Reads, saves and deletes named SQL query texts kept in the `queries` table, and builds a
 * combo-box description that lists them. Rows read back are marked Reference. InsertOrUpdate
 * chooses its statement from a DTO's Status and resets that Status to Reference when an insert or
 * update succeeds. Each method opens its own MySqlClientProxy and clears its parameters before
 * binding new ones. Any exception becomes an empty list, null or false instead of propagating.
 * MakeCbOptions loads every row through ReadAll and hands them, with the chosen extra options, to
 * ModelBs.MakeBs.
 */
using C1.Win.C1FlexGrid;
using MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using prineTia.Framework;
using xLab.Enums;
using xWidgets;

namespace xLab.Common.Models
{
    public class CustomQueryModel
    {

        //*** INSTANCE
        public CustomQueryModel() { }

        //*** STATIC
        public static List<CustomQueryDto> ReadAll()
        {
            try
            {
                using (MySqlClientProxy msClient = new MySqlClientProxy())
                {
                    // The Status column is the integer value of eStatus.Reference emitted as a
                    // constant, so every row comes back as Reference.
                    string query =
                        $@"
SELECT
    `idx`,`qname`,`qquery`,
    {(int)eStatus.Reference} AS 'Status'
FROM
    `queries`
";

                    msClient.ClearParameters();
                    DataTable table = msClient.DtQuery(query);

                    List<CustomQueryDto> list = new List<CustomQueryDto>();
                    foreach (DataRow item in table.Rows)
                    {
                        list.Add(new CustomQueryDto {
                            idx = item.ToInt("idx"),
                            qName = item.ToDbString("qname"),
                            qquery = item.ToDbString("qquery"),
                            Status = eStatus.Reference
                        });
                    }

                    if (list.Count < 1)
                    {
                        return new List<CustomQueryDto>();
                    }

                    return list;
                }
            }
            catch (Exception)
            {
                // Connection and query errors end here as an empty list, so a caller cannot tell a
                // failure from a table with no rows.
                return new List<CustomQueryDto>();
            }
        }

        public static CustomQueryDto ReadByName(string name_)
        {
            try
            {
                using (MySqlClientProxy msclient = new MySqlClientProxy())
                {
                    var query =
                        $@"
SELECT
    `idx`,`qname`,`qquery`,
    {(int)eStatus.Reference} AS 'Status'
FROM
    `queries`
WHERE
    `qname` = @Qname
";

                    msclient.ClearParameters();
                    // The name is bound as a parameter rather than spliced into the SQL text.
                    msclient.SetAndAdd("@Qname", name_, msclient);

                    DataTable table = msclient.DtQuery(query);

                    List<CustomQueryDto> list = new List<CustomQueryDto>();

                    foreach (DataRow item in table.Rows)
                    {
                        list.Add(new CustomQueryDto
                        {
                            idx = item.ToInt("idx"),
                            qName = item.ToDbString("qname"),
                            qquery = item.ToDbString("qquery"),
                            Status = eStatus.Reference
                        });
                    }
                    // Exactly one match is required; zero rows or several rows sharing the name
                    // both give null, as does any exception below.
                    if (list.Count == 1)
                    {
                        return list[0];
                    }
                    return null;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static bool InsertOrUpdate(CustomQueryDto dto_)
        {
            try
            {
                using (MySqlClientProxy msclient = new MySqlClientProxy())
                {
                    // Any other Status, such as Reference, matches no case and falls through to
                    // return true without touching the database.
                    switch (dto_.Status)
                    {
                        case eStatus.Created:
                            string query =
                                @"
INSERT INTO
    `queries`
SET
    `qname` = @Qname,`qquery` = @Query
";

                            msclient.ClearParameters();
                            msclient.SetAndAdd("@Qname", dto_.qName, msclient);
                            msclient.SetAndAdd("@Query", dto_.qquery, msclient);
                            // Insert's result becomes the new idx; a value below 1 counts as
                            // failure and leaves Status as Created, so the same DTO can be saved
                            // again.
                            dto_.idx = msclient.Insert(query);

                            if (dto_.idx < 1)
                            {
                                return false;
                            }

                            dto_.Status = eStatus.Reference;
                            break;
                        case eStatus.Modified:
                            var query__ =
                                @"
Update
    `queries`
SET
    `qname` = @Qname,`qquery` = @Query
WHERE
    `idx` = @Idx
";

                            // The parameter list is reused across statements, so it is cleared
                            // before binding the update's three values.
                            msclient.ClearParameters();
                            msclient.SetAndAdd("@Qname", dto_.qName, msclient);
                            msclient.SetAndAdd("@Query", dto_.qquery, msclient);
                            msclient.SetAndAdd("@Idx", dto_.idx, msclient);

                            if (!msclient.Update(query__))
                            {
                                return false;
                            }

                            dto_.Status = eStatus.Reference;
                            break;
                        case eStatus.Removed:
                            string query_ =
                                @"
DELETE FROM
    `queries`
WHERE
    `idx` = @Idx";

                            msclient.ClearParameters();
                            msclient.SetAndAdd("@Idx", dto_.idx, msclient);

                            // Delete's result is returned directly, and the DTO keeps its Removed
                            // status.
                            return msclient.Delete(query_);
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        public static ExCb MakeCbOptions(
            int? facility,
            string DisplayMember = "",
            string DropDownColumns = "",
            string DropDownColumnsHeaders = "",
            List<CustomQueryDto> opts = null)
        {
            // Defaults: show qName, use idx as the value, one drop-down column headed "Name", and
            // an empty facility column with a null facility id.
            ExCb _cb = new ExCb { DisplayMember = "qName", ValueMember = "idx", DropDownColumns = "qname", DropDownColumnsHeaders = "Name", FacilityCol = String.Empty, FacilityId = null };

            if (opts == null)
            {
                // Without caller options, the shared Select entry (idx -2) is the only extra
                // option, both in Opts and in the binding source.
                _cb.Opts = new List<int> { (int)CustomQueryDto.Select.idx };
                _cb.Bs = ModelBs.MakeBs(CustomQueryModel.ReadAll(), new List<CustomQueryDto> { CustomQueryDto.Select });
            }
            else
            {
                List<int> ops = new List<int>();
                foreach (var op in opts)
                {
                    // Every supplied option needs an idx, because the nullable value is cast to
                    // int here.
                    ops.Add((int)op.idx);
                }
                _cb.Opts = ops;
                _cb.Bs = ModelBs.MakeBs(CustomQueryModel.ReadAll(), opts);
            }

            // A null or empty argument keeps the default set above; the same holds for the next
            // two settings.
            if (!String.IsNullOrEmpty(DisplayMember))
            {
                _cb.DisplayMember = DisplayMember;
            }

            if (!String.IsNullOrEmpty(DropDownColumns))
            {
                _cb.DropDownColumns = DropDownColumns;
            }

            if (!String.IsNullOrEmpty(DropDownColumnsHeaders))
            {
                _cb.DropDownColumnsHeaders = DropDownColumnsHeaders;
            }

            return _cb;
        }
    }

    public class CustomQueryDto
    {
        public int? idx { get; set; }
        public String qName { get; set; }
        public String qquery { get; set; }
        public eStatus Status { get; set; }

        public CustomQueryDto() { }

        /// <summary>
        /// Shared placeholder entry with idx -2. It is a static field, so every caller gets the
        /// same instance, and changes made to it are seen everywhere.
        /// </summary>
        public static CustomQueryDto Select = new CustomQueryDto { idx = -2, qName = $"Select Result" };
    }
}
