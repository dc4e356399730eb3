/*
 * Keeps a static cache of parameter rows from the params table. ReadPersistent loads the cache.
 * ReadParams answers lookups from the cache alone, without querying the database.
 * InsertOrReplaceParams writes name/value pairs for one module and facility, then adds or replaces
 * the matching cache entries, broadcasting eParamsPm after each change.
 */
using static MySqlClient.MySqlClientProxy;
using prineTia.Framework;
using xLab.Enums;
using MySqlClient;
using System.Collections.Generic;
using System;
using System.Linq;

namespace xLab.Common
{
	public class PmParmsModel
   {

        public ParamsPmDto Dto { get; set; }

        public static PmParmsModel Create()
        { return new PmParmsModel(); }

        #region Persitent
        public List<ParamsPmDto> lDto = new List<ParamsPmDto>();
        /// <summary>
        /// This list is replaced only when the query returns rows. An empty result leaves the
        /// previous cache in place.
        /// </summary>
        public static List<ParamsPmDto> Persistent = new List<ParamsPmDto>();

        /// <summary>
        /// This is reset to DateTime.MinValue just before the query, and the filter text is built
        /// from that reset value.
        /// </summary>
        private static DateTime DbLastModified = DateTime.MinValue;

        #endregion

        #region Read function
        /// <summary>
        /// On an exception it logs the error and returns a fresh empty list, leaving Persistent
        /// unchanged. Unlike PainManagementModel, no Status is recorded.
        /// </summary>
        public static List<ParamsPmDto> ReadPersistent()
        {

            try
            {
                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {
                    PmParmsModel model = new PmParmsModel();

                    DbLastModified = DateTime.MinValue;

                    var dataTable = dbSQL.DtQuery($@"SELECT *
                    FROM params
    				Where (lastmodified Is NULL OR lastmodified >= '{DbLastModified.ToMySqlDateTimeString()}')
");

                    if (dataTable.Rows.Count > 0)
                    {
                        object lastModifiedObj = dataTable.Compute("MAX(lastmodified)", null);

                        DbLastModified = lastModifiedObj == DBNull.Value ? DateTime.Now : (DateTime)lastModifiedObj;

                        model.Init(dataTable);
                        Persistent = model.lDto.ToList();
                    }
                }
            }
            catch (Exception ex)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "PainManagementModel-Persistent", ex.Message);
                return new List<ParamsPmDto>();
            }
            return Persistent;
        }

        #endregion


        /// <summary>
        /// A null facility matches all facilities of the module; when two facilities share a name,
        /// the later entry's value is kept.
        /// </summary>
        public static xParamDictionary ReadParams(string module, int? facility_ = null)
        {

            // Reads the cache only, so ReadPersistent must have run for any values to appear.
            var params_ = (facility_ == null) ?
                Persistent.FindAll(p => p.module == module) :
                Persistent.FindAll(p => p.module == module && p.facility == facility_);

            var result = new xParamDictionary();
            foreach (var p in params_)
            {
                result[p.name] = p.value;
            }
            return result;
        }



        /// <summary>
        /// Writes every pair in params_: a missing module/name/facility key inserts a row, an
        /// existing one updates its value. Parameters are cleared per pair because one connection
        /// is reused. An exception stops the loop, leaving earlier pairs written and later ones
        /// not; it is logged and false returned, as it is when an update fails.
        /// </summary>
        public static bool InsertOrReplaceParams(xParamDictionary params_, string module, int? facility_ = null)
        {
            try
            {
                var saved = true;
                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {

                    foreach (var keyvalue in params_)
                    {
                        dbSQL.ClearParameters();

                        // Facility must match exactly, so a null facility_ finds only cached rows
                        // whose facility is null.
                        var dto = Persistent.Find(p => p.module == module && p.name == keyvalue.Key && p.facility == facility_);

                        if (dto == null)
                        {
                            dto = new ParamsPmDto()
                            {
                                module = module,
                                name = keyvalue.Key,
                                value = keyvalue.Value,
                                lastmodified = DateTime.Now,
                                facility = facility_
                            };

                            // With fNew set, SetQuery leaves out the WHERE clause. The description
                            // comes from the DTO's String.Empty default.
                            dto.idx = dbSQL.Insert(SetQuery(dto, dbSQL, $@"Insert Into params ", true));
                            // This exception is caught below, so the method returns false and the
                            // remaining pairs are skipped.
                            if (dto.idx < 0) throw new Exception("Insert Failed for PMParams" + module + ", " + keyvalue.Key + ", " + keyvalue.Value);
                            dto.Status = eStatus.Ok;
                            AddPersistent(dto);

                        }
                        else
                        {
                            // The cached DTO is changed in place before the update, so a failed
                            // Update still leaves the new value and time in the cache while saved
                            // becomes false.
                            dto.value = keyvalue.Value;
                            dto.lastmodified = DateTime.Now;
                            if (dbSQL.Update(SetQuery(dto, dbSQL, $@"Update params ")))
                            {
                                dto.Status = eStatus.Ok;
                                UpdatePersistent(dto);
                            }
                            else saved = false;
                        }
                    }
                }
                return saved;
            }
            catch (Exception ex)
            { QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "PainManagementModel-InsertOrUpdate", ex.Message); return false; }
        }

        /// <summary>
        /// Builds the same SET form as in PainManagementModel, with one named parameter per column,
        /// and adds a WHERE on idx only for updates.
        /// </summary>
        private static string SetQuery(ParamsPmDto Dto, MySqlClientProxy dbSQL, string query, bool fNew = false)
        {

            query += " Set module = " + dbSQL.SetAndAdd("@Module", Dto.module);
            query += " ,name =  " + dbSQL.SetAndAdd("@Name", Dto.name);
            query += " ,value =  " + dbSQL.SetAndAdd("@Value", Dto.value);
            query += " ,description =  " + dbSQL.SetAndAdd("@Desc", Dto.description);
            query += " ,facility =  " + dbSQL.SetAndAdd("@Facility", Dto.facility);
            query += " ,lastmodified =  " + dbSQL.SetAndAdd("@LastModified", Dto.lastmodified);

            if (!fNew) query += " Where idx = " + dbSQL.SetAndAdd("@IDX", Dto.idx);
            return query;
        }

        #region Persistent Operations


        private static void AddPersistent(ParamsPmDto dto_)
        {
            Persistent.Add(dto_);
            PersistentBroadcast.Broadcast(prineTia.Framework.kvPersistent.eParamsPm);
        }

        private static void DeletePersistent(ParamsPmDto dto_)
        {
            Persistent.Remove(dto_);
            PersistentBroadcast.Broadcast(prineTia.Framework.kvPersistent.eParamsPm);
        }

        /// <summary>
        /// Moves the entry to the end of the list. RemoveAt throws on the -1 that FindIndex returns
        /// for an absent idx, but InsertOrReplaceParams passes only DTOs it found in Persistent.
        /// </summary>
        private static void UpdatePersistent(ParamsPmDto dto_)
        {
            int index = Persistent.FindIndex(i => i.idx == dto_.idx);
            Persistent.RemoveAt(index);
            AddPersistent(dto_);
        }


        #endregion

    }
}
