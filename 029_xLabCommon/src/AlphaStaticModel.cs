/*
 * Keeps the alpha result code table in a static list and keeps that list in step with database
 * writes. ReadPersistent loads the table through Init. InsertOrUpdate inserts or updates one row,
 * then edits the list through AddPersistent or UpdatePersistent; both paths reach
 * PersistentBroadcast.Broadcast with kvPersistent.AlphaStatic. MakeCbOptions builds an ExCb from
 * the list plus either the Select placeholder or entries the caller passes.
 */
using MySqlClient;

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using prineTia.Framework;

using xWidgets;

using xLab.Enums;
using xLab.BsModel;

namespace xLab.Common
{
    public class AlphaStaticModel
    {
        public static void ReadPersistent()
        {
            using (MySqlClientProxy dbSQL = new MySqlClientProxy())
            {
                AlphaStaticModel model = new AlphaStaticModel();

                string sQuery = "SELECT * from alpharesultstatic";

                DataTable dt = dbSQL.DtQuery(sQuery);
                // Existing entries are kept only when the table returns no rows; otherwise the
                // list is rebuilt from the table.
                if (dt.Rows.Count > 0)
                {
                    if (dt.Rows.Count > 0)
                    {
                        model.Init(dt);
                    }
                }
                else if (Persistent.Count > 0) model.lDto = Persistent.ToList<AlphaStaticDto>();

                // The list object is replaced, not merged, so references taken from the old
                // Persistent do not see later additions or updates.
                Persistent = model.lDto;
            }
        }
        public AlphaStaticDto Dto { get; set; }
        public List<AlphaStaticDto> lDto { get; set; } = new List<AlphaStaticDto>();

        /// <summary>
        /// Copies each entry field by field into a new DTO. Every field is a string, a nullable int
        /// or an enum, so the clones share no mutable object with the source.
        /// </summary>
        public static List<AlphaStaticDto> Clone(List<AlphaStaticDto> other_)
        {
            List<AlphaStaticDto> cloneOut = new List<AlphaStaticDto>();

            foreach (AlphaStaticDto resultsDto in other_)
            {
                AlphaStaticDto clone =
                    new AlphaStaticDto()
                    {
                        ars_id = resultsDto.ars_id,
                        ars_code = resultsDto.ars_code,
                        ars_desc = resultsDto.ars_desc,
                        ars_flag = resultsDto.ars_flag,
                        Status = resultsDto.Status
                    };

                cloneOut.Add(clone);
            }

            return cloneOut;
        }
        /// <summary>
        /// Returns the first cached entry with the given id, or null when none matches. A null id
        /// matches entries whose ars_id is null.
        /// </summary>
        public static AlphaStaticDto FromId(int? id_) 
        {

           return Persistent.Find(delegate (AlphaStaticDto a_) { return a_.ars_id == id_; });

        }
        /// <summary>
        /// Reads ars_id from the row for each comparison and returns the cached object, not one
        /// built from the row.
        /// </summary>
        public static AlphaStaticDto FromDataRow(DataRow dr)
        {
            return Persistent.Find(delegate (AlphaStaticDto p) { return p.ars_id == dr.ToInt("ars_id"); });
        }

