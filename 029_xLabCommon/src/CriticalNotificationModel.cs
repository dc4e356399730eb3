namespace xLab.Common {
    using System;
    using System.Collections.Generic;
    using prineTia.Framework;
    using xLab.Enums;

    /// <summary>
    /// Table Model Class for Module 'criticalnotification' implementing its tables
    /// </summary>
    public class CriticalNotificationModel {

        #region Properties 
        /// <summary>
        /// Gets or sets the critical notification object.
        /// </summary>
        /// <value>
        /// The critical notification dto object.
        /// </value>
        public CriticalNotificationDto Dto { get; set; }
        #endregion

        #region Fields
        /// <summary>
        /// Every read appends its parent rows here through Init, and each read method builds a
        /// fresh model, so the list starts empty on each call.
        /// </summary>
        public List<CriticalNotificationDto> lDto = new List<CriticalNotificationDto>();
        #endregion

        #region Methods

        /// <summary>
        /// Reads the first critical notification record for a location and facility, with its phone and email entries
        /// </summary>
        public static CriticalNotificationDto ReadByLocation(int? location_, int? facility_) {
            // Any failure is logged and swallowed, so callers never see an exception from this
            // method.
            try {
                using (var libConn = new MySqlClient.MySqlClientProxy()) {
                    var model = new CriticalNotificationModel();

                    //1 ------------------------------------------------------------------------------------
                    //Read parent object settings 
                    var query = $@"
Select 
* 
FROM criticalnotification
WHERE
    locationref = {location_?.ToString() ?? "NULL"}
AND
    facility = {facility_?.ToString() ?? "NULL"}
";

                    // Both ids are written straight into the SQL text, so a null id renders as
                    // NULL and matches no row.
                    var data = libConn.DtQuery(query);
                    model.Init(data);

                    // Each parent costs two extra queries on the same connection, one for phones
                    // and one for emails, so N parents means 2N+1 round trips.
                    foreach (var item in model.lDto) {
                        data = libConn.DtQuery($@"
SELECT
*
FROM criticalnotifyphone
WHERE
    np_cnidx = {item.cn_idx}
");
                        item.phonenumbers = model.InitPhone(data);

                        data = libConn.DtQuery($@"
SELECT
*
FROM criticalnotifyemail
WHERE
    ne_cnidx = {item.cn_idx}
");

                        item.emailaddress = model.InitEmail(data);
                    }
                    // With no match the result is null, as it is on a database failure.
                    if (model.lDto.Count == 0) return null;
                    return model.lDto[0];
                }
            }
            catch (Exception ex) {
                // The log tag here differs from the one used by the other read methods.
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "CustomReport-ReadPersistent", ex.Message);
                return null;
            }//catch
        }

        /// <summary>
        /// Reads all critical notification records from criticalnotification tables
        /// </summary>
        public static List<CriticalNotificationDto> Read(FacilityDto dto_) {
            try {
                using (var libConn = new MySqlClient.MySqlClientProxy()) {
                    var model = new CriticalNotificationModel();

                    //1 ------------------------------------------------------------------------------------
                    //Read parent object settings 
                    var query = $@"
Select 
* 
FROM criticalnotification
";

                    // The list always starts with the facility's own fid, so the IN clause is
                    // never empty even when it has no client facilities.
                    string facilitySql = $"WHERE facility IN({dto_.fid}";

                    foreach (var facility in dto_.facilityToClient) {
                        // Example: fid 3 with clients 7 and 9 gives "WHERE facility IN(3,7,9)".
                        facilitySql = $"{facilitySql},{facility.client}";
                    }
                    facilitySql += ")";
                    // The WHERE clause goes after the base query on a new line, because the base
                    // query ends without one.
                    query = $"{query}\r\n{facilitySql}";

                    var data = libConn.DtQuery(query);
                    model.Init(data);

                    foreach (var item in model.lDto) {
                        data = libConn.DtQuery($@"
SELECT
*
FROM criticalnotifyphone
WHERE
    np_cnidx = {item.cn_idx}
");
                        item.phonenumbers = model.InitPhone(data);

                        data = libConn.DtQuery($@"
SELECT
*
FROM criticalnotifyemail
WHERE
    ne_cnidx = {item.cn_idx}
");

                        item.emailaddress = model.InitEmail(data);
                    }

                    // Parents come back in database order, each with its child lists filled in.
                    return model.lDto;
                }
            }
            catch(Exception ex) {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "CriticalNotification-Read", ex.Message);
                // On failure the caller gets an empty list, which looks the same as having no
                // records.
                return new List<CriticalNotificationDto>();
            }//catch
        }

        /// <summary>
        /// Reads all critical notification records of a facility and their child tables
        /// </summary>
        public static List<CriticalNotificationDto> Read(int? facility_) {
            try {
                using (var libConn = new MySqlClient.MySqlClientProxy()) {
                    var model = new CriticalNotificationModel();

                    //1 ------------------------------------------------------------------------------------
                    //Read parent object settings 
                    var query = $@"
Select 
* 
FROM criticalnotification
WHERE
    facility = {facility_?.ToString() ?? "NULL"}
";

                    var data = libConn.DtQuery(query);
                    model.Init(data);

                    foreach (var item in model.lDto) {
                        data = libConn.DtQuery($@"
SELECT
*
FROM criticalnotifyphone
WHERE
    np_cnidx = {item.cn_idx}
");
                        item.phonenumbers = model.InitPhone(data);

                        data = libConn.DtQuery($@"
SELECT
*
FROM criticalnotifyemail
WHERE
    ne_cnidx = {item.cn_idx}
");

                        item.emailaddress = model.InitEmail(data);
                    }
                    return model.lDto;
                }
            }
            catch (Exception ex) {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "CriticalNotification-Read", ex.Message);
                return new List<CriticalNotificationDto>();
            }//catch
        }

        /// <summary>
        /// Inserts or updates the critical notification data with its phone and email entries.
        /// </summary>
        /// <returns>
        /// True if Insert/Update Succeeds else False
        /// </returns>
        public static bool InsertOrUpdate(CriticalNotificationDto dto_) {
            // The same connection is passed to every child insert or update, so each statement
            // reuses it.
            try {
                using (var dbSQL = new MySqlClient.MySqlClientProxy()) {
                    // Any status other than NEW or UPDATED writes nothing and still returns true.
                    switch (dto_.Status) {
                        //new
                        case eStatus.NEW:
                            // The new parent key must be set before the loops below, because every
                            // child row is stamped with it.
                            dto_.cn_idx = dbSQL.Insert(SetQuery(dto_, dbSQL, "Insert Into criticalnotification ", true));
                            // Only a negative key counts as failure here, while the child inserts
                            // reject anything below 1.
                            if (dto_.cn_idx < 0) throw new Exception("Failed to Insert CriticalCallEdit: ");

                            // The status is set to CURRENT before the children are written, so a
                            // child failure after this point still leaves the parent marked as
                            // saved.
                            dto_.Status = eStatus.CURRENT;

                            foreach (var phone in dto_.phonenumbers)
                            {
                                phone.np_cnidx = dto_.cn_idx;
                                // The boolean result is ignored, so a failed phone or email row
                                // does not make this method return false.
                                InsertOrUpdatePhone(phone, dbSQL);
                            }

                            foreach (var email in dto_.emailaddress)
                            {
                                email.ne_cnidx = dto_.cn_idx;
                                InsertOrUpdateEmail(email, dbSQL);
                            }

                            break;

                        //update
                        case eStatus.UPDATED:
                            // Children are re-stamped with the parent key even on update, so rows
                            // moved from another parent get reattached here.
                            if (!dbSQL.Update(SetQuery(dto_, dbSQL, "Update criticalnotification ", false)))
                                throw new Exception("Failed to Update CriticalCallEdit:");

                            dto_.Status = eStatus.CURRENT;

                            foreach (var phone in dto_.phonenumbers)
                            {
                                phone.np_cnidx = dto_.cn_idx;
                                InsertOrUpdatePhone(phone, dbSQL);
                            }

                            foreach (var email in dto_.emailaddress)
                            {
                                email.ne_cnidx = dto_.cn_idx;
                                InsertOrUpdateEmail(email, dbSQL);
                            }

                            break;
                    }
                }
                return true;
            }
            catch (Exception ex) {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "customReport-InsertOrUpdate", ex.Message);
                return false;
            }//catch
        }

        /// <summary>
        /// Inserts or updates the critical notification phone data in the notification phone table.
        /// </summary>
        /// <returns>
        /// True if Insert/Update Succeeds else False
        /// </returns>
        static bool InsertOrUpdatePhone(CriticalPhoneDto Dto_, MySqlClient.MySqlClientProxy dbSQL)
        {
            switch (Dto_.Status)
            {
                //new
                case eStatus.NEW:
                    Dto_.np_idx = dbSQL.Insert(SetPhoneQuery(Dto_, dbSQL, "INSERT INTO criticalnotifyphone ", true));
                    // A failed insert leaves the status at NEW, so the next save tries the insert
                    // again.
                    if (Dto_.np_idx < 1) return false;
                    Dto_.Status = eStatus.CURRENT;
                    break;

                //update
                case eStatus.UPDATED:
                    if (!dbSQL.Update(SetPhoneQuery(Dto_, dbSQL, "UPDATE criticalnotifyphone", false)))
                        return false;
                    // Unlike the insert branch, a successful update does not reset the status to
                    // CURRENT.
                    break;
            }

            return true;
        }

        /// <summary>
        /// Builds the insert or update query for the notification phone table.
        /// </summary>
        /// <returns>
        /// The query string
        /// </returns>
        static string SetPhoneQuery(CriticalPhoneDto Dto_, MySqlClient.MySqlClientProxy dbSQL, string qString_, bool fNew)
        {
            // Parameters are cleared first because the connection is shared, and values left from
            // the previous statement would otherwise carry over.
            dbSQL.ClearParameters();

            // The "INSERT ... SET" form lets one builder serve both insert and update; only the
            // WHERE clause differs.
            qString_ = qString_ + " Set priority = " + dbSQL.SetAndAdd("@Priority", Dto_.priority, dbSQL);
            qString_ = qString_ + " ,phone =  " + dbSQL.SetAndAdd("@Phone", Dto_.phone, dbSQL);
            qString_ = qString_ + " ,np_cnidx =  " + dbSQL.SetAndAdd("@CN_IDX", Dto_.np_cnidx, dbSQL);  
            qString_ = qString_ + " ,enabled =  " + dbSQL.SetAndAdd("@Enabled", Dto_.enabled, dbSQL);

            // Without the WHERE clause the update statement would touch every row in the table.
            if (!fNew) qString_ = qString_ + " Where np_idx = " + dbSQL.SetAndAdd("@IDX", Dto_.np_idx, dbSQL);

            return qString_;
        }

        /// <summary>
        /// Inserts or updates the critical notification email data in the notification email table.
        /// </summary>
        /// <returns>
        /// True if Insert/Update Succeeds else False
        /// </returns>
        static bool InsertOrUpdateEmail(CriticalEmailDto Dto_, MySqlClient.MySqlClientProxy dbSQL)
        {
            switch (Dto_.Status)
            {
                //new
                case eStatus.NEW:
                    Dto_.ne_idx = dbSQL.Insert(SetEmailQuery(Dto_, dbSQL, "INSERT INTO criticalnotifyemail ", true));
                    // A failed insert leaves the status at NEW, so it is retried on the next save.
                    if (Dto_.ne_idx < 1) return false;
                    Dto_.Status = eStatus.CURRENT;
                    break;

                //update
                case eStatus.UPDATED:
                    if (!dbSQL.Update(SetEmailQuery(Dto_, dbSQL, "UPDATE criticalnotifyemail", false)))
                        return false;
                    break;
            }

            return true;
        }

        /// <summary>
        /// Builds the insert or update query for the notification email table.
        /// </summary>
        /// <returns>
        /// The query string
        /// </returns>
        static string SetEmailQuery(CriticalEmailDto Dto_, MySqlClient.MySqlClientProxy dbSQL, string qString_, bool fNew)
        {
            dbSQL.ClearParameters();

            qString_ = qString_ + " Set email = " + dbSQL.SetAndAdd("@Email", Dto_.email, dbSQL);
            // The password is written as it is held in the Dto.
            qString_ = qString_ + " ,password =  " + dbSQL.SetAndAdd("@Password", Dto_.password, dbSQL);
            qString_ = qString_ + " ,ne_cnidx =  " + dbSQL.SetAndAdd("@CN_IDX", Dto_.ne_cnidx, dbSQL);
            qString_ = qString_ + " ,enabled =  " + dbSQL.SetAndAdd("@Enabled", Dto_.enabled, dbSQL);

            if (!fNew) qString_ = qString_ + " Where ne_idx = " + dbSQL.SetAndAdd("@IDX", Dto_.ne_idx, dbSQL);

            return qString_;
        }


        /// <summary>
        /// Builds the insert or update query for the criticalnotification table.
        /// </summary>
        /// <returns>
        /// The query string
        /// </returns>
        static string SetQuery(CriticalNotificationDto Dto_, MySqlClient.MySqlClientProxy dbSQL, string qString_, bool fNew) {
            // Parameters are cleared for the same reason as in the child builders, since the
            // connection is shared.
            dbSQL.ClearParameters();

            qString_ = qString_ + " Set name = " + dbSQL.SetAndAdd("@Name", Dto_.name, dbSQL);
            qString_ = qString_ + " ,facility =  " + dbSQL.SetAndAdd("@Facility", Dto_.facility, dbSQL);
            qString_ = qString_ + " ,locationref =  " + dbSQL.SetAndAdd("@Reflocation", Dto_.locationref, dbSQL);
            qString_ = qString_ + " ,enabled =  " + dbSQL.SetAndAdd("@Enabled", Dto_.enabled, dbSQL);
            qString_ = qString_ + " ,allowconfirm =  " + dbSQL.SetAndAdd("@AllowConf", Dto_.allowconfirm, dbSQL);

            // The WHERE clause is appended only for updates, keyed on cn_idx.
            if (!fNew) qString_ = qString_ + " Where cn_idx = " + dbSQL.SetAndAdd("@IDX", Dto_.cn_idx, dbSQL);

            return qString_;
        }

        public static CriticalNotificationModel Create() {

            return new CriticalNotificationModel();
        }

        #endregion
    }
}
