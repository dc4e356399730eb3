/*
 * Data access for the web portal's sign-in, branding assets, users, ICD codes, insurance
 * companies, tests, AOE questions and patient search. Each call opens its own Dapper connection
 * and disposes it on return. The connection goes either to the given client's database through
 * apidb.Client or to the shared portal database through apidb.Portal. Paged lists start from a
 * SELECT ending in WHERE 1=1, so Details.ApplySearch and Details.ApplySort can append AND clauses
 * and ordering. QueryAsync_WithRowCount then returns the total count together with the requested
 * page. MySQL duplicate-key and unknown-database errors are turned into the portal's own
 * exceptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Dapper;
using Dapper.Contrib.Extensions;
using MySqlConnector;
using WebPortal.Types;

namespace WebPortal.Services
{
    public partial class ApiService
    {
        #region Login, LORVOLIX, branding

        /// <summary>
        /// The enabled user of the client with this username and password; anything else,
        /// including an unknown client, throws WP2InvalidCredentialsException.
        /// </summary>
        public async Task<WebPortalUser> Login(LoginReqModel model_)
        {
            // One message covers every failure, so the response does not show whether the client,
            // the username or the password was wrong.
            const string invalid = "Invalid client id, username or password.";
            try
            {
                // A client id that names no database fails with UnknownDatabase, which the catch
                // below reports as bad credentials.
                using var clientDb = apidb.Client(model_.ClientId);
                // Only enabled users are found, and only by username; the password is then checked
                // in code against the stored hash.
                var user = await clientDb.QueryFirstOrDefaultAsync<WebPortalUser>("SELECT * FROM `user` WHERE `username` = @username AND `enabled` = 1",
                    new { username = model_.Username });
                // A missing password is checked as an empty string.
                if (user == null || !PasswordHash.ValidatePassword(model_.Password ?? string.Empty, user.password))
                    throw new WP2InvalidCredentialsException(invalid);
                return user;
            }
            catch (MySqlException ex) when (ex.ErrorCode == MySqlErrorCode.UnknownDatabase)
            {
                throw new WP2InvalidCredentialsException(invalid);
            }
        }

        /// <summary>
        /// The LORVOLIX service's address: the portal's param row lorvolix/base_url.
        /// </summary>
        public async Task<string> GetLorvolixBaseUrl()
        {
            using var portalDb = apidb.Portal;
            // No matching row gives null, which becomes an InvalidOperationException instead of
            // returning a null address.
            return await portalDb.QueryFirstOrDefaultAsync<string>("SELECT `value` FROM `param` WHERE `module_name` = 'lorvolix' AND `name` = 'base_url'")
                ?? throw new InvalidOperationException("The portal database has no LORVOLIX base_url");
        }

        /// <summary>
        /// Base64 of "clientId:password", the password being the client's LORVOLIX credential in
        /// the portal database; LORVOLIX reads the client from it and checks the password.
        /// </summary>
        public async Task<string> GenerateLorvolixAuthToken(string clientId_)
        {
            using var portalDb = apidb.Portal;
            // With no credentials row the password is null and interpolates as empty, which gives
            // the client id followed by a bare colon.
            var password = await portalDb.QueryFirstOrDefaultAsync<string>(@"
SELECT crd.`password`
FROM `clients` AS cli
INNER JOIN `lorvolix_credentials` AS crd ON crd.`client_idx` = cli.`idx`
WHERE cli.`client_id` = @client", new { client = clientId_ });
            // Example: client abc with password pw encodes "abc:pw" as YWJjOnB3.
            return Convert.ToBase64String(Encoding.UTF8.GetBytes($"{clientId_}:{password}"));
        }

        /// <summary>
        /// The customer's logo from the portal database, whatever the asset name.
        /// </summary>
        public async Task<(byte[], string)> GetLogo(string assetName_)
        {
            using var portalDb = apidb.Portal;
            // Reads the first customer row by idx, and the tuple is filled by column position.
            // With no row the tuple stays default and its logo is null.
            var row = await portalDb.QueryFirstOrDefaultAsync<(byte[] logo, string contentType)>("SELECT `logo`, `logo_content_type` FROM `customer` ORDER BY `idx` LIMIT 1");
            // assetName_ is used only in the 404 message.
            if (row.logo == null)
                throw new ApiProblemDetailsException(new ApiProblemDetails { Status = 404, Title = "Not found", Detail = $"No logo for '{assetName_}'" });
            return (row.logo, row.contentType);
        }

        /// <summary>
        /// The customer's tag_lines or ad_lines text.
        /// </summary>
        public async Task<string> GetTextAsset(string assetName_)
        {
            // Only these two names get through, so the column name put into the SQL below is
            // always one of them; any other name gives a 404.
            var column = assetName_ switch
            {
                "tag_lines" => "tag_lines",
                "ad_lines" => "ad_lines",
                _ => throw new ApiProblemDetailsException(new ApiProblemDetails { Status = 404, Title = "Not found", Detail = $"No text asset '{assetName_}'" })
            };
            using var portalDb = apidb.Portal;
            var bytes = await portalDb.QueryFirstOrDefaultAsync<byte[]>($"SELECT `{column}` FROM `customer` ORDER BY `idx` LIMIT 1");
            // No row and a NULL column both give an empty string; the stored bytes are read as
            // UTF-8.
            return bytes == null ? string.Empty : Encoding.UTF8.GetString(bytes);
        }

        #endregion

        #region Users

        public async Task<UserViewModel> GetUserById(string clientId_, string userId_)
        {
            using var clientDb = apidb.Client(clientId_);
            var row = await clientDb.QueryFirstOrDefaultAsync<WebPortalUser>("SELECT * FROM `user` WHERE `user_id` = @id", new { id = userId_ });
            return row.ToViewModel();
        }

        public async Task<UserViewModel> GetUserByCode(string clientId_, string userCode_)
        {
            using var clientDb = apidb.Client(clientId_);
            var row = await clientDb.QueryFirstOrDefaultAsync<WebPortalUser>("SELECT * FROM `user` WHERE `user_code` = @code", new { code = userCode_ });
            return row.ToViewModel();
        }

        public async Task<PagedResponse<UserViewModel>> PagedGetUsers(string clientId_, SyncfusionGridReqModel model_)
        {
            var sb = new StringBuilder(@"
SELECT * FROM `user` WHERE 1=1
");
            var dp = new DynamicParameters();
            // Searchable fields are code, username and lastName. firstName and enabled can be
            // sorted but not searched, and any other field maps to null.
            Details.ApplySearch(model_, sb, dp, (field) => field switch { "code" => new[] { "user_code" }, "username" => new[] { "username" }, "lastName" => new[] { "user_lname" }, _ => null });
            Details.ApplySort(model_, sb, (field) => field switch { "code" => "user_code", "username" => "username", "firstName" => "user_fname", "lastName" => "user_lname", "enabled" => "enabled", _ => null });
            using var clientDb = apidb.Client(clientId_);
            // Returns the total matching count with the requested page, and Skip is passed back
            // alongside them.
            var (rowCount, rows) = await clientDb.QueryAsync_WithRowCount<WebPortalUser>(sb, dp, model_);
            return new PagedResponse<UserViewModel>() { Result = rows.Select(r => r.ToViewModel()).ToArray(), Count = rowCount, Skip = model_.Skip };
        }

        /// <summary>
        /// The password is stored hashed; a taken username or code is reported as existing.
        /// </summary>
        public async Task<UserViewModel> AddUser(string clientId_, UserAddModel model_)
        {
            try
            {
                var entity = model_.ToEntity();
                // The plain password from the model is replaced by its hash before the insert.
                entity.password = PasswordHash.HashPassword(model_.password);
                using var clientDb = apidb.Client(clientId_);
                // InsertAsync returns the generated key, which the returned view model then
                // carries.
                entity.user_id = await clientDb.InsertAsync(entity);
                return entity.ToViewModel();
            }
            catch (MySqlException ex) when (ex.ErrorCode == MySqlErrorCode.DuplicateKeyEntry)
            {
                // Raised for any duplicate key, so the message names both the username and the
                // code.
                throw new WP2ObjectExistsException($"User '{model_.username}' and/or code '{model_.code}' already exists.");
            }
        }

        /// <summary>
        /// An empty password keeps the stored one. Null when no user has the id.
        /// </summary>
        public async Task<UserViewModel> EditUser(string clientId_, UserEditModel model_)
        {
            var entity = model_.ToEntity();
            using var clientDb = apidb.Client(clientId_);
            // An empty password re-reads the stored hash, so the full-row UpdateAsync writes that
            // same value back instead of blanking it.
            entity.password = string.IsNullOrEmpty(model_.password)
                ? await clientDb.QueryFirstOrDefaultAsync<string>("SELECT `password` FROM `user` WHERE `user_id` = @id", new { id = model_.id })
                : PasswordHash.HashPassword(model_.password);
            // UpdateAsync returns false when no row has the key, and that gives null.
            return await clientDb.UpdateAsync(entity) ? entity.ToViewModel() : null;
        }

        #endregion

        #region ICDs, insurance, tests, AOE

        public async Task<PagedResponse<IcdViewModel>> PagedGetIcds(string clientId_, SyncfusionGridReqModel model_)
        {
            var sb = new StringBuilder(@"
SELECT * FROM `icd` WHERE 1=1
");
            var dp = new DynamicParameters();
            // Only code and description can be searched or sorted.
            Details.ApplySearch(model_, sb, dp, (field) => field switch { "code" => new[] { "Code" }, "description" => new[] { "Description" }, _ => null });
            Details.ApplySort(model_, sb, (field) => field switch { "code" => "Code", "description" => "Description", _ => null });
            using var clientDb = apidb.Client(clientId_);
            var (rowCount, rows) = await clientDb.QueryAsync_WithRowCount<Icd>(sb, dp, model_);
            return new PagedResponse<IcdViewModel>() { Result = rows.Select(r => r.ToViewModel()).ToArray(), Count = rowCount, Skip = model_.Skip };
        }

        public async Task<IcdViewModel> AddIcd(string clientId_, IcdAddModel model_)
        {
            try
            {
                var entity = model_.ToEntity();
                using var clientDb = apidb.Client(clientId_);
                // The generated key is written back to Idx before the view model is built.
                entity.Idx = await clientDb.InsertAsync(entity);
                return entity.ToViewModel();
            }
            catch (MySqlException ex) when (ex.ErrorCode == MySqlErrorCode.DuplicateKeyEntry)
            {
                throw new WP2ObjectExistsException($"ICD '{model_.Code}' already exists.");
            }
        }

        public async Task<List<InsuranceCompany>> GetInsuranceCompanies(string clientId_)
        {
            using var clientDb = apidb.Client(clientId_);
            // Loads the whole table, unpaged.
            return (await clientDb.GetAllAsync<InsuranceCompany>()).ToList();
        }

        /// <summary>
        /// The new row's key is written back to model_.Idx.
        /// </summary>
        public async Task AddInsuranceCompany(string clientId_, InsuranceCompany model_)
        {
            using var clientDb = apidb.Client(clientId_);
            model_.Idx = await clientDb.InsertAsync(model_);
        }

        public async Task<PagedResponse<SysTest>> PagedGetAllSystests(string clientId_, SyncfusionGridReqModel model_)
        {
            var sb = new StringBuilder(@"
SELECT * FROM `systests` WHERE 1=1
");
            var dp = new DynamicParameters();
            // Search covers ts_visible, ts_code and ts_name; sort covers ts_order, ts_code and
            // ts_name. Rows are returned as stored, with no view model.
            Details.ApplySearch(model_, sb, dp, (field) => field switch { "ts_visible" => new[] { "ts_visible" }, "ts_code" => new[] { "ts_code" }, "ts_name" => new[] { "ts_name" }, _ => null });
            Details.ApplySort(model_, sb, (field) => field switch { "ts_order" => "ts_order", "ts_code" => "ts_code", "ts_name" => "ts_name", _ => null });
            using var clientDb = apidb.Client(clientId_);
            var (rowCount, rows) = await clientDb.QueryAsync_WithRowCount<SysTest>(sb, dp, model_);
            return new PagedResponse<SysTest>() { Result = rows.ToArray(), Count = rowCount, Skip = model_.Skip };
        }

        /// <summary>
        /// The test orders of a sample with their test code and name and their ICD indexes.
        /// </summary>
        public async Task<List<object>> GetTestsForSampleByPk(string clientId_, string samplePk_)
        {
            using var clientDb = apidb.Client(clientId_);
            // Returns one row per order. The inner join leaves out orders whose test is missing
            // from systests. The left join with GROUP_CONCAT gives icdIds as a comma-separated
            // string, or NULL when the order has no ICD. Rows come back as dynamic objects named
            // by the aliases.
            var rows = await clientDb.QueryAsync<dynamic>(@"
SELECT
    o.order_id AS id,
    o.test AS testId,
    t.ts_code AS code,
    t.ts_name AS name,
    o.priority,
    o.status,
    GROUP_CONCAT(oi.icd_idx) AS icdIds
FROM `orders` o
INNER JOIN `systests` t ON t.ts_id = o.test
LEFT JOIN `order_icd` oi ON oi.oid = o.order_id
WHERE o.sample_sid = @samplePk
GROUP BY o.order_id
", new { samplePk = samplePk_ });
            return rows.ToList();
        }

        public async Task<List<TestPriority>> GetTestPriorities(string clientId_)
        {
            using var clientDb = apidb.Client(clientId_);
            return (await clientDb.GetAllAsync<TestPriority>()).ToList();
        }

        public async Task<AoeQuestionViewModel> GetAoeQuestionById(string clientId_, string questionId_)
        {
            using var clientDb = apidb.Client(clientId_);
            // Looks the question up by its key column; GetAsync gives null when no row has that
            // key.
            var row = await clientDb.GetAsync<AoeQuestionEntity>(questionId_);
            return row.ToViewModel();
        }

        public async Task<AoeQuestionViewModel> GetAoeQuestionByUid(string clientId_, long questionUid_)
        {
            using var clientDb = apidb.Client(clientId_);
            // The same lookup by uid, the column that links tests to questions.
            var row = await clientDb.QueryFirstOrDefaultAsync<AoeQuestionEntity>("SELECT * FROM `aoe_questions` WHERE `aoeq_uid` = @uid", new { uid = questionUid_ });
            return row.ToViewModel();
        }

        public async Task<AoeQuestionViewModel> GetAoeQuestionByCode(string clientId_, AoeByCodeArg model_)
        {
            using var clientDb = apidb.Client(clientId_);
            var row = await clientDb.QueryFirstOrDefaultAsync<AoeQuestionEntity>("SELECT * FROM `aoe_questions` WHERE `aoeq_code` = @code", new { code = model_.AoeqCode });
            return row.ToViewModel();
        }

        /// <summary>
        /// The questions linked to a test, each with its required flag.
        /// </summary>
        public async Task<List<object>> GetAoeQuestionsByTestPk(string clientId_, long testId_)
        {
            using var clientDb = apidb.Client(clientId_);
            // Questions are joined on uid, not id; a test with no linked questions gives an empty
            // list.
            var rows = await clientDb.QueryAsync<dynamic>(@"
SELECT
    q.aoeq_id AS id,
    q.aoeq_code AS code,
    q.aoeq_uid AS uid,
    q.aoeq_text AS text,
    q.aoeq_ui AS ui,
    q.aoeq_options AS options,
    tq.aoetq_required AS required
FROM `aoe_test_questions` tq
INNER JOIN `aoe_questions` q ON q.aoeq_uid = tq.aoetq_question_uid
WHERE tq.aoetq_test_id = @testId
", new { testId = testId_ });
            return rows.ToList();
        }

        #endregion

        #region Patients

        /// <summary>
        /// Each given field narrows the search: names and MRN match from their start, the others
        /// exactly.
        /// </summary>
        public async Task<PagedResponse<PatientViewModel>> PagedPatientLookup(string clientId_, PatientLookupReqModel model_)
        {
            var sb = new StringBuilder(@"
SELECT * FROM patient WHERE 1=1
");
            var dp = new DynamicParameters();
            // Adds one AND condition per given value, naming the parameter after the column.
            void Where(string column_, object value_, string op_ = "=")
            {
                // Null values and empty or whitespace strings add no condition, so an empty
                // request lists every patient.
                if (value_ == null || value_ is string s && string.IsNullOrWhiteSpace(s)) return;
                sb.AppendLine($"AND `{column_}` {op_} @{column_}");
                // LIKE values get a trailing %, so lastName "Smi" becomes Patient_lname LIKE
                // 'Smi%'.
                dp.Add("@" + column_, op_ == "LIKE" ? value_ + "%" : value_);
            }
            Where("Patient_mrn", model_.mrn, "LIKE");
            Where("Patient_ssn", model_.ssn);
            Where("Patient_lname", model_.lastName, "LIKE");
            Where("Patient_fname", model_.firstName, "LIKE");
            Where("Patient_initial", model_.initial);
            // Only the date part is compared; a null dob adds no condition.
            Where("Patient_dob", model_.dob?.Date);
            Where("Patient_sex", model_.gender);
            // This lookup takes its sort from the grid model but filters only through the fields
            // above.
            Details.ApplySort(model_, sb, (field) => field switch { "mrn" => "Patient_mrn", "firstName" => "Patient_fname", "lastName" => "Patient_lname", "dob" => "Patient_dob", _ => null });
            using var clientDb = apidb.Client(clientId_);
            var (rowCount, rows) = await clientDb.QueryAsync_WithRowCount<Patient>(sb, dp, model_);
            return new PagedResponse<PatientViewModel>() { Result = rows.Select(r => r.ToViewModel()).ToArray(), Count = rowCount, Skip = model_.Skip };
        }

        #endregion
    }
}
