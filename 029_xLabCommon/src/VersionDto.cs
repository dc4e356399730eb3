/*
 * Reads and writes rows of the versions table. VersionType gives the integer codes stored in
 * ver_type, and VersionDto holds one row. VersionModel offers a static Read that returns all rows
 * newest first and a static Insert that writes one dto. Each method opens and disposes its own
 * MySqlClientProxy, so neither needs a model instance.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using prineTia.Framework;
using MySqlClient;


namespace xLab.Common
{
    public class VersionType
    {
        /// <summary>
        /// These codes are stored in ver_type; Database, with value 0, is also the VersionDto
        /// default.
        /// </summary>
        public const int Database = 0;
        public const int Workstation = 1;
        public const int Software = 2;
    }
    public class VersionDto
    {
        public int ver_type { get; set; } = VersionType.Database;
        /// <summary>
        /// Set to the local time when the dto is built, so a dto passed straight to Insert is
        /// stamped with the moment it was created.
        /// </summary>
        public DateTime ver_dt { get; set; } = DateTime.Now;
        public string ver_who { get; set; } = string.Empty;
        public string ver_major { get; set; } = string.Empty;
        public string ver_minor { get; set; } = string.Empty;
        public string ver_build { get; set; } = string.Empty;
        public string ver_revision { get; set; } = string.Empty;
        public string schema_version { get; set; } = string.Empty;
    }
    public class VersionModel
    {
        public VersionDto Dto { get; set; }
        public List<VersionDto> lDto = new List<VersionDto>();


        public static List<VersionDto> Read()
        {
            try
            {
                using (MySqlClientProxy client = new MySqlClientProxy())
                {
                    var model = new VersionModel();
                    // Sorting by ver_dt and then by schema_version puts the latest record at index
                    // 0; rows with the same timestamp are ordered by schema_version.
                    var dt = client.DtQuery(@"Select * from versions Order By ver_dt DESC, schema_version DESC");
                    if (dt.Rows.Count == 0)
                        return new List<VersionDto>();
                    else
                    {
                        foreach (DataRow row in dt.Rows)
                        {

                            model.lDto.Add(new VersionDto
                            {
                                ver_dt = row.DbToDateTime("ver_dt"),
                                ver_who = row.ToDbString("ver_who"),
                                ver_major = row.ToDbString("ver_major"),
                                ver_minor = row.ToDbString("ver_minor"),
                                ver_build = row.ToDbString("ver_build"),
                                ver_revision = row.ToDbString("ver_revision"),
                                ver_type = row.ToInt("ver_type", true).Value,
                                schema_version = row.ToDbString("schema_version"),

                            });
                        }
                    }

                    return model.lDto;
                }
            }
            catch (Exception E)
            {
                throw new System.Exception(E.Message);
            }
        }

        public static void Insert(VersionDto Dto_)
        {
            using (MySqlClientProxy client = new MySqlClientProxy())
            {
                // Uses the INSERT ... SET form with one parameter per column; schema_version is
                // not among the columns set, so it is never written from the dto.
                string sq = "Insert Into versions ";
                sq += " Set ver_dt = " + client.SetAndAdd("@xGUID", Dto_.ver_dt);
                sq += " ,ver_who = " + client.SetAndAdd("@xName", Dto_.ver_who);
                sq += " ,ver_major = " + client.SetAndAdd("@xCode", Dto_.ver_major);
                sq += " ,ver_minor = " + client.SetAndAdd("@xDTcreated", Dto_.ver_minor);
                sq += " ,ver_build = " + client.SetAndAdd("@xLabelPrinter", Dto_.ver_build);
                sq += " ,ver_revision = " + client.SetAndAdd("@xFlags", Dto_.ver_revision);
                sq += " ,ver_type = " + client.SetAndAdd("@xVersionType", Dto_.ver_type);
                client.Insert(sq);
            }
        }
        public VersionModel() { }
        public static VersionModel Create() => new VersionModel();
    }
}
