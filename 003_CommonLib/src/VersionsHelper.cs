/*
 * Reads and writes rows of the versions table, turning each row into a VERSIONS record collected
 * in a VERSIONLIST. Each public method creates its own MySQLHelper, runs its statements on it and
 * disconnects it in a finally block. When the versions table is missing from the xLab schema, the
 * readers skip the query and return placeholder records of version 1.2 marked neverSaved.
 * Exceptions are logged rather than rethrown: the readers then return whatever they had collected,
 * and writeVersion returns false.
 */
using System;
using System.Data;
using xLabShared;
using xLab.Enums;

namespace CommonLib
{
    public class VersionsHelper
    {
        xLabShared.xLogger logger = xLabShared.xLogger.Instance;
        /// <summary>
        /// Replaced by a new list at the start of each readVersion call, so a list returned by an
        /// earlier call is left as it was; readMostRecent builds its own local list and never
        /// touches this field.
        /// </summary>
        VERSIONLIST thisVersionList;

        /// <summary>
        /// Returns the versions of the given kind, or of every kind for VersionType.all, newest
        /// ver_dt first; an existing but empty table gives an empty list.
        /// </summary>
        public VERSIONLIST readVersion(VersionType type)
        {
            thisVersionList = new VERSIONLIST();
            string query = string.Empty;

            if (type == VersionType.all)
            {
                query = "Select * from versions Order By ver_dt DESC";
            }
            else
            {
                // ver_type is stored as the enum's integer value: DataBase 0, Application 1,
                // prineTia 2.
                query = string.Format("Select * from versions Where ver_type={0} Order By ver_dt DESC", 
                                      Convert.ToInt32(type));
            }

            var dtVersion = new DataTable();
            MySQLHelper dbSQL = null;

            try
            {
                dbSQL = new MySQLHelper();

                // With no versions table the query is never run; one DataBase record of 1.2 is
                // returned whatever kind was asked for, with status neverSaved so it can be told
                // apart from stored rows.
                if (!check4VersionsTable(dbSQL))
                {
                    VERSIONS v = new VERSIONS();
                    v.ver_type.Set(VersionType.DataBase);
                    v.ver_major.Set("1");
                    v.ver_minor.Set("2");
                    v.status = eStatus.neverSaved;
                    thisVersionList.versionlist.Add(v);
                }
                else
                {
                    dtVersion = dbSQL.dtQuery(query);
                    // Each column is copied into its container, and the record is marked
                    // cleanStatus because it matches the stored row.
                    foreach (DataRow dr in dtVersion.Rows)
                    {
                        VERSIONS v = new VERSIONS();
                        v.ver_id.Set(dr["ver_id"]);
                        v.ver_type.Set(dr["ver_type"]);
                        v.ver_dt.Set(dr["ver_dt"]);
                        v.ver_who.Set(dr["ver_who"]);
                        v.ver_major.Set(dr["ver_major"]);
                        v.ver_minor.Set(dr["ver_minor"]);
                        v.ver_build.Set(dr["ver_build"]);
                        v.ver_revision.Set(dr["ver_revision"]);
                        v.status = eStatus.cleanStatus;
                        thisVersionList.versionlist.Add(v);
                    }
                }
                return thisVersionList;
            }
            catch (System.Exception ex)
            {
                logger.logEvnt(xLogger.ErrorType.DataOperation, "VersionsHelper", ex.Message.ToString());
            }
            finally
            {
                if (dbSQL != null)
                {
                    dbSQL.Disconnect();
                }
            }
            // Reached only after an exception, once finally has disconnected; the list holds the
            // rows copied before the failure, possibly none.
            return thisVersionList;
        }

        /// <summary>
        /// Runs the same query as readVersion but keeps only the first three rows, the three newest
        /// by ver_dt; when one kind is requested, that means up to three rows of that kind, not one
        /// per kind.
        /// </summary>
        public VERSIONLIST readMostRecent(VersionType type)
        {
            VERSIONLIST versionList = new VERSIONLIST();
            string query = string.Empty;

            if (type == VersionType.all)
            {
                query = "Select * from versions Order By ver_dt DESC";
            }
            else
            {
                query = string.Format("Select * from versions Where ver_type={0} Order By ver_dt DESC",
                                      Convert.ToInt32(type));
            }

            var dtVersion = new DataTable();
            MySQLHelper dbSQL = null;

            try
            {
                dbSQL = new MySQLHelper();

                // Without the table, one 1.2 placeholder is returned for each of DataBase,
                // Application and prineTia, all marked neverSaved.
                if (!check4VersionsTable(dbSQL))
                {
                    VERSIONS v = new VERSIONS();
                    v.ver_type.Set(VersionType.DataBase);
                    v.ver_major.Set("1");
                    v.ver_minor.Set("2");
                    v.status = eStatus.neverSaved;
                    versionList.versionlist.Add(v);

                    v = new VERSIONS();
                    v.ver_type.Set(VersionType.Application);
                    v.ver_major.Set("1");
                    v.ver_minor.Set("2");
                    v.status = eStatus.neverSaved;
                    versionList.versionlist.Add(v);

                    v = new VERSIONS();
                    v.ver_type.Set(VersionType.prineTia);
                    v.ver_major.Set("1");
                    v.ver_minor.Set("2");
                    v.status = eStatus.neverSaved;
                    versionList.versionlist.Add(v);
                }
                else
                {
                    dtVersion = dbSQL.dtQuery(query);
                    int count = 0;
                    foreach (DataRow dr in dtVersion.Rows)
                    {
                        VERSIONS v = new VERSIONS();
                        v.ver_id.Set(dr["ver_id"]);
                        v.ver_type.Set(dr["ver_type"]);
                        v.ver_dt.Set(dr["ver_dt"]);
                        v.ver_who.Set(dr["ver_who"]);
                        v.ver_major.Set(dr["ver_major"]);
                        v.ver_minor.Set(dr["ver_minor"]);
                        v.ver_build.Set(dr["ver_build"]);
                        v.ver_revision.Set(dr["ver_revision"]);
                        v.status = eStatus.cleanStatus;
                        versionList.versionlist.Add(v);
                        count++;
                        // count is raised after each add, so the loop stops once three rows are in
                        // the list: after rows one, two and three count is 1, 2, 3, and 3 > 2
                        // breaks.
                        if (count > 2)
                        {
                            break;
                        }
                    }
                }
                return versionList;
            }
            catch (System.Exception ex)
            {
                logger.logEvnt(xLogger.ErrorType.DataOperation, "VersionsHelper", ex.Message.ToString());
                // Unlike readVersion, a failure here is also shown to the user in a message box
                // before the partly filled list is returned.
                System.Windows.Forms.MessageBox.Show(string.Format("Versions Error:{0}", ex.Message), "Error",
                                                     System.Windows.Forms.MessageBoxButtons.OK);
            }
            finally
            {
                if (dbSQL != null)
                {
                    dbSQL.Disconnect();
                }
            }
            return versionList;
        }

