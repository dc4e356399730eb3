/*
 * Reads, inserts and deletes rows of the mainmenu table and the xgrptomenu rows that link user
 * groups to menu entries, and maps mainmenu rows onto MainMenuItem objects. Every public method
 * opens its own MySQLHelper, runs its queries and disconnects in finally, so no connection
 * outlives a call. Exceptions thrown by the database calls are caught and logged, and the method
 * returns what it had so far: an empty or partial list, null or an unfilled item, -1 or false.
 * deleteMenuItem chains into deleteGrpToMenu, which opens a second connection of its own.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using xLabShared;

namespace CommonLib
{
    public class MainMenuHelper
    {
        /// <summary>
        /// Shared logger; every catch in this class writes the exception message here under the
        /// source name "MainMenuHelper" instead of rethrowing.
        /// </summary>
        xLogger logger = xLogger.Instance;

        public void MainMenueHelper()
        {

        }

        /// <summary>
        /// Looks up the menu entry whose m_text equals parent_m_text, then returns its children,
        /// the rows whose m_parent is that entry's m_ID, each mapped by setMainMenuItemClass. If
        /// several rows share the text, only the first is used. When the parent is not found or has
        /// no children, an exception is raised and caught below, so the caller gets an empty list
        /// and both cases log the same message.
        /// </summary>
        public List<MainMenuItem> readChildren(string parent_m_text)
        {
            DataTable dt = new DataTable();
            MySQLHelper dbSQL = null;
            List<MainMenuItem> menulist = new List<MainMenuItem>();
            // The text is escaped with the MySql connector's EscapeString before it goes inside
            // the quoted literal.
            string word = "Select * from mainmenu Where m_text='" + (parent_m_text == null ? null : MySql.Data.MySqlClient.MySqlHelper.EscapeString(parent_m_text)) + "'";

            try
            {
                dbSQL = new MySQLHelper();
                dt = dbSQL.dtQuery(word);
                if (dt.Rows.Count == 0)
                    throw new Exception("There is no mm parent " + parent_m_text);
                // The second query keys on the numeric ID of the parent found above, e.g. a parent
                // row with m_ID 7 gives "Select * from mainmenu where m_parent=7".
                word = string.Format("Select * from mainmenu where m_parent={0}", Convert.ToInt32(dt.Rows[0]["m_ID"]));
                dt = dbSQL.dtQuery(word);
                if (dt.Rows.Count == 0)
                    throw new Exception("There is no mm parent " + parent_m_text);
                foreach (DataRow row in dt.Rows)
                {
                    menulist.Add(setMainMenuItemClass(row));
                }

            }
            catch (Exception Ex)
            {
                logger.logEvnt(xLogger.ErrorType.error, "MainMenuHelper", Ex.Message.ToString());
            }
            finally
            {
                if (dbSQL != null)
                    dbSQL.Disconnect();
            }
            return menulist;
        }

        /// <summary>
        /// Removes the menu row first and only then its group links through deleteGrpToMenu; if the
        /// first delete throws, the catch skips the link cleanup and the xgrptomenu rows stay.
        /// </summary>
        public void deleteMenuItem(MainMenuItem m)
        {
            MySQLHelper dbSQL = null;
            string sqlstr = string.Format("Delete From mainmenu Where m_ID = {0}", m.m_ID.Get());
            try
            {
                dbSQL = new MySQLHelper();
                dbSQL.NonQuery(sqlstr);
                deleteGrpToMenu(m.m_ID.Get());
            }
            catch (Exception Ex)
            {
                logger.logEvnt(xLogger.ErrorType.error, "MainMenuHelper", Ex.Message.ToString());
            }
            finally { if (dbSQL != null) dbSQL.Disconnect(); }
        }

        /// <summary>
        /// Returns the entries offered as start-up menus: rows with a parent (m_Parent not 0), a
        /// text and type 'C', sorted by text. Only m_ID and m_Text are filled in each item.
        /// </summary>
        public List<MainMenuItem> getStartUpMenus()
        {
            string sqlstr = "SELECT * FROM mainmenu WHERE m_Parent != 0 AND m_Text IS NOT NULL AND m_type ='C' ORDER BY m_Text";
            DataTable dt = new DataTable();
            MySQLHelper dbSQL = null;
            List<MainMenuItem> menulist = new List<MainMenuItem>();

            try
            {
                dbSQL = new MySQLHelper();
                dt = dbSQL.dtQuery(sqlstr);
            }
            catch (Exception Ex)
            {
                logger.logEvnt(xLogger.ErrorType.error, "MainMenuHelper", Ex.Message.ToString());
            }
            finally
            {
                if (dbSQL != null)
                    dbSQL.Disconnect();
            }
            // The mapping runs outside the try: if the query failed, dt is still the empty table
            // created above and the loop adds nothing.
            foreach (DataRow row in dt.Rows)
            {
                MainMenuItem d = new MainMenuItem();
                d.m_ID.Set(row["m_id"]);
                d.m_Text.Set(row["m_text"]);
                menulist.Add(d);
            }

            return menulist;
        }

        /// <summary>
        /// Fills all eight fields from the first row with the given m_id. mm is created before the
        /// row is read, so an id that matches nothing makes Rows[0] throw after creation and the
        /// caller receives an item with no values set; null comes back only when connecting or
        /// querying fails.
        /// </summary>
        public MainMenuItem readMenuItem(int id)
        {
            string word = string.Format("Select * from mainmenu Where m_id ={0}", id);
            DataTable dt = new DataTable();
            MainMenuItem mm = null;
            MySQLHelper dbSQL = null;
            try
            {
                dbSQL = new MySQLHelper();
                dt = dbSQL.dtQuery(word);
                mm = new MainMenuItem();
                mm.m_ID.Set(dt.Rows[0]["m_id"]);
                mm.m_Item.Set(dt.Rows[0]["m_item"]);
                mm.m_Text.Set(dt.Rows[0]["m_Text"]);
                mm.m_Tag.Set(dt.Rows[0]["m_Tag"]);
                mm.m_Parent.Set(dt.Rows[0]["m_Parent"]);
                mm.m_Device.Set(dt.Rows[0]["m_Device"]);
                mm.m_FormID.Set(dt.Rows[0]["m_FormID"]);
                mm.m_type.Set(dt.Rows[0]["m_Type"]);

            }
            catch (Exception Ex)
            {
                logger.logEvnt(xLogger.ErrorType.error, "MainMenuHelper", Ex.Message.ToString());
            }
            finally
            {
                if (dbSQL != null)
                    dbSQL.Disconnect();
            }


            return mm;
        }

        /// <summary>
        /// Inserts the item with bound parameters for m_item, m_text, m_Parent, m_FormId and m_Type
        /// (m_Tag and m_Device are not written) and returns the index from InsertQuery, or -1. On
        /// success the same index is stored in thismm.m_ID, so the caller's object then names its
        /// row.
        /// </summary>
        public int insertMenuItem(MainMenuItem thismm)
        {
            int index = -1;
            MySQLHelper dbSQL = null;
            try
            {
                dbSQL = new MySQLHelper();
                string sqlstr = "insert into mainmenu ";
                sqlstr = $"{sqlstr} set m_item = @MItem,";
                sqlstr = $"{sqlstr} m_text = @MText,";
                sqlstr = $"{sqlstr} m_Parent = @MParent,";
                sqlstr = $"{sqlstr} m_FormId = @MFormid,";
                sqlstr = $"{sqlstr} m_Type = @MType";

                // Empties the command's parameter list so that exactly these five names are bound.
                clearParameters(dbSQL);
                dbSQL.command.Parameters.AddWithValue("@MItem", thismm.m_Item.Get());
                dbSQL.command.Parameters.AddWithValue("@MText", thismm.m_Text.Get());
                dbSQL.command.Parameters.AddWithValue("@MParent", thismm.m_Parent.Get());
                dbSQL.command.Parameters.AddWithValue("@MFormid", thismm.m_FormID.Get());
                dbSQL.command.Parameters.AddWithValue("@MType", thismm.m_type.Get());
                index = dbSQL.InsertQuery(sqlstr);
                // -1 is InsertQuery's failure value; m_ID keeps its old value then, and also when
                // an exception skips this step.
                if (index != -1)
                {
                    thismm.m_ID.Set(index);
                }

            }
            catch (Exception Ex)
            {
                logger.logEvnt(xLogger.ErrorType.error, "MainMenuHelper", Ex.Message.ToString());
            }
            finally
            {
                if (dbSQL != null)
                    dbSQL.Disconnect();
            }
            return index;
        }

        /// <summary>
        /// Group to Menu
        /// </summary>

        private void deleteGrpToMenu(int? menuid)
        {
            MySQLHelper dbSQL = null;
            try
            {
                dbSQL = new MySQLHelper();
                // Removes every group link that points at the menu entry, on a connection separate
                // from deleteMenuItem's.
                string sqlstr = string.Format("Delete From xgrptomenu Where x_menu={0}", menuid);
                dbSQL.NonQuery(sqlstr);
            }
            catch (Exception Ex)
            {
                logger.logEvnt(xLogger.ErrorType.error, "MainMenuHelper", Ex.Message.ToString());
            }
            finally
            {
                if (dbSQL != null) dbSQL.Disconnect();
            }
        }

        /// <summary>
        /// Returns false when InsertQuery reports -1 or the insert throws.
        /// </summary>
        public bool insertGrpToMenu(UserGroupMenu thisUserGroupMenu)
        {
            bool ok = true;
            MySQLHelper dbSQL = null;
            try
            {
                dbSQL = new MySQLHelper();
                string sqlstr = "Insert Into xgrptomenu Set x_grp = @Grp, x_menu = @Mmenu";
                clearParameters(dbSQL);
                dbSQL.command.Parameters.AddWithValue("@Grp", thisUserGroupMenu.x_grp.Get());
                dbSQL.command.Parameters.AddWithValue("@Mmenu", thisUserGroupMenu.x_menu.Get());
                int res = dbSQL.InsertQuery(sqlstr);
                if (res == -1)
                    ok = false;
            }
            catch (Exception Ex)
            {
                ok = false;
                logger.logEvnt(xLogger.ErrorType.error, "MainMenuHelper", Ex.Message.ToString());
            }
            finally
            {
                if (dbSQL != null)
                    dbSQL.Disconnect();
            }
            return ok;
        }

        /// <summary>
        /// Removes all parameters from the command. Count is read once because each RemoveAt(0)
        /// shrinks the collection: with three parameters the loop removes index 0 three times,
        /// whereas testing idx against the live Count would stop after two and leave one bound.
        /// </summary>
        private void clearParameters(MySQLHelper dbSQL)
        {
            int count = dbSQL.command.Parameters.Count;

            for (int idx = 0; idx < count; idx++)
            {
                dbSQL.command.Parameters.RemoveAt(0);
            }

        }

        /// <summary>
        /// Maps all eight mainmenu columns of one row onto a new MainMenuItem; used by
        /// readChildren, while getStartUpMenus and readMenuItem map their columns inline.
        /// </summary>
        private MainMenuItem setMainMenuItemClass(DataRow row)
        {
            MainMenuItem d = new MainMenuItem();
            d.m_ID.Set(row["m_ID"]);
            d.m_Item.Set(row["m_Item"]);
            d.m_Text.Set(row["m_Text"]);
            d.m_Tag.Set(row["m_Tag"]);
            d.m_Parent.Set(row["m_Parent"]);
            d.m_Device.Set(row["m_Device"]);
            d.m_FormID.Set(row["m_FormID"]);
            d.m_type.Set(row["m_type"]);

            return d;
        }

    }


}
