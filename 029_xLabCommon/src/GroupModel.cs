/*
 * Holds user groups with their links to main menu items, reads them into a shared cache and writes
 * changes back to the groups and xgrptomenu tables. ReadPersistent loads all groups joined to
 * their links and menu texts and replaces the static Persistent list; the lookups and
 * MakeCbOptions then work on that list. InsertOrUpdate saves one group and its links over one
 * connection, then adds or replaces the group in Persistent, broadcasting GROUPS. Neither the read
 * nor the save throws; the static Status records whether the latest one failed and why.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using prineTia.Framework;
using xLab.BsModel;
using xLab.Enums;
using MySqlClient;
using xWidgets;

namespace xLab.Common
{
    /// <summary>
    /// A group row plus its menu links. A new instance starts with Status NEW, so InsertOrUpdate
    /// inserts it, and its lastmodified starts at MaxValue until a save stamps DateTime.Now.
    /// </summary>
    public class GroupDto
    {
        public string grp_name { get; set; } = string.Empty;
        public int? grp_id { get => _griId; set => _griId = value; }
        public int? grp_permissions { get => _grp_permis; set => _grp_permis = value; }
        public DateTime lastmodified { get; set; } = DateTime.MaxValue;
        public eStatus Status { get; set; } = eStatus.NEW;
        public List<GroupToMenuDto> GroupToMenu = new List<GroupToMenuDto>();

        public GroupDto()
        {
        }

        /// <summary>
        /// Fixed entries offered as extra list choices, each with its eBsAdditions value as id and
        /// BSModel.FromType for the name. They are shared static instances, so a change to one is
        /// seen everywhere.
        /// </summary>
        public static GroupDto Select = new GroupDto { grp_id = (int)eBsAdditions.Select, grp_name = BSModel.FromType(eBsAdditions.Select) };
        public static GroupDto New = new GroupDto { grp_id = (int)eBsAdditions.New, grp_name = BSModel.FromType(eBsAdditions.New) };
        public static GroupDto Default = new GroupDto { grp_id = (int)eBsAdditions.Default, grp_name = BSModel.FromType(eBsAdditions.Default) };
        public static GroupDto None = new GroupDto { grp_id = (int)eBsAdditions.None, grp_name = BSModel.FromType(eBsAdditions.None) };

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int? _griId = null;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int? _grp_permis = null;
    }
    /// <summary>
    /// One xgrptomenu row: x_grp holds the group's grp_id and x_menu the mainmenu m_ID, as the join
    /// in ReadPersistent shows. Its Status decides what InsertOrUpdate does with the row.
    /// </summary>
    public class GroupToMenuDto
    {
        public int? x_id { get => _xId; set => _xId = value; }
        public int? x_grp { get => _xGrp; set => _xGrp = value; }
        public int? x_menu { get => _xMenu; set => _xMenu = value; }
        public eStatus Status { get; set; } = eStatus.NEW;
        // Not stored in xgrptomenu table.
        public string MenuName { get; set; } = string.Empty;

        public GroupToMenuDto()
        {
        
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int? _xId = null;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int? _xGrp = null;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int? _xMenu = null;
    }

    // Extension methods
    public static class GroupModelExtensions
    {
        /// <summary>
        /// Appends one OK GroupDto per row to lDto without clearing it, so a second call adds
        /// duplicates. Links are not read here.
        /// </summary>
        public static void Init(this GroupModel model, DataTable dt_)
        {
            foreach (DataRow dr in dt_.Rows)
            {
                var groupData = new GroupDto()
                {
                    grp_id = dr.ToInt("grp_id", true),
                    grp_name = dr.ToDbString("grp_name"),
                    grp_permissions = dr.ToInt("grp_permissions", true),
                    lastmodified = dr.DbToDateTime("lastmodified"),
                    Status = eStatus.OK
                    
                };
                model.lDto.Add(groupData);
            }
        }

        /// <summary>
        /// Replaces Dto with a new OK GroupDto from the row, with an empty GroupToMenu;
        /// ReadPersistent relies on this fresh object per row so each group it adds is separate.
        /// </summary>
        public static void Init(this GroupModel model, DataRow dr)
        {
            model.Dto = new GroupDto()
            {
                grp_id = dr.ToInt("grp_id", true),
                grp_name = dr.ToDbString("grp_name"),
                grp_permissions = dr.ToInt("grp_permissions", true),
                lastmodified = dr.DbToDateTime("lastmodified"),
                Status = eStatus.OK
                
            };
        }
    }

    public class GroupModel
    {
        public GroupDto Dto { get; set; }
        public List<GroupDto> lDto { get; set; } = new List<GroupDto>();

        // Last modified datetime on groups table.
        static DateTime DbLastModified = DateTime.MinValue;

        public static List<GroupDto> Persistent = new List<GroupDto>();
        /// <summary>
        /// Reset at the start of each read and each save, and set to Error when that read or save
        /// fails.
        /// </summary>
        public static DataBaseStatus Status = new DataBaseStatus();

        /// <summary>
        /// Empties the cache in place and forgets the last modification time; no broadcast is sent,
        /// and the list object callers hold stays the same.
        /// </summary>
        public static void Reset()
        {
            DbLastModified = DateTime.MinValue;
            Persistent.Clear();
        }
        /// <summary>
        /// On success returns Persistent itself, a new list from this read. On failure it logs,
        /// sets Status to Error, returns a new empty list and leaves Persistent as it was.
        /// </summary>
        public static List<GroupDto> ReadPersistent()
        {
            try
            {
                Status = new DataBaseStatus();
                using (MySqlClientProxy dbSql = new MySqlClientProxy())
                {
                    var model = new GroupModel();
                    DbLastModified = DateTime.MinValue;

                    // One row per group and link with the menu text beside it, so a group with two
                    // links gives two rows.
                    DataTable dtFull = dbSql.DtQuery(
@"SELECT mm.m_text, g.*, xg.*
FROM groups g
LEFT JOIN xgrptomenu xg ON xg.x_grp = g.grp_id
LEFT JOIN mainmenu mm ON mm.m_ID = xg.x_menu
ORDER BY g.grp_name");
                    if (dtFull.Rows.Count > 0)
                    {
                        var oLastModified = dtFull.Compute("MAX(lastmodified)", null);
                        DbLastModified = oLastModified == DBNull.Value ? DateTime.Now : (DateTime)oLastModified;
                    
                        // Keeps one row per grp_name through the comparer built from that column;
                        // each kept row becomes one group.
                        DataTable items = dtFull.AsEnumerable().Distinct(new DataRowComparer(new string[] { "grp_name" })).CopyToDataTable();

                        foreach(DataRow dr in items.Rows)
                        {
                            model.Init(dr);
                            // Gathers every joined row of this group by name. Example: group Lab
                            // linked to menus 3 and 5 has two rows here and ends with two
                            // GroupToMenu entries named after their m_text.
                            var dtChildren = dtFull.AsEnumerable().Where(g => g.Field<string>("grp_name") == model.Dto.grp_name).ToList();
                            if(dtChildren.Any())
                            {
                                var chld = dtChildren.CopyToDataTable();
                                foreach(DataRow d in chld.Rows)
                                {
                                    model.Dto.GroupToMenu.Add(new GroupToMenuDto
                                    {
                                        x_id = d.ToInt("x_id", true),
                                        x_grp = d.ToInt("x_grp", true),
                                        x_menu = d.ToInt("x_menu", true),
                                        MenuName = d.ToDbString("m_text"),
                                        Status = eStatus.OK
                                    });
                                }
                            }
                            model.lDto.Add(model.Dto);
                        }
                    }                    
                    // ToList copies model.lDto, so the cache is a list apart from the throwaway
                    // model's.
                    Persistent = model.lDto.ToList();                    
                    return Persistent;
                }
            }
            catch (Exception ex)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "GroupModel-Persistent", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "GroupModel-Persistent, " + ex.Message;
                return new List<GroupDto>();
            }
        }

        /// <summary>
        /// Finds the cached group whose grp_id matches the row's, or null.
        /// </summary>
        public static GroupDto FromDataRow(DataRow dr)
        {
            return Persistent.Find(p => p.grp_id == dr.ToInt("grp_id", true));
        }

        /// <summary>
        /// Builds a combo box bound by grp_id and showing grp_name. With no opts, Select is the
        /// only extra option; otherwise the given groups' ids become Opts and the groups go to
        /// MakeBs. Each non-empty string argument overrides its default.
        /// </summary>
        public static ExCb MakeCbOptions(int? facility, string DisplayMember = "", string DropDownColumns = "", string DropDownColumnsHeaders = "", 
            List<GroupDto> opts = null)
        {
            ExCb Cb = new ExCb
            {
                FacilityId = null,
                DisplayMember = "grp_name",
                ValueMember = "grp_id",
                DropDownColumns = "grp_name",
                DropDownColumnsHeaders = "Group Name",
                FacilityCol = string.Empty
            };

            if (opts == null)
            {
                Cb.Opts = new List<int> { GroupDto.Select.grp_id.Value };
                Cb.Bs = ModelBs.MakeBs<GroupDto>(Persistent, new List<GroupDto> { GroupDto.Select });
            }
            else
            {
                List<int> _opts = new List<int>();
                foreach(GroupDto d in opts)
                {
                    _opts.Add(d.grp_id.Value);
                }
                Cb.Opts = _opts;
                Cb.Bs = ModelBs.MakeBs<GroupDto>(Persistent, opts);
            }

            if (!string.IsNullOrEmpty(DisplayMember)) Cb.DisplayMember = DisplayMember;
            if (!string.IsNullOrEmpty(DropDownColumns)) Cb.DropDownColumns = DropDownColumns;
            if (!string.IsNullOrEmpty(DropDownColumnsHeaders)) Cb.DropDownColumnsHeaders = DropDownColumnsHeaders;

            return Cb;
        }
        /// <summary>
        /// FromName and FromId return the first cached match or null; names compare with ==, so
        /// case and spacing must match exactly.
        /// </summary>
        public static GroupDto FromName(string name_)
        {
            return Persistent.Find(p => p.grp_name == name_);
        }
        public static GroupDto FromId(int? id_)
        {
            return Persistent.Find(p => p.grp_id == id_);
        }
        /// <summary>
        /// Returns, in cache order, each group with at least one link whose x_menu equals ParentId;
        /// a group appears at most once.
        /// </summary>
        public static List<GroupDto> FromParent(int? ParentId)
        {
            List<GroupDto> ret = new List<GroupDto>();

            foreach (GroupDto grp in Persistent)
            {
                var q = grp.GroupToMenu.Find(g => g.x_menu == ParentId);
                if (q == null) continue;

                ret.Add(grp);
            }
            return ret;
        }
        public static bool Exists(string name_)
        {
            return Persistent.Find(p => p.grp_name == name_) == null ? false : true;
        }

        /// <summary>
        /// Clears dbSQL's parameters, then appends one assignment per column using the text
        /// SetAndAdd returns after registering each value. With fNew the WHERE is left off, so an
        /// insert gets only the set clause and an update is limited to grp_id.
        /// </summary>
        private static string SetQuery(GroupDto Dto, MySqlClientProxy dbSQL, string sQuery, bool fNew)
        {
            dbSQL.ClearParameters();

            sQuery += " set grp_name = " + dbSQL.SetAndAdd("@Name", Dto.grp_name, dbSQL);
            sQuery += ", grp_permissions = " + dbSQL.SetAndAdd("@Permission", Dto.grp_permissions, dbSQL);
            sQuery += ", lastmodified = " + dbSQL.SetAndAdd("@LastModified", Dto.lastmodified, dbSQL);

            if (!fNew)
                sQuery += " Where grp_id = " + dbSQL.SetAndAdd("@IDX", Dto.grp_id, dbSQL);

            return sQuery;
        }
        /// <summary>
        /// Same pattern for a link row: x_grp and x_menu, with a WHERE on x_id for updates.
        /// </summary>
        private static string SetQuery(GroupToMenuDto Dto, MySqlClientProxy dbSQL, string sQuery, bool fNew)
        {
            dbSQL.ClearParameters();

            sQuery += " set x_grp = " + dbSQL.SetAndAdd("@Group", Dto.x_grp, dbSQL);
            sQuery += ", x_menu = " + dbSQL.SetAndAdd("@Menu", Dto.x_menu, dbSQL);

            if (!fNew)
                sQuery += " Where x_id = " + dbSQL.SetAndAdd("@IDX", Dto.x_id, dbSQL);

            return sQuery;
        }


        /// <summary>
        /// Appends without sorting and broadcasts GROUPS; updates reach the broadcast through here.
        /// </summary>
        static void AddPersistent(GroupDto dto_)
        {
            Persistent.Add(dto_);
            PersistentBroadcast.Broadcast(kvPersistent.GROUPS);
        }
        /// <summary>
        /// Removes by reference, so only the exact cached instance is taken out.
        /// </summary>
        static void DeletePersistent(GroupDto dto_)
        {
            Persistent.Remove(dto_);
            PersistentBroadcast.Broadcast(kvPersistent.GROUPS);
        }
        /// <summary>
        /// The cached entry with the same grp_id is replaced; a group not yet cached is added.
        /// </summary>
        static void UpdatePersistent(GroupDto dto_)
        {
            var idx = Persistent.FindIndex(i => i.grp_id == dto_.grp_id);
            if (idx >= 0) Persistent.RemoveAt(idx);
            AddPersistent(dto_);
        }

        /// <summary>
        /// Returns nothing; a failure is logged and sets Status to Error. Rows written before a
        /// failure stay written, and the group is OK only once all of its rows are, so a save
        /// again writes what is left. A group whose Status is neither NEW nor EDIT is ignored.
        /// </summary>
        public static void InsertOrUpdate(GroupDto dto_)
        {
            try
            {
                // Status is replaced before the work starts, so after the call it reflects only
                // this save.
                Status = new DataBaseStatus();
                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {
                    dbSQL.ClearParameters();

                    switch (dto_.Status)
                    {
                        case eStatus.NEW:
                            // Stamped before SetQuery reads it, so the row and the object hold the
                            // same time.
                            dto_.lastmodified = DateTime.Now;
                            dto_.grp_id = dbSQL.Insert(SetQuery(dto_, dbSQL, "Insert Into groups ", true));
                            // A negative key is treated as a failed insert and thrown, so the
                            // catch logs it and sets Status.
                            if (dto_.grp_id < 0)
                                throw new Exception("Failed to insert Group " + dto_.grp_name);

                            // The group row is written, so until its links are too a save again
                            // goes on as an edit.
                            dto_.Status = eStatus.EDIT;

                            // Associate the group with its menu items within cross reference table, xgrptomenu.
                            foreach (var g2f in dto_.GroupToMenu)
                            {
                                dbSQL.ClearParameters();

                                // Each link takes the new grp_id; in a new group every link is
                                // inserted, whatever its own Status.
                                g2f.x_grp = dto_.grp_id;
                                g2f.x_id = dbSQL.Insert(SetQuery(g2f, dbSQL, "Insert Into xgrptomenu", true));

                                if (g2f.x_id < 0)
                                    throw new Exception("Failed to insert Cross Reference " + dto_.grp_name);

                                g2f.Status = eStatus.OK;
                            }

                            // Add to Persistent.
                            dto_.Status = eStatus.OK;
                            AddPersistent(dto_);

                            break;
                        case eStatus.EDIT:
                            dto_.lastmodified = DateTime.Now;

                            if (!dbSQL.Update(SetQuery(dto_, dbSQL, "Update groups ", false)))
                                throw new Exception("Failed to Update Group " + dto_.grp_name);

                            // Associate the group with its menu items within cross reference table, xgrptomenu.
                            foreach (var x in dto_.GroupToMenu.ToList())
                            {
                                // The loop walks a copy of GroupToMenu, so the DEL case can remove
                                // from the real list without breaking the enumeration.
                                dbSQL.ClearParameters();

                                // Links already OK are left alone. Example: a new group whose
                                // second of three link inserts failed is EDIT, with link one OK
                                // and links two and three NEW, so this pass updates the group and
                                // inserts only those two.
                                switch (x.Status)
                                {
                                    case eStatus.NEW:
                                        x.x_grp = dto_.grp_id;
                                        x.x_id = dbSQL.Insert(SetQuery(x, dbSQL, "Insert Into xgrptomenu", true));

                                        if (x.x_id < 0)
                                            throw new Exception("Failed to insert Cross Reference " + dto_.grp_name);

                                        x.Status = eStatus.OK;

                                        break;
                                    case eStatus.EDIT:
                                        // An EDIT link is updated by x_id and keeps the x_grp it
                                        // already holds.
                                        if (!dbSQL.Update(SetQuery(x, dbSQL, "Update xgrptomenu", false)))
                                            throw new Exception("Failed to Update Cross Reference " + dto_.grp_name);

                                        x.Status = eStatus.OK;
                                        break;
                                    // The deleted link is removed from GroupToMenu and so
                                    // from the cache.
                                    case eStatus.DEL:
                                        if (!dbSQL.Delete("Delete From xgrptomenu Where x_id = " + dbSQL.SetAndAdd("@IDX", x.x_id, dbSQL)))
                                            throw new Exception("Failed to Delete Cross Reference item for " + dto_.grp_name);
                                        dto_.GroupToMenu.Remove(x);
                                        break;
                                }
                            }
                            // Update in Persistent.
                            dto_.Status = eStatus.OK;
                            UpdatePersistent(dto_);

                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // The cache changes only at the end of each case, so a save that fails here leaves
                // it as it was, while the group and its links keep the Status they reached.
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "GroupModel-InsertOrUpdate", ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "GroupModel-InsertOrUpdate, " + ex.Message;
            }
        }
    }
}
