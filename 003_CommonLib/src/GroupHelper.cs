/*
 * Reads rows from the groups table through MySQLHelper and turns each one into a Group with
 * setupGroupClass, which marks it Current. Each method opens its own connection and disconnects in
 * finally. Database errors are logged rather than thrown, so a failed call gives an empty list,
 * false or null.
 */
using System;
using System.Linq;
using xLabShared;
using xLab.Enums;
using System.Windows.Forms;
using System.Data;

namespace CommonLib
{
    public class GroupHelper
    {
        /// <summary>
        /// The mapping loop runs after the connection is closed, working on the DataTable already
        /// read.
        /// </summary>
        public ABList<Group> readGroupsAll()
        {
            ABList<Group> arGroups = new ABList<Group>();
            DataTable dt = new DataTable();
            MySQLHelper nDB = null;

            try
            {
                // Select * is needed because setupGroupClass reads the grp_id, grp_name and
                // grp_permissions columns by name.
                string query = "Select * from groups";
                nDB = new MySQLHelper();
                dt = nDB.dtQuery(query);
            }
            catch (Exception x)
            {
                logger.logEvnt(xLogger.ErrorType.Error, "GroupHelper", x.Message.ToString());
            }
            finally
            {
                if (nDB != null) { nDB.Disconnect(); }
            }

            // If the query failed, dt is still the empty table created above, so an empty list is
            // returned.
            foreach (DataRow dr in dt.Rows)
            {
                Group nGroup = new Group();
                setupGroupClass(nGroup, dr);
                arGroups.Add(nGroup);
            }

            return arGroups;
        }

        #region Queries
        //Determines if the group name already exists
        public bool exists(string name_)
        {
            DataTable dt = new DataTable();
            MySQLHelper nDB = null;
            bool bExists = false;

            try
            {
                nDB = new MySQLHelper();
                // EscapeString stops a quote in the name from ending the SQL literal. A null name
                // stays null, and string.Format writes a null argument as nothing between the
                // quotes.
                string safeName = name_ == null ? null : MySql.Data.MySqlClient.MySqlHelper.EscapeString(name_);
                string query = string.Format("Select Count(*) from groups where grp_name = '{0}'",safeName);
                int iCount = nDB.getScalarInt(query);
                // Any count above zero gives true, so duplicate names also count as existing.
                if (iCount > 0) { bExists = true; }            
            }
            catch (Exception x)
            {
                logger.logEvnt(xLogger.ErrorType.Error, "GroupHelper", x.Message.ToString());
            }
            finally
            {
                if (nDB != null) { nDB.Disconnect(); }
            }

            return bExists;
        }

        /// <summary>
        /// Runs the caller's full SQL text as given and maps only the first returned row. No rows
        /// or a failed query return null.
        /// </summary>
        public Group readGroupByQuery(string query)
        {
            DataTable dt = new DataTable();
            MySQLHelper nDB = null;
            Group nGroup = null;

            try
            {
                nDB = new MySQLHelper();
                dt = nDB.dtQuery(query);

                // nGroup is assigned before mapping, so if mapping throws, the partly filled Group
                // with status Empty is what gets returned.
                if (dt.Rows.Count != 0) { nGroup = new Group(); setupGroupClass(nGroup, dt.Rows[0]); }
            }
            catch (Exception x)
            {
                logger.logEvnt(xLogger.ErrorType.Error, "GroupHelper", x.Message.ToString());
            }
            finally
            {
                if (nDB != null) { nDB.Disconnect(); }
            }

            return nGroup;
        }
        #endregion

        /// <summary>
        /// Indexing a DataRow by a column name it lacks throws, so every row passed in must carry
        /// these three columns.
        /// </summary>
        private void setupGroupClass(Group localGroup, DataRow dr)
        {
            localGroup.grp_id.Set(dr["grp_id"]);
            localGroup.grp_name.Set(dr["grp_name"]);
            localGroup.grp_permissions.Set(dr["grp_permissions"]);

            localGroup.status = eStatus.Current;                       
        }

        xLogger logger = xLogger.Instance;
    }
}
