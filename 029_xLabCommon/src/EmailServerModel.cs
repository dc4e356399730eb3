/*
 * Caches the emailserver table in the static Persistent list and keeps that list in step with
 * writes. ReadPersistent loads every row, notes the newest lastModified, turns rows into DTOs
 * through Init and points each server's device back at it, so the DeviceModel and FacilityModel
 * caches must already be loaded. FromDataRow, ReadEmailServers, Read and MakeCbOptions only search
 * the cache and see nothing before the first load or after Reset. InsertOrUpdate writes to the
 * database, then adds or replaces the cached entry and broadcasts kvPersistent.EmailServers.
 */
using MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Net.Mail;
using System.Xml.Linq;
using prineTia;
using prineTia.Framework;
using xLab.Enums;
using xWidgets;

namespace xLab.Common;

public class EmailServerModel
{
    /// <summary>
    /// Newest lastModified from the last load; MinValue after Reset, while a load runs, and when
    /// the query finds no rows or throws.
    /// </summary>
    private static DateTime DbLastModified = DateTime.MinValue;

    public static List<EmailServerDto> Persistent = new List<EmailServerDto>();

    public EmailServerDto Dto { get; set; }

    public List<EmailServerDto> lDto { get; set; } = new List<EmailServerDto>();

    /// <summary>
    /// Assigns a new list rather than clearing the old one, so lists already handed out keep their
    /// entries.
    /// </summary>
    public static void Reset()
    {
        DbLastModified = DateTime.MinValue;
        Persistent = new List<EmailServerDto>();
    }