        /// <summary>
        /// Always issues an INSERT, whatever the record's status, and leaves the record's status
        /// and ver_id unchanged; returns false when InsertQuery reports -1 or anything throws.
        /// </summary>
        public bool writeVersion(VERSIONS thisVersion)
        {
            MySQLHelper dbSQL = null;
            bool success = true;
            try
            {
                dbSQL = new MySQLHelper();
                string query = "Insert Into versions ";
                query = setupVersionQuery(query);
                // Every @name written by setupVersionQuery needs a parameter of the same name
                // added here before InsertQuery runs.
                setupVersionParameters(dbSQL, thisVersion);
                int rows = dbSQL.InsertQuery(query);
                if (rows == -1)
                {
                    success = false;
                }
            }
            catch (System.Exception ex)
            {
                logger.logEvnt(xLogger.ErrorType.DataOperation, "VersionsHelper", ex.Message.ToString());
                success = false;
            }
            finally
            {
                if (dbSQL != null)
                {
                    dbSQL.Disconnect();
                }
            }
            return success;
        }

        private string setupVersionQuery(string query)
        {
            query = string.Format("{0} Set ver_type = @Type,", query);
            query = string.Format("{0} ver_dt = @DT,", query);
            query = string.Format("{0} ver_who = @Who,", query);
            query = string.Format("{0} ver_major = @Major,", query);
            query = string.Format("{0} ver_minor = @Minor,", query);
            query = string.Format("{0} ver_build = @Build,", query);
            query = string.Format("{0} ver_revision = @Revision", query);
            return query;
        }

        /// <summary>
        /// Clears the command first, so each of the seven names is present exactly once when the
        /// statement runs.
        /// </summary>
        private void setupVersionParameters(MySQLHelper dbSQL, VERSIONS localVersion)
        {
            clearParameters(dbSQL);
            dbSQL.command.Parameters.AddWithValue("@Type", localVersion.ver_type.Get());
            dbSQL.command.Parameters.AddWithValue("@DT", localVersion.ver_dt.Get());
            dbSQL.command.Parameters.AddWithValue("@Who", localVersion.ver_who.Get());
            dbSQL.command.Parameters.AddWithValue("@Major", localVersion.ver_major.Get());
            dbSQL.command.Parameters.AddWithValue("@Minor", localVersion.ver_minor.Get());
            dbSQL.command.Parameters.AddWithValue("@Build", localVersion.ver_build.Get());
            dbSQL.command.Parameters.AddWithValue("@Revision", localVersion.ver_revision.Get());
        }

        /// <summary>
        /// Reads the count once because the collection shrinks as it goes: with four parameters it
        /// removes index 0 four times, whereas reading Count on each pass would stop after two
        /// removals and leave two behind.
        /// </summary>
        void clearParameters(MySQLHelper dbSQL)
        {
            int parameterCount = dbSQL.command.Parameters.Count;
            for (int i = 0; i < parameterCount; i++)
            {
                dbSQL.command.Parameters.RemoveAt(0);
            }
        }

        /// <summary>
        /// Counts information_schema entries for a table named versions in the schema named xLab;
        /// zero means missing and any other count means present.
        /// </summary>
        private bool check4VersionsTable(MySQLHelper dbSQL)
        {
            string query = "SELECT COUNT(*) FROM information_schema.TABLES WHERE table_schema = 'xLab' AND table_name = 'versions'";
            int count = dbSQL.getScalarInt(query);
            if (count == 0)
            {
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// One row of the versions table, each column held in a container; a new record starts as
    /// neverSaved, and the readers mark loaded rows cleanStatus.
    /// </summary>
    public class VERSIONS
    {
        public xLab.Enums.eStatus status;
        public NullableInt32Container ver_id = new NullableInt32Container();
        public NullableInt32Container ver_type = new NullableInt32Container();
        public DateTimeContainer ver_dt = new DateTimeContainer();
        public StringContainer ver_who = new StringContainer();
        public StringContainer ver_major = new StringContainer();
        public StringContainer ver_minor = new StringContainer();
        public StringContainer ver_build = new StringContainer();
        public StringContainer ver_revision = new StringContainer();

        public VERSIONS()
        {
            status = xLab.Enums.eStatus.neverSaved;
        }
    }

    public class VERSIONLIST
    {
        public xLabShared.ABList<VERSIONS> versionlist = new ABList<VERSIONS>();
    }
}
