/*
 * Reads every row of the sexstatic table into SEX objects that hold a code and a description, and
 * returns them as a list.
 */
using System;
using xLabShared;
using System.Data;

namespace CommonLib
{
    public class SEX
    {
        public StringContainer sex_code = new StringContainer();
        public StringContainer sex_desc = new StringContainer();

        public SEX() { }
    }
    public class SexHelper
    {
        public ABList<SEX> readSexAll()
        {
            DataTable table = new DataTable();
            ABList<SEX> returnList = new ABList<SEX>();

            xLabShared.MySQLHelper sql = null;

            try
            {
                sql = new xLabShared.MySQLHelper();

                string strSql = "Select * From sexstatic";

                table = sql.dtQuery(strSql);

                foreach (DataRow row in table.Rows)
                {
                    SEX sex = new SEX();

                    sex.sex_code.Set(row["sex_code"]);
                    sex.sex_desc.Set(row["sex_desc"]);
                    
                    returnList.Add(sex);
                }
            }
            catch (Exception ex)
            {
                // A failure is only logged; the caller still gets a list, holding the rows
                // converted before the failure, or none.
                logger.logEvnt(xLogger.ErrorType.NRM, "Sexelper", ex.Message.ToString());
            }
            finally
            {
                // The connection is closed on success and on failure, but only if the helper
                // itself was created.
                if (sql != null)
                    sql.Disconnect();
            }

            return returnList;
        }

        xLogger logger = xLogger.Instance;
    }
}