        /// <summary>
        /// The DisplayMember, DropDownColumns and DropDownColumnsHeaders arguments override the
        /// defaults set below only when they are non-empty.
        /// </summary>
        public static ExCb MakeCbOptions(int? facility, string DisplayMember = "", string DropDownColumns = "", string DropDownColumnsHeaders = "", List<AlphaStaticDto> opts = null)
        {
            ExCb cb = new ExCb()
            {
                DisplayMember = "ars_code",
                ValueMember = "ars_id",
                DropDownColumns = "ars_code,ars_desc",
                DropDownColumnsHeaders = "Code\r\nDescription",
                FacilityCol = "facility",
                FacilityId = null
            };

            // if no optional value then add only defaults

            if(opts == null)
            {
                // With no opts, the only option id is Select's -2, and ModelBs.MakeBs receives the
                // cache plus that placeholder.
                cb.Opts = new List<int>() { AlphaStaticDto.Select.ars_id.Value };
                cb.Bs = ModelBs.MakeBs(Persistent, new List<AlphaStaticDto>() { AlphaStaticDto.Select });
            }
            else
            {
                List<int> lOpts = new List<int>();
                // Every passed entry must have a non-null ars_id, because .Value is read for each
                // one.
                foreach (AlphaStaticDto dto in opts) lOpts.Add(dto.ars_id.Value);

                cb.Opts = lOpts;
                cb.Bs = ModelBs.MakeBs(Persistent,opts);
            }

            // Change the default display member, value member, and Drop Down Columns 

            if (!string.IsNullOrEmpty(DisplayMember)) cb.DisplayMember=DisplayMember; 
            if (!string.IsNullOrEmpty(DropDownColumns)) cb.DropDownColumns = DropDownColumns; 
            if (!string.IsNullOrEmpty(DropDownColumnsHeaders)) cb.DropDownColumnsHeaders=DropDownColumnsHeaders;

            return cb;
        }
        /// <summary>
        /// Acts according to Status. New inserts a row and, when the key is 1 or more, marks the
        /// DTO InSync and appends it to the cache. Modified updates the row by ars_id and replaces
        /// the cached entry. Deleting and every other status return true without writing.
        /// Exceptions are logged and give false.
        /// </summary>
        public static bool InsertOrUpdate(AlphaStaticDto dto_)
        {
            try
            {
                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {
                    switch (dto_.Status)
                    {
                        case eStatus.New:

                            // With fNew true, SetAlphaStaticQuery binds @Code and @Desc and adds
                            // no WHERE clause; Insert's return value becomes ars_id.
                            dto_.ars_id = dbSQL.Insert(SetAlphaStaticQuery(dto_, dbSQL, "INSERT INTO alpharesultstatic ", true));

                            // A key of 0 or less returns here, leaving Status as New and the cache
                            // unchanged, while ars_id keeps the returned value.
                            if (dto_.ars_id < 1) return false;

                            dto_.Status = eStatus.InSync;

                            AddPersistent(dto_);

                            return true;

                        case eStatus.Modified:

                            // When Update reports false, the cache is left as it was.
                            if (!dbSQL.Update(SetAlphaStaticQuery(dto_, dbSQL, "UPDATE alpharesultstatic ", false))) return false;

                            UpdatePersistent(dto_);

                            return true;

                        case eStatus.Deleting:
                            return true;
                    }

                    return true;
                }
            }
            catch (Exception o)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "TestModel-Persistent", o.Message);
                return false;
            }
        }
        private static string SetAlphaStaticQuery(AlphaStaticDto Dto, MySqlClientProxy dbSQL, string sQuery, bool fNew)
        {
            dbSQL.ClearParameters();

            sQuery += " Set ars_code = " + dbSQL.SetAndAdd("@Code", Dto.ars_code, dbSQL);
            sQuery += ",ars_desc = " + dbSQL.SetAndAdd("@Desc", Dto.ars_desc, dbSQL);

            if (!fNew) sQuery += " Where ars_id = " + dbSQL.SetAndAdd("@IDX", Dto.ars_id, dbSQL);

            return sQuery;
        }
       
        private static void AddPersistent(AlphaStaticDto dto_)
        {
            Persistent.Add(dto_);
            PersistentBroadcast.Broadcast(kvPersistent.AlphaStatic);
        }
        /// <summary>
        /// List.Remove compares by reference here, because AlphaStaticDto does not override Equals.
        /// Only that exact instance is removed before the broadcast.
        /// </summary>
        private static void DeletePersistent(AlphaStaticDto dto_)
        {
            Persistent.Remove(dto_);
            PersistentBroadcast.Broadcast(kvPersistent.AlphaStatic);
        }

        /// <summary>
        /// Replaces the entry by id, not by reference: the first entry with the same ars_id is
        /// removed, and the given DTO is appended at the end. The updated entry therefore moves to
        /// the end of the list, and AddPersistent sends one broadcast. When no entry has that id,
        /// FindIndex gives -1 and RemoveAt throws. InsertOrUpdate then logs the exception and
        /// returns false.
        /// </summary>
        private static void UpdatePersistent(AlphaStaticDto dto_)
        {
            int i_ = Persistent.FindIndex(delegate (AlphaStaticDto i) { return i.ars_id == dto_.ars_id; });
            Persistent.RemoveAt(i_);

            AddPersistent(dto_);
        }

        /// <summary>
        /// Shared by all callers. ReadPersistent replaces the list object, while AddPersistent,
        /// DeletePersistent and UpdatePersistent edit it in place.
        /// </summary>
        public static List<AlphaStaticDto> Persistent = new List<AlphaStaticDto>();
    }
    public static class AlphaStaticModelExtensions
    {
        /// <summary>
        /// Turns each row into an InSync DTO, in table order. ars_id is read with .Value, so every
        /// row must have a non-null ars_id.
        /// </summary>
        public static void Init(this AlphaStaticModel model_, DataTable dt)
        {
            foreach (DataRow r_ in dt.Rows)
            {
                AlphaStaticDto Dto = new AlphaStaticDto()
                {
                    ars_id = r_.ToInt("ars_id").Value,
                    ars_code= r_.ToDbString("ars_code"),
                    ars_desc = r_.ToDbString("ars_desc"),
                    ars_flag=r_.ToInt("ars_flag"),
                    Status=eStatus.InSync
                };

                model_.lDto.Add(Dto);
            }
        }

    }
}