    public static List<EmailServerDto> ReadPersistent()
    {
        try
        {
            using (MySqlClientProxy mySqlClientProxy = new MySqlClientProxy())
            {
                EmailServerModel emailServerModel = new EmailServerModel();
                DbLastModified = DateTime.MinValue;
                string qry_ = "SELECT * FROM emailserver";
                DataTable dataTable = mySqlClientProxy.DtQuery(qry_);
                if (dataTable.Rows.Count == 0)
                {
                    return Persistent;
                }

                object obj = dataTable.Compute("MAX(lastModified)", null);
                // MAX over a column holding only nulls yields DBNull, and the current time is used
                // instead.
                DbLastModified = ((obj != DBNull.Value) ? ((DateTime)obj) : DateTime.Now);
                emailServerModel.Init(dataTable);
                foreach (EmailServerDto item in emailServerModel.lDto)
                {
                    // A row whose device_id has no cached device leaves device null, so this line
                    // throws and the catch returns the old cache unchanged.
                    item.device.eMailServer = item;
                }

                Persistent = emailServerModel.lDto;
                return Persistent;
            }
        }
        catch (Exception ex)
        {
            QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "EmailServerModel-Persistent", ex.Message);
            return Persistent;
        }
    }

    public static EmailServerDto FromDataRow(DataRow dr)
    {
        return Persistent.Find((EmailServerDto p) => p.idx == dr.ToInt("idx"));
    }

    /// <summary>
    /// Builds a combo box setup over the cache. Without opts the Select placeholder (idx -2) is the
    /// only extra option; with opts, their idx values become Opts and the list itself goes to
    /// MakeBs, and an opt with a null idx makes .Value throw. A non-empty DisplayMember,
    /// DropDownColumns or headers argument replaces the default, an empty one keeps it.
    /// </summary>
    public static ExCb MakeCbOptions(int? facility, string DisplayMember = "", string DropDownColumns = "", string DropDownColumnsHeaders = "", List<EmailServerDto> opts = null)
    {
        ExCb result = new ExCb
        {
            DisplayMember = "name",
            ValueMember = "idx",
            DropDownColumns = "name,FacilityName,FacilityCity,FacilityState",
            DropDownColumnsHeaders = "Name\r\nFacility\r\nCity\r\nState",
            FacilityCol = "dev_facility",
            FacilityId = facility
        };
        if (opts == null)
        {
            result.Opts = new List<int> { EmailServerDto.Select.idx.Value };
            result.Bs = ModelBs.MakeBs(Persistent, new List<EmailServerDto> { EmailServerDto.Select });
        }
        else
        {
            List<int> list = new List<int>();
            foreach (EmailServerDto opt in opts)
            {
                list.Add(opt.idx.Value);
            }

            result.Opts = list;
            result.Bs = ModelBs.MakeBs(Persistent, opts);
        }

        if (!string.IsNullOrEmpty(DisplayMember))
        {
            result.DisplayMember = DisplayMember;
        }

        if (!string.IsNullOrEmpty(DropDownColumns))
        {
            result.DropDownColumns = DropDownColumns;
        }

        if (!string.IsNullOrEmpty(DropDownColumnsHeaders))
        {
            result.DropDownColumnsHeaders = DropDownColumnsHeaders;
        }

        return result;
    }

    /// <summary>
    /// A null facility returns the cache list itself, not a copy; otherwise FindAll builds a new
    /// list, so facility 3 yields every server whose dev_facility is 3.
    /// </summary>
    public static List<EmailServerDto> ReadEmailServers(int? facility_)
    {
        if (!facility_.HasValue)
        {
            return Persistent;
        }

        return Persistent.FindAll((EmailServerDto p) => p.dev_facility == facility_);
    }

    /// <summary>
    /// Returns the first cached server for the facility; a null facility_ matches servers whose
    /// dev_facility is null, since two null int? values compare equal.
    /// </summary>
    public static EmailServerDto Read(int? facility_)
    {
        return Persistent.Find((EmailServerDto p) => p.dev_facility == facility_);
    }

    /// <summary>
    /// MailMessage.To.Add does the parsing: a malformed address throws FormatException, and null or
    /// empty input throws argument exceptions caught by the second handler, all giving false. Add
    /// also accepts a comma-separated list, so several valid addresses in one string pass.
    /// </summary>
    public static bool ValidEmailAddress(string emailAdd)
    {
        MailMessage mailMessage = new MailMessage();
        try
        {
            mailMessage.To.Add(emailAdd);
        }
        catch (FormatException)
        {
            return false;
        }
        catch (Exception)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Only New and Update act; any other Status leaves the table and cache untouched. Failures are
    /// only logged, so a caller sees them as the DTO keeping its New or Update status.
    /// </summary>
    public static void InsertOrUpdate(EmailServerDto dto_)
    {
        try
        {
            using MySqlClientProxy mySqlClientProxy = new MySqlClientProxy();
            switch (dto_.Status)
            {
                case eStatus.New:
                    {
                        dto_.idx = mySqlClientProxy.Insert(SetQuery(dto_, "Insert Into emailserver ", mySqlClientProxy, fNew: true));
                        // A negative id from Insert counts as failure; throwing skips the cache
                        // update and the Status change.
                        if (dto_.idx < 0)
                        {
                            throw new Exception("Failed to Insert: ");
                        }

                        AddPersistent(dto_);
                        dto_.Status = eStatus.Read;
                        break;
                    }
                case eStatus.Update:
                    {
                        if (!mySqlClientProxy.Update(SetQuery(dto_, "Update emailserver ", mySqlClientProxy, fNew: false)))
                        {
                            throw new Exception("Failed to Delete: ");
                        }

                        UpdatePersistent(dto_);
                        dto_.Status = eStatus.Read;
                        break;
                    }
            }
        }
        catch (Exception ex)
        {
            QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "EmailServerModel-InsertOrUpdate", ex.Message);
        }
    }

    /// <summary>
    /// The table's lastmodified is always set to the current time while the DTO's own lastmodified
    /// stays as it was; only an update gets the Where clause on idx.
    /// </summary>
    private static string SetQuery(EmailServerDto Dto_, string sQuery, MySqlClientProxy dbSQL, bool fNew)
    {
        sQuery = sQuery + " Set device_id = " + dbSQL.SetAndAdd("@Devid", Dto_.device_id, dbSQL);
        sQuery = sQuery + " ,`name` = " + dbSQL.SetAndAdd("@eName", Dto_.name, dbSQL);
        sQuery = sQuery + " ,`server` = " + dbSQL.SetAndAdd("@eServer", Dto_.server, dbSQL);
        sQuery = sQuery + " ,`port` = " + dbSQL.SetAndAdd("@ePort", Dto_.port, dbSQL);
        sQuery = sQuery + " ,username = " + dbSQL.SetAndAdd("@UserName", Dto_.username, dbSQL);
        sQuery = sQuery + " ,password = " + dbSQL.SetAndAdd("@Password", Dto_.password, dbSQL);
        sQuery = sQuery + " ,`ssl` = " + dbSQL.SetAndAdd("@eSsl", Dto_.ssl, dbSQL);
        sQuery = sQuery + " ,emailaddress = " + dbSQL.SetAndAdd("@Email", Dto_.emailaddress, dbSQL);
        sQuery = sQuery + " ,lastmodified = " + dbSQL.SetAndAdd("@xLastModified", DateTime.Now, dbSQL);
        if (!fNew)
        {
            sQuery = sQuery + " Where idx = " + dbSQL.SetAndAdd("@IDX", Dto_.idx, dbSQL);
        }

        return sQuery;
    }

    private static void AddPersistent(EmailServerDto dto_)
    {
        Persistent.Add(dto_);
        PersistentBroadcast.Broadcast(kvPersistent.EmailServers);
    }

    private static void DeletePersistent(EmailServerDto dto_)
    {
        Persistent.Remove(dto_);
        PersistentBroadcast.Broadcast(kvPersistent.EmailServers);
    }

    /// <summary>
    /// Removes the entry with the same idx and appends the updated DTO, so it moves to the end and
    /// AddPersistent broadcasts once. With no match FindIndex gives -1 and RemoveAt throws after
    /// the database row is already updated; InsertOrUpdate's catch then logs it.
    /// </summary>
    private static void UpdatePersistent(EmailServerDto dto_)
    {
        int index = Persistent.FindIndex((EmailServerDto i) => i.idx == dto_.idx);
        Persistent.RemoveAt(index);
        AddPersistent(dto_);
    }
}
