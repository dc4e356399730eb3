/*
 * Keeps a static in-memory cache of main-menu rows read from the mainmenu table, joined with
 * workstation status and device facility, and serves lookups, combo-box sources and workstation
 * menu entries from it. ReadPersistent has to run first, because every lookup reads Persistent; it
 * uses Init to turn the query rows into a model's lDto. Inserts and deletes go through
 * InsertOrUpdate, which writes the database first and then changes Persistent and broadcasts
 * kvPersistent.Menu. Update rewrites only tags and timestamps. AddWorkstation and
 * RemoveWorkstation add or remove a menu child under the worklists parent and keep the
 * group-to-menu links of that parent's groups in step.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using prineTia.Framework;
using xLab.Enums;
using xLab.Types;
using xWidgets;

namespace xLab.Common
{
    public static class MenuModelExtensions
    {
        /// <summary>
        /// Appends one MenuDto per row, in table order, to lDto without clearing it first, and
        /// marks each one Read because it mirrors a stored row. Facility comes from the joined
        /// dev_facility column. A null w_status, as when the left join finds no workstation,
        /// becomes 0 before the cast to WorkstationStatus.
        /// </summary>
        public static void Init(this MenuModel model_, DataTable dt_)
        {
            foreach (DataRow dr in dt_.Rows)
            {
                model_.lDto.Add(new MenuDto()
                {
                    m_id = dr.ToInt("m_id"),
                    m_Item = dr.ToDbString("m_Item"),
                    m_Text = dr.ToDbString("m_Text"),
                    m_Tag = dr.ToInt("m_Tag"),
                    m_Parent = dr.ToInt("m_Parent"),
                    m_device = dr.ToDbString("m_device"),
                    m_FormID = dr.ToInt("m_FormID"),
                    m_Type = dr.ToDbString("m_Type"),
                    lastmodified = dr.DbToDateTime("lastmodified"),
                    Status = eStatus.Read,
                    Facility = dr.ToInt("dev_facility"),
                    w_status =(WorkstationStatus)(dr.ToInt("w_status") ?? 0)
                });
            }
        }
    }

    public class MenuModel
    {
        public MenuDto Dto { get; set; }

        public List<MenuDto> lDto { get; set; } = new List<MenuDto>();

        /// <summary>
        /// Latest lastmodified among the rows of the last read. It is reset to MinValue before each
        /// query, so it stays MinValue when the table is empty or the query throws.
        /// </summary>
        static private DateTime DbLastModified = DateTime.MinValue;
        /// <summary>
        /// Shared cache of all menu rows. ReadPersistent replaces it as a whole, while
        /// AddPersistent, DeletePersistent, UpdatePersistent and the sort in Update change it in
        /// place.
        /// </summary>
        public static List<MenuDto> Persistent = new List<MenuDto>();

        /// <summary>
        /// Rebuilds the cache from the database and returns it. An empty table leaves Persistent
        /// empty. On any exception the error is logged, Persistent keeps its previous contents and
        /// a new empty list is returned.
        /// </summary>
        public static List<MenuDto> ReadPersistent()
        {
            try
            {
                using (MySqlClient.MySqlClientProxy DataProvider_ = new MySqlClient.MySqlClientProxy())
                {

                    var Model = new MenuModel();

                    DbLastModified = DateTime.MinValue;

                    // The left joins keep menu rows that have no workstation, instrument or
                    // device. Adding 0 to m_tag makes MySQL sort it as a number, so within each
                    // parent tag 10 follows tag 9.
                    var dt = DataProvider_.DtQuery(
                        @"SELECT m.*, d.dev_facility,w.w_status
                        FROM mainmenu m
                        LEFT JOIN workstations w ON w.w_id = m.m_FormID 
                        LEFT JOIN instruments i ON i.inst_id = w.w_instrument
                        LEFT JOIN devices d ON d.dev_id = i.inst_devid
                        ORDER BY m.m_Parent,m.m_tag + 0
                        ");

                    if (dt.Rows.Count > 0)
                    {
                        var result = dt.Compute("MAX(lastmodified)", null);
                        // If every lastmodified is null, MAX gives DBNull and the current time is
                        // used instead.
                        DbLastModified = result == DBNull.Value ? DateTime.Now : (DateTime)result;
                        Model.Init(dt);
                    }

                    // ToList gives Persistent its own list, separate from the model's lDto.
                    Persistent = Model.lDto.ToList();
                    return Persistent;
                 }
            }

            catch (Exception ex)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "UserModel-Persistent", ex.Message);
                return new List<MenuDto>();
            }
        }




        /// <summary>
        /// Returns the cached entry whose m_id equals the row's m_id, or null if the cache has no
        /// such entry.
        /// </summary>
        public static MenuDto FromDataRow(DataRow dr)
        {
            return Persistent.Find(p => p.m_id == dr.ToInt("m_id"));
        }

        /// <summary>
        /// Builds a combo box over cached menu entries chosen by mtype: All uses the Persistent
        /// list itself, Children uses every entry that has a parent, and Parent uses the top-level
        /// entries. Any other mtype leaves the source empty. By default the combo shows m_Text and
        /// stores m_id, and the three string arguments override these only when they are non-empty.
        /// </summary>
        public static ExCb MakeCbOptions(int? facility,eMainMenuType mtype = eMainMenuType.All, string DisplayMember = "", string DropDownColumns = "", string DropDownColumnsHeaders = "", List<MenuDto> opts = null)
        {
            var lSource = new List<MenuDto>();

            switch (mtype)
            {
                case eMainMenuType.All: lSource = Persistent; break;
                case eMainMenuType.Children:lSource = ReadChildren();break;
                case eMainMenuType.Parent: lSource = ReadParents(); break;
            }


            var combo = new ExCb()
            {
                DisplayMember = "m_Text",
                ValueMember = "m_id",
                DropDownColumns = "m_Text",
                DropDownColumnsHeaders = "Menu Item",
                FacilityCol = string.Empty,
                FacilityId = null
            };

            // Without opts, the shared MenuDto.Select entry is passed as the extra item and its id
            // is recorded in Opts. Otherwise the m_id of every given entry is recorded, so each of
            // those entries must have an m_id value.
            if (opts == null)
            {
                combo.Opts = new List<int>() { MenuDto.Select.m_id.Value };
                combo.Bs = ModelBs.MakeBs<MenuDto>(lSource, new List<MenuDto>() { MenuDto.Select });
            }
            else
            {
                var lopts = new List<int>();
                foreach (var v_ in opts)
                    lopts.Add(v_.m_id.Value);

                combo.Opts = lopts;
                combo.Bs = ModelBs.MakeBs<MenuDto>(lSource, opts);
                
            }

            if (!string.IsNullOrEmpty(DisplayMember))

                combo.DisplayMember = DisplayMember;

            if (!string.IsNullOrEmpty(DropDownColumns))

                combo.DropDownColumns = DropDownColumns;


            if (!string.IsNullOrEmpty(DropDownColumnsHeaders))

                combo.DropDownColumnsHeaders = DropDownColumnsHeaders;

            return combo;
        }

        /// <summary>
        /// Top-level entries are those with m_Parent 0. Entries with null m_Text are left out, and
        /// the result is sorted by m_Tag.
        /// </summary>
        public static List<MenuDto> ReadParents()
        {
            var o = Persistent.FindAll(m => m.m_Parent == 0 && m.m_Text != null);
            return o.OrderBy(t => t.m_Tag).ToList();
        }

        /// <summary>
        /// Direct children of one parent id, sorted by m_Tag, skipping entries with null m_Text.
        /// </summary>
        public static List<MenuDto> ReadChildren(int? id_)
        {
            var o = Persistent.FindAll(m => m.m_Parent == id_ && m.m_Text != null);
            return o.OrderBy(t => t.m_Tag).ToList();
        }

        /// <summary>
        /// Every entry with a positive parent id across all parents, in cache order and unsorted.
        /// </summary>
        public static List<MenuDto> ReadChildren()
        {
            return Persistent.FindAll(m => m.m_Parent > 0 && m.m_Text != null);
        }

        /// <summary>
        /// Returns the first cached entry that matches, or null. FromId works the same way on m_id.
        /// </summary>
        public static MenuDto FromItem(string itm_)
        {
            return Persistent.Find(p => p.m_Item == itm_);
        }

        public static MenuDto FromId(int? id_)
        {
            return Persistent.Find(p => p.m_id == id_);
        }

        /// <summary>
        /// Only a workstation whose Status is New gets a menu entry. The worklists parent is the
        /// top-level entry whose text is WORKLISTS in any letter case.
        /// </summary>
        public static void AddWorkstation(MicroWorkstationDto Dto_)
        {
            if (Dto_.Status != eStatus.New) return;

            var parents = MenuModel.ReadParents();
            var worklists = parents.Find(p => p.m_Text.ToUpper() == "WORKLISTS");

            var children = MenuModel.ReadChildren(worklists.m_id).OrderByDescending(o => o.m_FormID);

            // The new child points at the workstation through m_FormID. Its m_id is set only when
            // InsertOrUpdate inserts it.
            var menudto = new MenuDto()
            {
                m_Item = "MicroWorklist",
                m_Text = Dto_.Name,
                m_Parent = worklists.m_id,
                m_FormID = Dto_.Id,
                m_Type = "C"
            };

            // Groups are linked only after a successful insert, because each link needs the new
            // m_id.
            if (!InsertOrUpdate(menudto)) return;

            var groups = GroupModel.FromParent(worklists.m_id);

            // Each group under the worklists parent gets a link to the new entry and is saved with
            // Update status.
            foreach (var group in groups)
            {
                group.Status = eStatus.Update;
                var g = new GroupToMenuDto() { x_grp = group.grp_id, x_menu = menudto.m_id };
                group.GroupToMenu.Add(g);
                GroupModel.InsertOrUpdate(group);
            }

        }

        /// <summary>
        /// Follows the same steps as the MicroWorkstationDto overload, but the item is cTestBased,
        /// or cRefLabWorkstation when the workstation's instrument is a reference lab.
        /// </summary>
        public static void AddWorkstation(WorkstationDto Dto_)
        {
            if (Dto_.Status != eStatus.New) return;

            var parents = MenuModel.ReadParents();
            var worklists = parents.Find(p => p.m_Text.ToUpper() == "WORKLISTS");

            var children = MenuModel.ReadChildren(worklists.m_id).OrderByDescending(o => o.m_FormID);

            var menudto = new MenuDto()
            {
                m_Item = "cTestBased",
                m_Text = Dto_.Name,
                m_Parent = worklists.m_id,
                m_FormID = Dto_.Id,
                m_Type = "C"
            };

            if (Dto_.Instrument.inst_type == InstrumentType.ReferenceLab)
                menudto.m_Item = "cRefLabWorkstation";

            if (!InsertOrUpdate(menudto)) return;

            var groups = GroupModel.FromParent(worklists.m_id);

            foreach (var group in groups)
            {
                group.Status = eStatus.Update;
                var g = new GroupToMenuDto() { x_grp = group.grp_id, x_menu = menudto.m_id };
                group.GroupToMenu.Add(g);
                GroupModel.InsertOrUpdate(group);
            }

        }

        /// <summary>
        /// Undoes AddWorkstation. It finds the worklists child whose m_FormID is the workstation
        /// id, drops each group's link to that child, then deletes the entry. It returns quietly at
        /// each step where nothing is found.
        /// </summary>
        public static void RemoveWorkstation(WorkstationDto Dto_)
        {

            var parents = MenuModel.ReadParents();
            // The parent is found here by m_device, not by m_Text as in AddWorkstation; an entry
            // whose m_device is null does not match.
            var worklists = parents.Find(p => p.m_device?.ToUpper() == "WORKLIST");

            if (worklists == null) return;

            var children = MenuModel.ReadChildren(worklists.m_id);
            if (children.Count == 0) return;

            var child = children.Find(c => c.m_FormID == Dto_.Id);

            if (child == null) return;

            var groups = GroupModel.FromParent(worklists.m_id);


            foreach (var group in groups)
            {
                // Every group is marked Update, but only groups that hold a link to the child are
                // saved, with that link marked Delete.
                group.Status = eStatus.Update;

                var g = group.GroupToMenu.Find(m => m.x_menu == child.m_id);

                if (g == null) continue;

                g.Status = eStatus.Delete;
                GroupModel.InsertOrUpdate(group);
            }

            // child is taken from Persistent, so once the row is deleted, the removal in
            // DeletePersistent finds this same object.
            child.Status = eStatus.Delete;
            InsertOrUpdate(child);


        }


        // Database Methods

        public static bool Update(List<MenuDto> ldto_)
        {
            try
            {
                using (MySqlClient.MySqlClientProxy DataProvider_ = new MySqlClient.MySqlClientProxy())
                {
                    // Rows are written one at a time. The first failure returns false with the
                    // earlier rows already changed, and no re-sort or broadcast happens. An empty
                    // list runs no query but still re-sorts, broadcasts and returns true.
                    foreach (var dto_ in ldto_)
                    {
                        // Only m_Tag and lastmodified are written. The other columns are disabled
                        // with MySQL # comments, so the rest of each dto is ignored.
                        var sql = @"
UPDATE
    mainmenu
SET
#    `m_Item` = @Item,
#    `m_Text` = @Text,
#    `m_Parent` = @Parent,
#    `m_FormId` = @FormId,
#    `m_Type` = @Type,
    `m_Tag` = @Tag,
#    `m_device` = @Device,
    `lastmodified` = @LastModifies
WHERE
    `m_id` = @IDX
    ";

                        DataProvider_.ClearParameters();
                        DataProvider_.SetAndAdd("@Tag", dto_.m_Tag);
                        DataProvider_.SetAndAdd("@LastModifies", DateTime.Now);
                        DataProvider_.SetAndAdd("@IDX", dto_.m_id);

                        if (!DataProvider_.Update(sql))

                            return false;
                    }

                    // Re-sorts the cache by parent, then tag, using the in-memory m_Tag values.
                    // The cached lastmodified values are not refreshed.
                    Persistent = Persistent.OrderBy(c => c.m_Parent).ThenBy(c => c.m_Tag).ToList();

                    PersistentBroadcast.Broadcast(kvPersistent.Menu);
                }
            }

            catch (Exception ex)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "UserModel-Persistent", ex.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Acts only on New, which inserts, and Delete. Any other Status does nothing and returns
        /// true. Database errors are logged and return false.
        /// </summary>
        public static bool InsertOrUpdate(MenuDto Dto_)
        {
            try
            {
                using (MySqlClient.MySqlClientProxy DataProvider_ = new MySqlClient.MySqlClientProxy())
                {

                    switch (Dto_.Status)
                    {

                        case eStatus.New:

                            var isql = @"
INSERT INTO
    mainmenu
SET
    `m_Item` = @Item,
    `m_Text` = @Text,
    `m_Parent` = @Parent,
    `m_FormId` = @FormId,
    `m_Type` = @Type,
    `m_Tag` = @Tag,
    `m_device` = @Device,
    `lastmodified` = @LastModifies
    ";

                            DataProvider_.ClearParameters();
                            DataProvider_.SetAndAdd("@Item", Dto_.m_Item);
                            DataProvider_.SetAndAdd("@Text", Dto_.m_Text);
                            DataProvider_.SetAndAdd("@Parent", Dto_.m_Parent);
                            DataProvider_.SetAndAdd("@FormId", Dto_.m_FormID);
                            DataProvider_.SetAndAdd("@Type", Dto_.m_Type);
                            DataProvider_.SetAndAdd("@Tag", Dto_.m_Tag);
                            DataProvider_.SetAndAdd("@Device", Dto_.m_device);
                            DataProvider_.SetAndAdd("@LastModifies", DateTime.Now);
                            
                            // Insert returns the new row id. A value below 1 counts as failure,
                            // and the entry is not cached.
                            Dto_.m_id = DataProvider_.Insert(isql);

                            if (Dto_.m_id < 1) return false;

                            // Marking the entry Read before caching means a second call does not
                            // insert it again.
                            Dto_.Status = eStatus.Read;

                            AddPersistent(Dto_);

                            break;


                        case eStatus.Delete:

                            var dsql = @"
DELETE FROM
    mainmenu
WHERE
    `m_id` = @IDX
";

                            DataProvider_.ClearParameters();
                            DataProvider_.SetAndAdd("@IDX", Dto_.m_id);

                            if (!DataProvider_.Delete(dsql)) return false;

                            // The cache is changed only after the delete succeeds.
                            DeletePersistent(Dto_);

                            break;
                    }
                }
            }

            catch (Exception ex)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "UserModel-Persistent", ex.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Each cache edit broadcasts kvPersistent.Menu right after changing Persistent.
        /// </summary>
        static private void AddPersistent(MenuDto dto_)
        {
            Persistent.Add(dto_);
            PersistentBroadcast.Broadcast(kvPersistent.Menu);
        }

        static private void DeletePersistent(MenuDto dto_)
        {
            Persistent.Remove(dto_);
            PersistentBroadcast.Broadcast(kvPersistent.Menu);
        }

        /// <summary>
        /// Replaces the cached entry that has the same m_id and moves it to the end of the list. An
        /// entry with that id must exist, otherwise FindIndex gives -1 and RemoveAt throws.
        /// </summary>
        static private void UpdatePersistent(MenuDto dto_)
        {
            var r = Persistent.FindIndex(i => i.m_id == dto_.m_id);
            Persistent.RemoveAt(r);
            AddPersistent(dto_);
        }
    }
}
