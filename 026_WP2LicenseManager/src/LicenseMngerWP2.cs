/*
 * Stores web portal settings as text in the paramsys table's value column, through
 * MySqlCon.UpdateAsync with the caller's connection string. One method writes the on/off flag, the
 * other the license count; any exception makes either return false.
 */
using System;
using System.Threading.Tasks;
using MySql.Conn;


namespace WP2LicenseManager
{
    public class LicenseMngerWP2
    {
        public async Task<Boolean> SetLicense(string cn_, Boolean fState_) {

            try

            {
                // The flag is stored as the text "true" or "false".
                string ws = fState_ ? "true" : "false";

                MySqlCon con = new MySqlCon();

                string query = @"
UPDATE
    `paramsys`
SET
    `value` = '" + ws + @"'
WHERE
    `type` = 'web_portal'
AND
    `key` = 'web_portal'
";

            return await con.UpdateAsync(cn_, query);

            }

            catch(System.Exception ex)
            {

                return false;

            }

        }

        public async Task<bool> SetLicenceCount(string cn_, int count_) {
           
            try
            {
                MySqlCon con = new MySqlCon();
                // The count is stored as text, so 25 becomes '25'.
                string sql = @"
UPDATE
    `paramsys`
SET
    `value` = '" + count_.ToString() + @"'
WHERE
    `type` = 'web_portal'
AND
    `key` = 'licenses'
";
                return await con.UpdateAsync(cn_,sql);   
            }
            catch (Exception ex)
            {
                return false;
            }
        }
    }
}
