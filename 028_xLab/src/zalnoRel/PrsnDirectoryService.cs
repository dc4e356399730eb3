/*
 * Reads and writes four linked SQL Server tables, PRSN, PRFR, PRFRVD and PRDSPV, and loads id and
 * name lookup lists from FRPD, SPDL, SPVDMK and SPVDPR. Every add and update first passes the
 * caller's item through a Normalize method, which validates it and returns a trimmed new copy. It
 * then opens a fresh connection, runs an Ensure…Unique count query on that connection and executes
 * one parameterized statement. A SqlException that ReferenceDirectorySqlHelpers classifies as a
 * duplicate on a named index becomes the same InvalidOperationException the pre-check raises.
 * Deletes return a DirectoryDeleteResult carrying a warning instead of throwing when other rows
 * still reference the target, and the class declares no fields, so calls share no state.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace ZALNOREL
{
    /// <summary>
    /// The class declares no fields, and every private member is static, so the public methods
    /// depend only on their arguments and on the database contents.
    /// </summary>
    internal sealed class PrsnDirectoryService
    {
        /// <summary>
        /// Returns the identity of the new PRDSPV row, which the trailing SELECT
        /// CAST(SCOPE_IDENTITY() AS int) reads back from the INSERT in the same batch. Validation
        /// failures and duplicates reach the caller as InvalidOperationException, and no row is
        /// written in either case.
        /// </summary>
        public int AddPrdspvItem(PrdspvDirectoryItem item)
        {
            // From here on only the normalized copy is used, so the stored StampCode is trimmed
            // and blank Notes are stored as null rather than as the caller's raw text.
            PrdspvDirectoryItem prepared = NormalizePrdspvItem(item);

            using (SqlConnection connection = ReferenceDirectorySqlHelpers.CreateConnection())
            using (SqlCommand command = new SqlCommand(@"
INSERT INTO dbo.PRDSPV
(
    IDPRFR,
    IDSPVDMK,
    SHFKL,
    DTPLKL,
    DISV
)
VALUES
(
    @EmploymentId,
    @StampTypeId,
    @StampCode,
    @ReceivedOn,
    @Notes
);

SELECT CAST(SCOPE_IDENTITY() AS int);", connection))
            {
                connection.Open();
                // The connection is opened first because EnsurePrdspvIsUnique runs its COUNT on
                // this same connection. A null excludeId makes the check count every existing row
                // with this employment and stamp type, which is what an insert needs.
                EnsurePrdspvIsUnique(connection, prepared.EmploymentId, prepared.StampTypeId, null);

                // Sixty seconds, the value set on every command created in this class.
                command.CommandTimeout = 60;
                command.Parameters.Add("@EmploymentId", System.Data.SqlDbType.Int).Value = prepared.EmploymentId;
                command.Parameters.Add("@StampTypeId", System.Data.SqlDbType.Int).Value = prepared.StampTypeId;
                // The size 20 equals the limit NormalizePrdspvItem enforces on StampCode, so any
                // code that passed validation fits the parameter.
                command.Parameters.Add("@StampCode", System.Data.SqlDbType.VarChar, 20).Value = prepared.StampCode;
                ReferenceDirectorySqlHelpers.AddNullableDateTimeParameter(command, "@ReceivedOn", prepared.ReceivedOn);
                ReferenceDirectorySqlHelpers.AddNullableStringParameter(command, "@Notes", System.Data.SqlDbType.VarChar, 200, prepared.Notes);

                try
                {
                    // ExecuteScalar returns the first column of the first row, here the
                    // SCOPE_IDENTITY value cast to int by the SQL, and Convert.ToInt32 unboxes it.
                    return Convert.ToInt32(command.ExecuteScalar());
                }
                catch (SqlException ex) when (ReferenceDirectorySqlHelpers.IsDuplicateViolation(ex, "XA1_PRFR_SPVDMK"))
                {
                    // Reached when the INSERT itself hits the XA1_PRFR_SPVDMK index, for example
                    // when another session adds the same employment and stamp type after the
                    // pre-check ran. The caller gets the same message either way.
                    throw CreatePrdspvDuplicateException();
                }
            }
        }

        /// <summary>
        /// Inserts a PRFR row and returns its new identity. Two pre-checks guard it: one for the
        /// person and organization pair and one for the GUID. Matching catch blocks translate
        /// violations of the two named indexes into the same messages.
        /// </summary>
        public int AddPrfrItem(PrfrDirectoryItem item)
        {
            PrfrDirectoryItem prepared = NormalizePrfrItem(item);

            using (SqlConnection connection = ReferenceDirectorySqlHelpers.CreateConnection())
            using (SqlCommand command = new SqlCommand(@"
INSERT INTO dbo.PRFR
(
    IDFRPD,
    IDPRSN,
    IDSPDL,
    DTPRM,
    DTYVL,
    DTDLJ,
    DTPLP,
    DTPOT,
    DTOPOT,
    DTBOT,
    DTOBOT,
    TABNN,
    PRFRGUID,
    PRFRPIN,
    DTPIN,
    ISAUTHPIN
)
VALUES
(
    @OrganizationId,
    @PersonId,
    @PositionId,
    @HireDate,
    @DismissalDate,
    @PositionStartDate,
    @QualificationPlanDate,
    @LastVacationStartDate,
    @LastVacationEndDate,
    @NextVacationStartDate,
    @NextVacationEndDate,
    @PersonnelNumber,
    @Guid,
    @PinHash,
    @PinChangedAt,
    @IsPinAuth
);

SELECT CAST(SCOPE_IDENTITY() AS int);", connection))
            {
                connection.Open();
                // The pair check runs before the GUID check and the first conflict throws, so an
                // item that clashes on both reports the pair. The GUID check does nothing when
                // Guid is null, which NormalizePrfrItem produces for blank input.
                EnsurePrfrPairIsUnique(connection, prepared.PersonId, prepared.OrganizationId, null);
                EnsurePrfrGuidIsUnique(connection, prepared.Guid, null);

                command.CommandTimeout = 60;
                // PopulatePrfrCommand adds every parameter in the VALUES list. UpdatePrfrItem
                // reuses it and adds @Id itself, so the names used here must match both SQL texts.
                PopulatePrfrCommand(command, prepared);

                try
                {
                    return Convert.ToInt32(command.ExecuteScalar());
                }
                catch (SqlException ex) when (ReferenceDirectorySqlHelpers.IsDuplicateViolation(ex, "IX_PRFR_IDFRPD_IDPRSN"))
                {
                    // A pair that slipped past the pre-check, for instance one inserted
                    // concurrently, is caught through its index name and reported with the
                    // pre-check's message.
                    throw CreatePrfrDuplicatePairException();
                }
                catch (SqlException ex) when (ReferenceDirectorySqlHelpers.IsDuplicateViolation(ex, "IX_PRFR_PRFRGUID"))
                {
                    // The message quotes the normalized, trimmed GUID rather than the caller's
                    // original string.
                    throw CreatePrfrDuplicateGuidException(prepared.Guid);
                }
            }
        }

        /// <summary>
        /// Inserts a PRFRVD link between a PRFR record and an SPVDPR entry and returns its
        /// identity. At most one link per pair is allowed, enforced both by EnsurePrfrvdIsUnique
        /// and by the IX_PRFRVD_IDPRFR_IDSPVDPR index catch.
        /// </summary>
        public int AddPrfrvdItem(PrfrvdDirectoryItem item)
        {
            PrfrvdDirectoryItem prepared = NormalizePrfrvdItem(item);

            using (SqlConnection connection = ReferenceDirectorySqlHelpers.CreateConnection())
            using (SqlCommand command = new SqlCommand(@"
INSERT INTO dbo.PRFRVD
(
    IDPRFR,
    IDSPVDPR
)
VALUES
(
    @EmploymentId,
    @ActivityId
);

SELECT CAST(SCOPE_IDENTITY() AS int);", connection))
            {
                connection.Open();
                // With excludeId null, any existing link for this EmploymentId and ActivityId
                // counts as a duplicate.
                EnsurePrfrvdIsUnique(connection, prepared.EmploymentId, prepared.ActivityId, null);

                command.CommandTimeout = 60;
                command.Parameters.Add("@EmploymentId", System.Data.SqlDbType.Int).Value = prepared.EmploymentId;
                command.Parameters.Add("@ActivityId", System.Data.SqlDbType.Int).Value = prepared.ActivityId;

                try
                {
                    return Convert.ToInt32(command.ExecuteScalar());
                }
                catch (SqlException ex) when (ReferenceDirectorySqlHelpers.IsDuplicateViolation(ex, "IX_PRFRVD_IDPRFR_IDSPVDPR"))
                {
                    throw CreatePrfrvdDuplicateException();
                }
            }
        }

        /// <summary>
        /// Inserts a PRSN row and returns its identity. FullName with ExternalId must be unique,
        /// and so must a non-blank Guid; each rule has a pre-check and an index catch that share
        /// one message factory.
        /// </summary>
        public int AddPrsnItem(PrsnDirectoryItem item)
        {
            PrsnDirectoryItem prepared = NormalizePrsnItem(item);

            using (SqlConnection connection = ReferenceDirectorySqlHelpers.CreateConnection())
            using (SqlCommand command = new SqlCommand(@"
INSERT INTO dbo.PRSN
(
    PRFIO,
    PRFM,
    PRNM,
    PROT,
    TEL,
    EMAIL,
    DSPRSN,
    GUIDPRSN,
    PRDPID
)
VALUES
(
    @FullName,
    @LastName,
    @FirstName,
    @Patronymic,
    @Phone,
    @Email,
    @Notes,
    @Guid,
    @ExternalId
);

SELECT CAST(SCOPE_IDENTITY() AS int);", connection))
            {
                connection.Open();
                // The full name check treats two NULL external ids as equal, so a second person
                // with the same FullName and no ExternalId is rejected. The GUID check is skipped
                // when Guid is null.
                EnsurePrsnFullNameAndExternalIdUnique(connection, prepared.FullName, prepared.ExternalId, null);
                EnsurePrsnGuidIsUnique(connection, prepared.Guid, null);

                command.CommandTimeout = 60;
                PopulatePrsnCommand(command, prepared);

                try
                {
                    return Convert.ToInt32(command.ExecuteScalar());
                }
                catch (SqlException ex) when (ReferenceDirectorySqlHelpers.IsDuplicateViolation(ex, "IX_PRSN_PRFIO_PRDPID"))
                {
                    // The message variant depends on whether ExternalId is blank; see
                    // CreatePrsnDuplicateFullNameException.
                    throw CreatePrsnDuplicateFullNameException(prepared.FullName, prepared.ExternalId);
                }
                catch (SqlException ex) when (ReferenceDirectorySqlHelpers.IsDuplicateViolation(ex, "IX_PRSN_GUIDPRSN"))
                {
                    throw CreatePrsnDuplicateGuidException(prepared.Guid);
                }
            }
        }

        /// <summary>
        /// Unlike the other deletes, this one runs no blocker scan first. A row that is still
        /// referenced is detected only through SQL error 547 and reported as IsDeleted false with a
        /// warning.
        /// </summary>
        public DirectoryDeleteResult DeletePrdspvItem(int id)
        {
            // An id of zero or less is rejected before any connection is opened.
            if (id <= 0)
            {
                throw new InvalidOperationException("Не выбрана запись PRDSPV для удаления.");
            }

            try
            {
                using (SqlConnection connection = ReferenceDirectorySqlHelpers.CreateConnection())
                using (SqlCommand command = new SqlCommand(@"
DELETE FROM dbo.PRDSPV
WHERE IDPRDSPV = @Id;

SELECT @@ROWCOUNT;", connection))
                {
                    connection.Open();
                    command.CommandTimeout = 60;
                    command.Parameters.Add("@Id", System.Data.SqlDbType.Int).Value = id;

                    // @@ROWCOUNT after the DELETE gives the number of rows removed: 1 when the id
                    // existed, 0 when it did not. The zero case throws an
                    // InvalidOperationException, which the 547 filter below does not catch, so it
                    // reaches the caller instead of becoming a warning.
                    int affectedRows = Convert.ToInt32(command.ExecuteScalar());
                    if (affectedRows == 0)
                    {
                        throw new InvalidOperationException("Запись PRDSPV для удаления не найдена.");
                    }

                    return new DirectoryDeleteResult
                    {
                        IsDeleted = true
                    };
                }
            }
            catch (SqlException ex) when (ex.Number == 547)
            {
                // Error 547 is SQL Server's constraint conflict error, raised when another row
                // still references this one. The warning text is built from the exception and
                // returned, not thrown.
                return new DirectoryDeleteResult
                {
                    IsDeleted = false,
                    WarningMessage = ReferenceDirectorySqlHelpers.CreateDeleteBlockedMessage("PRDSPV", ex)
                };
            }
        }

        /// <summary>
        /// Deletes a PRFR row only when nothing references it. Blockers come from the shared
        /// foreign key scan plus a direct count of PRDSPV rows. If any are found, a warning result
        /// is returned and no DELETE runs.
        /// </summary>
        public DirectoryDeleteResult DeletePrfrItem(int id)
        {
            if (id <= 0)
            {
                throw new InvalidOperationException("Не выбрана запись PRFR для удаления.");
            }

            try
            {
                using (SqlConnection connection = ReferenceDirectorySqlHelpers.CreateConnection())
                {
                    connection.Open();

                    // The helper returns a List rather than a read-only list, which matters
                    // because the PRDSPV count below may append to it.
                    List<DeleteBlockerInfo> blockers = ReferenceDirectorySqlHelpers.LoadDeleteBlockersFromForeignKeys(connection, "PRFR", id, null);
                    using (SqlCommand prdspvCommand = new SqlCommand(@"
SELECT COUNT(1)
FROM dbo.PRDSPV
WHERE IDPRFR = @Id;", connection))
                    {
                        prdspvCommand.CommandTimeout = 60;
                        prdspvCommand.Parameters.Add("@Id", System.Data.SqlDbType.Int).Value = id;

                        // PRDSPV rows whose IDPRFR equals this id are counted separately and added
                        // as one blocker with that count. For example, three stamp rows give
                        // RowCount 3 and TableName "PRDSPV".
                        int prdspvRowCount = Convert.ToInt32(prdspvCommand.ExecuteScalar());
                        if (prdspvRowCount > 0)
                        {
                            blockers.Add(new DeleteBlockerInfo
                            {
                                RowCount = prdspvRowCount,
                                TableName = "PRDSPV"
                            });
                        }
                    }

                    // Any blocker, from either source, stops the delete. The warning is built from
                    // the whole list so the user sees every referencing table.
                    if (blockers.Count > 0)
                    {
                        return new DirectoryDeleteResult
                        {
                            IsDeleted = false,
                            WarningMessage = ReferenceDirectorySqlHelpers.CreateDeleteBlockedMessage("PRFR", blockers)
                        };
                    }

                    // The DELETE reuses the already open connection. A reference created between
                    // the blocker scan and this statement still raises error 547, which the outer
                    // catch turns into the same kind of warning.
                    using (SqlCommand command = new SqlCommand(@"
DELETE FROM dbo.PRFR
WHERE IDPRFR = @Id;

SELECT @@ROWCOUNT;", connection))
                    {
                        command.CommandTimeout = 60;
                        command.Parameters.Add("@Id", System.Data.SqlDbType.Int).Value = id;

                        int affectedRows = Convert.ToInt32(command.ExecuteScalar());
                        if (affectedRows == 0)
                        {
                            // Zero rows means the id vanished or never existed. This exception
                            // passes through the 547 filter to the caller.
                            throw new InvalidOperationException("Запись PRFR для удаления не найдена.");
                        }
                    }

                    return new DirectoryDeleteResult
                    {
                        IsDeleted = true
                    };
                }
            }
            catch (SqlException ex) when (ex.Number == 547)
            {
                return new DirectoryDeleteResult
                {
                    IsDeleted = false,
                    WarningMessage = ReferenceDirectorySqlHelpers.CreateDeleteBlockedMessage("PRFR", ex)
                };
            }
        }

        /// <summary>
        /// Same flow as DeletePrsnItem: reject ids below 1, scan foreign key blockers, return a
        /// warning if any exist, otherwise delete and require exactly one affected row.
        /// </summary>
        public DirectoryDeleteResult DeletePrfrvdItem(int id)
        {
            if (id <= 0)
            {
                throw new InvalidOperationException("Не выбрана запись PRFRVD для удаления.");
            }

            try
            {
                using (SqlConnection connection = ReferenceDirectorySqlHelpers.CreateConnection())
                {
                    connection.Open();

                    // Only the foreign key scan is consulted here; there is no extra direct count
                    // as in DeletePrfrItem.
                    List<DeleteBlockerInfo> blockers = ReferenceDirectorySqlHelpers.LoadDeleteBlockersFromForeignKeys(connection, "PRFRVD", id, null);
                    if (blockers.Count > 0)
                    {
                        return new DirectoryDeleteResult
                        {
                            IsDeleted = false,
                            WarningMessage = ReferenceDirectorySqlHelpers.CreateDeleteBlockedMessage("PRFRVD", blockers)
                        };
                    }

                    using (SqlCommand command = new SqlCommand(@"
DELETE FROM dbo.PRFRVD
WHERE IDPRFRVD = @Id;

SELECT @@ROWCOUNT;", connection))
                    {
                        command.CommandTimeout = 60;
                        command.Parameters.Add("@Id", System.Data.SqlDbType.Int).Value = id;

                        int affectedRows = Convert.ToInt32(command.ExecuteScalar());
                        if (affectedRows == 0)
                        {
                            throw new InvalidOperationException("Запись PRFRVD для удаления не найдена.");
                        }
                    }

                    return new DirectoryDeleteResult
                    {
                        IsDeleted = true
                    };
                }
            }
            catch (SqlException ex) when (ex.Number == 547)
            {
                return new DirectoryDeleteResult
                {
                    IsDeleted = false,
                    WarningMessage = ReferenceDirectorySqlHelpers.CreateDeleteBlockedMessage("PRFRVD", ex)
                };
            }
        }

        /// <summary>
        /// Deletes a PRSN row after the foreign key scan finds no referencing rows. A missing id
        /// throws, while references found at scan time or at DELETE time produce IsDeleted false
        /// with a warning.
        /// </summary>
        public DirectoryDeleteResult DeletePrsnItem(int id)
        {
            if (id <= 0)
            {
                throw new InvalidOperationException("Не выбрана запись PRSN для удаления.");
            }

            try
            {
                using (SqlConnection connection = ReferenceDirectorySqlHelpers.CreateConnection())
                {
                    connection.Open();

                    // Any PRFR rows pointing at the person are expected to show up in this scan
                    // and block the delete.
                    List<DeleteBlockerInfo> blockers = ReferenceDirectorySqlHelpers.LoadDeleteBlockersFromForeignKeys(connection, "PRSN", id, null);
                    if (blockers.Count > 0)
                    {
                        return new DirectoryDeleteResult
                        {
                            IsDeleted = false,
                            WarningMessage = ReferenceDirectorySqlHelpers.CreateDeleteBlockedMessage("PRSN", blockers)
                        };
                    }

                    using (SqlCommand command = new SqlCommand(@"
DELETE FROM dbo.PRSN
WHERE IDPRSN = @Id;

SELECT @@ROWCOUNT;", connection))
                    {
                        command.CommandTimeout = 60;
                        command.Parameters.Add("@Id", System.Data.SqlDbType.Int).Value = id;

                        int affectedRows = Convert.ToInt32(command.ExecuteScalar());
                        if (affectedRows == 0)
                        {
                            throw new InvalidOperationException("Запись PRSN для удаления не найдена.");
                        }
                    }

                    return new DirectoryDeleteResult
                    {
                        IsDeleted = true
                    };
                }
            }
            catch (SqlException ex) when (ex.Number == 547)
            {
                return new DirectoryDeleteResult
                {
                    IsDeleted = false,
                    WarningMessage = ReferenceDirectorySqlHelpers.CreateDeleteBlockedMessage("PRSN", ex)
                };
            }
        }

        /// <summary>
        /// Each lookup query aliases its key and name columns to Id and Name for the shared
        /// LoadLookupItems helper. Sorting by name, then by id, keeps rows with equal names in a
        /// fixed order between calls.
        /// </summary>
        public IReadOnlyList<DirectoryLookupItem> LoadFrpdReferences()
        {
            const string sql = @"
SELECT
    fr.IDFRPD AS Id,
    fr.NMFRPD AS Name
FROM dbo.FRPD fr
ORDER BY fr.NMFRPD, fr.IDFRPD;";

            return ReferenceDirectorySqlHelpers.LoadLookupItems(sql);
        }

        /// <summary>
        /// Same Id and Name shape as the other lookups, taken from SPDL, where NMDL supplies the
        /// name.
        /// </summary>
        public IReadOnlyList<DirectoryLookupItem> LoadSpdlReferences()
        {
            const string sql = @"
SELECT
    ref.IDSPDL AS Id,
    ref.NMDL AS Name
FROM dbo.SPDL ref
ORDER BY ref.NMDL, ref.IDSPDL;";

            return ReferenceDirectorySqlHelpers.LoadLookupItems(sql);
        }

        /// <summary>
        /// Same Id and Name shape, taken from SPVDMK. These names also appear as StampTypeName in
        /// LoadPrdspvItems.
        /// </summary>
        public IReadOnlyList<DirectoryLookupItem> LoadSpvdmkReferences()
        {
            const string sql = @"
SELECT
    ref.IDSPVDMK AS Id,
    ref.NMVDMK AS Name
FROM dbo.SPVDMK ref
ORDER BY ref.NMVDMK, ref.IDSPVDMK;";

            return ReferenceDirectorySqlHelpers.LoadLookupItems(sql);
        }

        /// <summary>
        /// Same Id and Name shape, taken from SPVDPR. These names also appear as ActivityName in
        /// LoadPrfrvdItems.
        /// </summary>
        public IReadOnlyList<DirectoryLookupItem> LoadSpvdprReferences()
        {
            const string sql = @"
SELECT
    ref.IDSPVDPR AS Id,
    ref.NMVDPR AS Name
FROM dbo.SPVDPR ref
ORDER BY ref.NMVDPR, ref.IDSPVDPR;";

            return ReferenceDirectorySqlHelpers.LoadLookupItems(sql);
        }

        /// <summary>
        /// Returns the PRDSPV rows of one PRFR record, each with its SPVDMK name. The inner JOIN
        /// leaves out a row whose IDSPVDMK has no SPVDMK match. An id with no rows yields an empty
        /// list, never null.
        /// </summary>
        public IReadOnlyList<PrdspvDirectoryItem> LoadPrdspvItems(int employmentId)
        {
            const string sql = @"
SELECT
    stamp.IDPRDSPV AS Id,
    stamp.IDPRFR AS EmploymentId,
    stamp.IDSPVDMK AS StampTypeId,
    kind.NMVDMK AS StampTypeName,
    stamp.SHFKL AS StampCode,
    stamp.DTPLKL AS ReceivedOn,
    stamp.DISV AS Notes
FROM dbo.PRDSPV stamp
JOIN dbo.SPVDMK kind ON kind.IDSPVDMK = stamp.IDSPVDMK
WHERE stamp.IDPRFR = @EmploymentId
ORDER BY kind.NMVDMK, stamp.SHFKL, stamp.IDPRDSPV;";

            // The result is filled completely before the reader and connection are disposed, so
            // callers get a detached list.
            List<PrdspvDirectoryItem> result = new List<PrdspvDirectoryItem>();
            using (SqlConnection connection = ReferenceDirectorySqlHelpers.CreateConnection())
            using (SqlCommand command = new SqlCommand(sql, connection))
            {
                connection.Open();
                command.CommandTimeout = 60;
                command.Parameters.Add("@EmploymentId", System.Data.SqlDbType.Int).Value = employmentId;

                using (SqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // The strings passed to the reader helpers must match the SQL aliases
                        // exactly. Renaming an alias on one side only breaks the lookup for that
                        // column.
                        result.Add(new PrdspvDirectoryItem
                        {
                            EmploymentId = ReferenceDirectorySqlHelpers.GetInt32(reader, "EmploymentId"),
                            Id = ReferenceDirectorySqlHelpers.GetInt32(reader, "Id"),
                            Notes = ReferenceDirectorySqlHelpers.GetString(reader, "Notes"),
                            ReceivedOn = ReferenceDirectorySqlHelpers.GetNullableDateTime(reader, "ReceivedOn"),
                            StampCode = ReferenceDirectorySqlHelpers.GetString(reader, "StampCode"),
                            StampTypeId = ReferenceDirectorySqlHelpers.GetInt32(reader, "StampTypeId"),
                            StampTypeName = ReferenceDirectorySqlHelpers.GetString(reader, "StampTypeName")
                        });
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Returns every PRFR row for one person. The organization comes through an inner JOIN. The
        /// position comes through a LEFT JOIN because IDSPDL can be NULL, which NormalizePrfrItem
        /// stores for a missing or non-positive PositionId, and such rows must still be listed.
        /// </summary>
        public IReadOnlyList<PrfrDirectoryItem> LoadPrfrItems(int personId)
        {
            // ActivityNames and StampNames are built per row by correlated subqueries. Each
            // collects DISTINCT names, prefixes each with ', ' and concatenates them in name order
            // with FOR XML PATH(''), TYPE. .value() returns them as plain text, so characters such
            // as & are not left entity-encoded. STUFF(...,1,2,'') then removes the leading
            // separator. Example: activities B and A give ', A, B', then 'A, B'. With no linked
            // rows the subquery yields NULL and ISNULL turns it into ''. A stamp entry reads as
            // type name plus code in brackets, such as 'X [12]'.
            const string sql = @"
SELECT
    employment.IDPRFR AS EmploymentId,
    employment.IDPRSN AS PersonId,
    employment.IDFRPD AS OrganizationId,
    org.NMFRPD AS OrganizationName,
    employment.IDSPDL AS PositionId,
    post.NMDL AS PositionName,
    employment.DTPRM AS HireDate,
    employment.DTYVL AS DismissalDate,
    employment.DTDLJ AS PositionStartDate,
    employment.DTPLP AS QualificationPlanDate,
    employment.DTPOT AS LastVacationStartDate,
    employment.DTOPOT AS LastVacationEndDate,
    employment.DTBOT AS NextVacationStartDate,
    employment.DTOBOT AS NextVacationEndDate,
    employment.TABNN AS PersonnelNumber,
    employment.PRFRGUID AS Guid,
    employment.PRFRPIN AS PinHash,
    employment.DTPIN AS PinChangedAt,
    employment.ISAUTHPIN AS IsPinAuth,
    ISNULL(
        STUFF((
            SELECT ', ' + activity.ActivityName
            FROM
            (
                SELECT DISTINCT ref.NMVDPR AS ActivityName
                FROM dbo.PRFRVD link
                JOIN dbo.SPVDPR ref ON ref.IDSPVDPR = link.IDSPVDPR
                WHERE link.IDPRFR = employment.IDPRFR
            ) activity
            ORDER BY activity.ActivityName
            FOR XML PATH(''), TYPE
        ).value('.', 'nvarchar(max)'), 1, 2, ''),
        ''
    ) AS ActivityNames,
    ISNULL(
        STUFF((
            SELECT ', ' + stamp.StampName
            FROM
            (
                SELECT DISTINCT ref.NMVDMK + ' [' + stampLink.SHFKL + ']' AS StampName
                FROM dbo.PRDSPV stampLink
                JOIN dbo.SPVDMK ref ON ref.IDSPVDMK = stampLink.IDSPVDMK
                WHERE stampLink.IDPRFR = employment.IDPRFR
            ) stamp
            ORDER BY stamp.StampName
            FOR XML PATH(''), TYPE
        ).value('.', 'nvarchar(max)'), 1, 2, ''),
        ''
    ) AS StampNames
FROM dbo.PRFR employment
JOIN dbo.FRPD org ON org.IDFRPD = employment.IDFRPD
LEFT JOIN dbo.SPDL post ON post.IDSPDL = employment.IDSPDL
WHERE employment.IDPRSN = @PersonId
ORDER BY org.NMFRPD, employment.IDPRFR;";

            // One PrfrDirectoryItem per returned row, in the SQL's order: organization name, then
            // PRFR id.
            List<PrfrDirectoryItem> result = new List<PrfrDirectoryItem>();
            using (SqlConnection connection = ReferenceDirectorySqlHelpers.CreateConnection())
            using (SqlCommand command = new SqlCommand(sql, connection))
            {
                connection.Open();
                command.CommandTimeout = 60;
                command.Parameters.Add("@PersonId", System.Data.SqlDbType.Int).Value = personId;

                using (SqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // PositionId and IsPinAuth use the nullable readers because those columns
                        // may hold NULL. The ids that the joins and the WHERE clause require are
                        // read with GetInt32.
                        result.Add(new PrfrDirectoryItem
                        {
                            ActivityNames = ReferenceDirectorySqlHelpers.GetString(reader, "ActivityNames"),
                            DismissalDate = ReferenceDirectorySqlHelpers.GetNullableDateTime(reader, "DismissalDate"),
                            EmploymentId = ReferenceDirectorySqlHelpers.GetInt32(reader, "EmploymentId"),
                            Guid = ReferenceDirectorySqlHelpers.GetString(reader, "Guid"),
                            HireDate = ReferenceDirectorySqlHelpers.GetNullableDateTime(reader, "HireDate"),
                            IsPinAuth = ReferenceDirectorySqlHelpers.GetNullableBoolean(reader, "IsPinAuth"),
                            LastVacationEndDate = ReferenceDirectorySqlHelpers.GetNullableDateTime(reader, "LastVacationEndDate"),
                            LastVacationStartDate = ReferenceDirectorySqlHelpers.GetNullableDateTime(reader, "LastVacationStartDate"),
                            NextVacationEndDate = ReferenceDirectorySqlHelpers.GetNullableDateTime(reader, "NextVacationEndDate"),
                            NextVacationStartDate = ReferenceDirectorySqlHelpers.GetNullableDateTime(reader, "NextVacationStartDate"),
                            OrganizationId = ReferenceDirectorySqlHelpers.GetInt32(reader, "OrganizationId"),
                            OrganizationName = ReferenceDirectorySqlHelpers.GetString(reader, "OrganizationName"),
                            PersonId = ReferenceDirectorySqlHelpers.GetInt32(reader, "PersonId"),
                            PersonnelNumber = ReferenceDirectorySqlHelpers.GetString(reader, "PersonnelNumber"),
                            PinChangedAt = ReferenceDirectorySqlHelpers.GetNullableDateTime(reader, "PinChangedAt"),
                            PinHash = ReferenceDirectorySqlHelpers.GetString(reader, "PinHash"),
                            PositionId = ReferenceDirectorySqlHelpers.GetNullableInt32(reader, "PositionId"),
                            PositionName = ReferenceDirectorySqlHelpers.GetString(reader, "PositionName"),
                            PositionStartDate = ReferenceDirectorySqlHelpers.GetNullableDateTime(reader, "PositionStartDate"),
                            QualificationPlanDate = ReferenceDirectorySqlHelpers.GetNullableDateTime(reader, "QualificationPlanDate"),
                            StampNames = ReferenceDirectorySqlHelpers.GetString(reader, "StampNames")
                        });
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the activity links of one PRFR record with their SPVDPR names, ordered by name
        /// and then link id. An employment without links gives an empty list.
        /// </summary>
        public IReadOnlyList<PrfrvdDirectoryItem> LoadPrfrvdItems(int employmentId)
        {
            const string sql = @"
SELECT
    link.IDPRFRVD AS Id,
    link.IDPRFR AS EmploymentId,
    link.IDSPVDPR AS ActivityId,
    ref.NMVDPR AS ActivityName
FROM dbo.PRFRVD link
JOIN dbo.SPVDPR ref ON ref.IDSPVDPR = link.IDSPVDPR
WHERE link.IDPRFR = @EmploymentId
ORDER BY ref.NMVDPR, link.IDPRFRVD;";

            // As in the other loaders, the list is filled completely inside the using blocks
            // before anything is returned.
            List<PrfrvdDirectoryItem> result = new List<PrfrvdDirectoryItem>();
            using (SqlConnection connection = ReferenceDirectorySqlHelpers.CreateConnection())
            using (SqlCommand command = new SqlCommand(sql, connection))
            {
                connection.Open();
                command.CommandTimeout = 60;
                command.Parameters.Add("@EmploymentId", System.Data.SqlDbType.Int).Value = employmentId;

                using (SqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        result.Add(new PrfrvdDirectoryItem
                        {
                            ActivityId = ReferenceDirectorySqlHelpers.GetInt32(reader, "ActivityId"),
                            ActivityName = ReferenceDirectorySqlHelpers.GetString(reader, "ActivityName"),
                            EmploymentId = ReferenceDirectorySqlHelpers.GetInt32(reader, "EmploymentId"),
                            Id = ReferenceDirectorySqlHelpers.GetInt32(reader, "Id")
                        });
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Loads every person, with no filter or paging. OrganizationNames, ActivityNames and
        /// StampNames use the same STUFF and FOR XML aggregation as LoadPrfrItems, but gather
        /// across all of the person's PRFR rows. DISTINCT collapses repeats, so two PRFR rows in
        /// one organization show that organization once. A person with no PRFR rows gets '' in all
        /// three columns.
        /// </summary>
        public IReadOnlyList<PrsnDirectoryItem> LoadPrsnItems()
        {
            const string sql = @"
SELECT
    person.IDPRSN AS Id,
    person.PRFIO AS FullName,
    person.PRFM AS LastName,
    person.PRNM AS FirstName,
    person.PROT AS Patronymic,
    person.TEL AS Phone,
    person.EMAIL AS Email,
    person.DSPRSN AS Notes,
    person.GUIDPRSN AS Guid,
    person.PRDPID AS ExternalId,
    ISNULL(
        STUFF((
            SELECT ', ' + org.OrganizationName
            FROM
            (
                SELECT DISTINCT ref.NMFRPD AS OrganizationName
                FROM dbo.PRFR employment
                JOIN dbo.FRPD ref ON ref.IDFRPD = employment.IDFRPD
                WHERE employment.IDPRSN = person.IDPRSN
            ) org
            ORDER BY org.OrganizationName
            FOR XML PATH(''), TYPE
        ).value('.', 'nvarchar(max)'), 1, 2, ''),
        ''
    ) AS OrganizationNames,
    ISNULL(
        STUFF((
            SELECT ', ' + activity.ActivityName
            FROM
            (
                SELECT DISTINCT ref.NMVDPR AS ActivityName
                FROM dbo.PRFR employment
                JOIN dbo.PRFRVD link ON link.IDPRFR = employment.IDPRFR
                JOIN dbo.SPVDPR ref ON ref.IDSPVDPR = link.IDSPVDPR
                WHERE employment.IDPRSN = person.IDPRSN
            ) activity
            ORDER BY activity.ActivityName
            FOR XML PATH(''), TYPE
        ).value('.', 'nvarchar(max)'), 1, 2, ''),
        ''
    ) AS ActivityNames,
    ISNULL(
        STUFF((
            SELECT ', ' + stamp.StampName
            FROM
            (
                SELECT DISTINCT ref.NMVDMK + ' [' + stampLink.SHFKL + ']' AS StampName
                FROM dbo.PRFR employment
                JOIN dbo.PRDSPV stampLink ON stampLink.IDPRFR = employment.IDPRFR
                JOIN dbo.SPVDMK ref ON ref.IDSPVDMK = stampLink.IDSPVDMK
                WHERE employment.IDPRSN = person.IDPRSN
            ) stamp
            ORDER BY stamp.StampName
            FOR XML PATH(''), TYPE
        ).value('.', 'nvarchar(max)'), 1, 2, ''),
        ''
    ) AS StampNames
FROM dbo.PRSN person
ORDER BY person.PRFIO, person.IDPRSN;";

            List<PrsnDirectoryItem> result = new List<PrsnDirectoryItem>();
            using (SqlConnection connection = ReferenceDirectorySqlHelpers.CreateConnection())
            using (SqlCommand command = new SqlCommand(sql, connection))
            {
                connection.Open();
                // The query takes no parameters, so the command is executed as soon as its timeout
                // is set.
                command.CommandTimeout = 60;

                using (SqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Only the scalar columns and the three aggregated strings are mapped. The
                        // person's PRFR rows themselves are loaded separately through
                        // LoadPrfrItems.
                        result.Add(new PrsnDirectoryItem
                        {
                            ActivityNames = ReferenceDirectorySqlHelpers.GetString(reader, "ActivityNames"),
                            Email = ReferenceDirectorySqlHelpers.GetString(reader, "Email"),
                            ExternalId = ReferenceDirectorySqlHelpers.GetString(reader, "ExternalId"),
                            FirstName = ReferenceDirectorySqlHelpers.GetString(reader, "FirstName"),
                            FullName = ReferenceDirectorySqlHelpers.GetString(reader, "FullName"),
                            Guid = ReferenceDirectorySqlHelpers.GetString(reader, "Guid"),
                            Id = ReferenceDirectorySqlHelpers.GetInt32(reader, "Id"),
                            LastName = ReferenceDirectorySqlHelpers.GetString(reader, "LastName"),
                            Notes = ReferenceDirectorySqlHelpers.GetString(reader, "Notes"),
                            OrganizationNames = ReferenceDirectorySqlHelpers.GetString(reader, "OrganizationNames"),
                            Patronymic = ReferenceDirectorySqlHelpers.GetString(reader, "Patronymic"),
                            Phone = ReferenceDirectorySqlHelpers.GetString(reader, "Phone"),
                            StampNames = ReferenceDirectorySqlHelpers.GetString(reader, "StampNames")
                        });
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// The UPDATE rewrites type, code, received date and notes only. IDPRFR is not in the SET
        /// list, so the row keeps its current PRFR link, while the duplicate check uses the
        /// EmploymentId carried on the item.
        /// </summary>
        public void UpdatePrdspvItem(PrdspvDirectoryItem item)
        {
            PrdspvDirectoryItem prepared = NormalizePrdspvItem(item);
            // The Id test runs after normalization, so a null item reports NormalizePrdspvItem's
            // message rather than this one.
            if (prepared.Id <= 0)
            {
                throw new InvalidOperationException("Не выбрана запись PRDSPV для изменения.");
            }

            using (SqlConnection connection = ReferenceDirectorySqlHelpers.CreateConnection())
            using (SqlCommand command = new SqlCommand(@"
UPDATE dbo.PRDSPV
SET IDSPVDMK = @StampTypeId,
    SHFKL = @StampCode,
    DTPLKL = @ReceivedOn,
    DISV = @Notes
WHERE IDPRDSPV = @Id;

SELECT @@ROWCOUNT;", connection))
            {
                connection.Open();
                // Passing the row's own Id as excludeId stops the edited row from counting against
                // itself. For example, saving row 7 with an unchanged stamp type finds only row 7,
                // which is excluded, so the count is 0.
                EnsurePrdspvIsUnique(connection, prepared.EmploymentId, prepared.StampTypeId, prepared.Id);

                command.CommandTimeout = 60;
                command.Parameters.Add("@Id", System.Data.SqlDbType.Int).Value = prepared.Id;
                command.Parameters.Add("@StampTypeId", System.Data.SqlDbType.Int).Value = prepared.StampTypeId;
                command.Parameters.Add("@StampCode", System.Data.SqlDbType.VarChar, 20).Value = prepared.StampCode;
                ReferenceDirectorySqlHelpers.AddNullableDateTimeParameter(command, "@ReceivedOn", prepared.ReceivedOn);
                ReferenceDirectorySqlHelpers.AddNullableStringParameter(command, "@Notes", System.Data.SqlDbType.VarChar, 200, prepared.Notes);

                try
                {
                    // @@ROWCOUNT is 0 when no row has this Id. That InvalidOperationException is
                    // not matched by the duplicate filter and goes to the caller unchanged.
                    int affectedRows = Convert.ToInt32(command.ExecuteScalar());
                    if (affectedRows == 0)
                    {
                        throw new InvalidOperationException("Запись PRDSPV для изменения не найдена.");
                    }
                }
                catch (SqlException ex) when (ReferenceDirectorySqlHelpers.IsDuplicateViolation(ex, "XA1_PRFR_SPVDMK"))
                {
                    throw CreatePrdspvDuplicateException();
                }
            }
        }

        public void UpdatePrfrItem(PrfrDirectoryItem item)
        {
            PrfrDirectoryItem prepared = NormalizePrfrItem(item);
            if (prepared.EmploymentId <= 0)
            {
                throw new InvalidOperationException("Не выбрана запись PRFR для изменения.");
            }

            using (SqlConnection connection = ReferenceDirectorySqlHelpers.CreateConnection())
            using (SqlCommand command = new SqlCommand(@"
UPDATE dbo.PRFR
SET IDFRPD = @OrganizationId,
    IDPRSN = @PersonId,
    IDSPDL = @PositionId,
    DTPRM = @HireDate,
    DTYVL = @DismissalDate,
    DTDLJ = @PositionStartDate,
    DTPLP = @QualificationPlanDate,
    DTPOT = @LastVacationStartDate,
    DTOPOT = @LastVacationEndDate,
    DTBOT = @NextVacationStartDate,
    DTOBOT = @NextVacationEndDate,
    TABNN = @PersonnelNumber,
    PRFRGUID = @Guid,
    PRFRPIN = @PinHash,
    DTPIN = @PinChangedAt,
    ISAUTHPIN = @IsPinAuth
WHERE IDPRFR = @Id;

SELECT @@ROWCOUNT;", connection))
            {
                connection.Open();
                // Excluding the edited row lets a PRFR record keep its own person and organization
                // pair and GUID without tripping either check.
                EnsurePrfrPairIsUnique(connection, prepared.PersonId, prepared.OrganizationId, prepared.EmploymentId);
                EnsurePrfrGuidIsUnique(connection, prepared.Guid, prepared.EmploymentId);

                command.CommandTimeout = 60;
                // @Id is added here because PopulatePrfrCommand adds only the column values it
                // shares with the INSERT.
                command.Parameters.Add("@Id", System.Data.SqlDbType.Int).Value = prepared.EmploymentId;
                PopulatePrfrCommand(command, prepared);

                try
                {
                    int affectedRows = Convert.ToInt32(command.ExecuteScalar());
                    if (affectedRows == 0)
                    {
                        throw new InvalidOperationException("Запись PRFR для изменения не найдена.");
                    }
                }
                catch (SqlException ex) when (ReferenceDirectorySqlHelpers.IsDuplicateViolation(ex, "IX_PRFR_IDFRPD_IDPRSN"))
                {
                    throw CreatePrfrDuplicatePairException();
                }
                catch (SqlException ex) when (ReferenceDirectorySqlHelpers.IsDuplicateViolation(ex, "IX_PRFR_PRFRGUID"))
                {
                    throw CreatePrfrDuplicateGuidException(prepared.Guid);
                }
            }
        }

        /// <summary>
        /// Only IDSPVDPR is rewritten. The uniqueness check still pairs the item's EmploymentId
        /// with the new ActivityId and skips the row's own Id.
        /// </summary>
        public void UpdatePrfrvdItem(PrfrvdDirectoryItem item)
        {
            PrfrvdDirectoryItem prepared = NormalizePrfrvdItem(item);
            if (prepared.Id <= 0)
            {
                throw new InvalidOperationException("Не выбрана запись PRFRVD для изменения.");
            }

            using (SqlConnection connection = ReferenceDirectorySqlHelpers.CreateConnection())
            using (SqlCommand command = new SqlCommand(@"
UPDATE dbo.PRFRVD
SET IDSPVDPR = @ActivityId
WHERE IDPRFRVD = @Id;

SELECT @@ROWCOUNT;", connection))
            {
                connection.Open();
                // Moving a link to an activity the same employment already has is rejected here,
                // before any UPDATE runs.
                EnsurePrfrvdIsUnique(connection, prepared.EmploymentId, prepared.ActivityId, prepared.Id);

                command.CommandTimeout = 60;
                command.Parameters.Add("@Id", System.Data.SqlDbType.Int).Value = prepared.Id;
                command.Parameters.Add("@ActivityId", System.Data.SqlDbType.Int).Value = prepared.ActivityId;

                try
                {
                    int affectedRows = Convert.ToInt32(command.ExecuteScalar());
                    if (affectedRows == 0)
                    {
                        throw new InvalidOperationException("Запись PRFRVD для изменения не найдена.");
                    }
                }
                catch (SqlException ex) when (ReferenceDirectorySqlHelpers.IsDuplicateViolation(ex, "IX_PRFRVD_IDPRFR_IDSPVDPR"))
                {
                    throw CreatePrfrvdDuplicateException();
                }
            }
        }

        /// <summary>
        /// Rewrites all PRSN columns from the normalized item. The FullName with ExternalId check
        /// and the GUID check both exclude the person's own Id.
        /// </summary>
        public void UpdatePrsnItem(PrsnDirectoryItem item)
        {
            PrsnDirectoryItem prepared = NormalizePrsnItem(item);
            if (prepared.Id <= 0)
            {
                throw new InvalidOperationException("Не выбрана запись PRSN для изменения.");
            }

            using (SqlConnection connection = ReferenceDirectorySqlHelpers.CreateConnection())
            using (SqlCommand command = new SqlCommand(@"
UPDATE dbo.PRSN
SET PRFIO = @FullName,
    PRFM = @LastName,
    PRNM = @FirstName,
    PROT = @Patronymic,
    TEL = @Phone,
    EMAIL = @Email,
    DSPRSN = @Notes,
    GUIDPRSN = @Guid,
    PRDPID = @ExternalId
WHERE IDPRSN = @Id;

SELECT @@ROWCOUNT;", connection))
            {
                connection.Open();
                // The person's own row is excluded, so resaving unchanged data does not conflict
                // with itself, while taking another person's FullName and ExternalId does.
                EnsurePrsnFullNameAndExternalIdUnique(connection, prepared.FullName, prepared.ExternalId, prepared.Id);
                EnsurePrsnGuidIsUnique(connection, prepared.Guid, prepared.Id);

                command.CommandTimeout = 60;
                command.Parameters.Add("@Id", System.Data.SqlDbType.Int).Value = prepared.Id;
                PopulatePrsnCommand(command, prepared);

                try
                {
                    int affectedRows = Convert.ToInt32(command.ExecuteScalar());
                    if (affectedRows == 0)
                    {
                        throw new InvalidOperationException("Запись PRSN для изменения не найдена.");
                    }
                }
                catch (SqlException ex) when (ReferenceDirectorySqlHelpers.IsDuplicateViolation(ex, "IX_PRSN_PRFIO_PRDPID"))
                {
                    throw CreatePrsnDuplicateFullNameException(prepared.FullName, prepared.ExternalId);
                }
                catch (SqlException ex) when (ReferenceDirectorySqlHelpers.IsDuplicateViolation(ex, "IX_PRSN_GUIDPRSN"))
                {
                    throw CreatePrsnDuplicateGuidException(prepared.Guid);
                }
            }
        }

        /// <summary>
        /// Each of these factories supplies one fixed message for one kind of conflict. A pre-check
        /// and the matching index catch both call it, so the caller sees the same text whichever
        /// path detects the duplicate.
        /// </summary>
        private static InvalidOperationException CreatePrdspvDuplicateException()
        {
            return new InvalidOperationException("Выбранный вид клейма уже существует у этого сотрудника.");
        }

        private static InvalidOperationException CreatePrfrDuplicateGuidException(string guid)
        {
            return new InvalidOperationException(string.Format("GUID сотрудника \"{0}\" уже существует в справочнике.", guid));
        }

        private static InvalidOperationException CreatePrfrDuplicatePairException()
        {
            return new InvalidOperationException("Такая связка персоны и организации уже существует в справочнике.");
        }

        private static InvalidOperationException CreatePrfrvdDuplicateException()
        {
            return new InvalidOperationException("Выбранный вид деятельности уже существует у этой записи персонала.");
        }

        /// <summary>
        /// A null, empty or whitespace externalId selects the message that names only the full
        /// name. Otherwise both values are quoted. For example, ("A", null) gives the first form
        /// and ("A", "7") the second.
        /// </summary>
        private static InvalidOperationException CreatePrsnDuplicateFullNameException(string fullName, string externalId)
        {
            if (string.IsNullOrWhiteSpace(externalId))
            {
                return new InvalidOperationException(string.Format("Персона \"{0}\" без дополнительного идентификатора уже существует в справочнике.", fullName));
            }

            return new InvalidOperationException(string.Format("Персона \"{0}\" с дополнительным идентификатором \"{1}\" уже существует в справочнике.", fullName, externalId));
        }

        private static InvalidOperationException CreatePrsnDuplicateGuidException(string guid)
        {
            return new InvalidOperationException(string.Format("GUID персоны \"{0}\" уже существует в справочнике.", guid));
        }

        private static void EnsurePrdspvIsUnique(SqlConnection connection, int employmentId, int stampTypeId, int? excludeId)
        {
            using (SqlCommand command = new SqlCommand(@"
SELECT COUNT(1)
FROM dbo.PRDSPV
WHERE IDPRFR = @EmploymentId
  AND IDSPVDMK = @StampTypeId
  AND (@ExcludeId IS NULL OR IDPRDSPV <> @ExcludeId);", connection))
            {
                command.CommandTimeout = 60;
                command.Parameters.Add("@EmploymentId", System.Data.SqlDbType.Int).Value = employmentId;
                command.Parameters.Add("@StampTypeId", System.Data.SqlDbType.Int).Value = stampTypeId;
                ReferenceDirectorySqlHelpers.AddNullableIntParameter(command, "@ExcludeId", excludeId);

                // The count is compared with zero, so one match is enough to reject.
                if (Convert.ToInt32(command.ExecuteScalar()) > 0)
                {
                    throw CreatePrdspvDuplicateException();
                }
            }
        }

        /// <summary>
        /// Returns without querying for a null, empty or whitespace GUID, so PRFR rows without a
        /// GUID are never compared with each other here.
        /// </summary>
        private static void EnsurePrfrGuidIsUnique(SqlConnection connection, string guid, int? excludeId)
        {
            if (string.IsNullOrWhiteSpace(guid))
            {
                return;
            }

            using (SqlCommand command = new SqlCommand(@"
SELECT COUNT(1)
FROM dbo.PRFR
WHERE PRFRGUID = @Guid
  AND (@ExcludeId IS NULL OR IDPRFR <> @ExcludeId);", connection))
            {
                command.CommandTimeout = 60;
                // Size 50 matches the limit NormalizePrfrItem applies to Guid.
                command.Parameters.Add("@Guid", System.Data.SqlDbType.VarChar, 50).Value = guid;
                ReferenceDirectorySqlHelpers.AddNullableIntParameter(command, "@ExcludeId", excludeId);
                if (Convert.ToInt32(command.ExecuteScalar()) > 0)
                {
                    throw CreatePrfrDuplicateGuidException(guid);
                }
            }
        }

        /// <summary>
        /// Enforces at most one PRFR row per person and organization pair, apart from excludeId.
        /// For example, adding person 5 to organization 2 again when row 9 already holds (5, 2)
        /// counts 1 and throws.
        /// </summary>
        private static void EnsurePrfrPairIsUnique(SqlConnection connection, int personId, int organizationId, int? excludeId)
        {
            using (SqlCommand command = new SqlCommand(@"
SELECT COUNT(1)
FROM dbo.PRFR
WHERE IDPRSN = @PersonId
  AND IDFRPD = @OrganizationId
  AND (@ExcludeId IS NULL OR IDPRFR <> @ExcludeId);", connection))
            {
                command.CommandTimeout = 60;
                command.Parameters.Add("@PersonId", System.Data.SqlDbType.Int).Value = personId;
                command.Parameters.Add("@OrganizationId", System.Data.SqlDbType.Int).Value = organizationId;
                ReferenceDirectorySqlHelpers.AddNullableIntParameter(command, "@ExcludeId", excludeId);

                if (Convert.ToInt32(command.ExecuteScalar()) > 0)
                {
                    throw CreatePrfrDuplicatePairException();
                }
            }
        }

        /// <summary>
        /// Enforces at most one PRFRVD link per employment and activity, apart from excludeId,
        /// using the same COUNT pattern as EnsurePrdspvIsUnique.
        /// </summary>
        private static void EnsurePrfrvdIsUnique(SqlConnection connection, int employmentId, int activityId, int? excludeId)
        {
            using (SqlCommand command = new SqlCommand(@"
SELECT COUNT(1)
FROM dbo.PRFRVD
WHERE IDPRFR = @EmploymentId
  AND IDSPVDPR = @ActivityId
  AND (@ExcludeId IS NULL OR IDPRFRVD <> @ExcludeId);", connection))
            {
                command.CommandTimeout = 60;
                command.Parameters.Add("@EmploymentId", System.Data.SqlDbType.Int).Value = employmentId;
                command.Parameters.Add("@ActivityId", System.Data.SqlDbType.Int).Value = activityId;
                ReferenceDirectorySqlHelpers.AddNullableIntParameter(command, "@ExcludeId", excludeId);

                if (Convert.ToInt32(command.ExecuteScalar()) > 0)
                {
                    throw CreatePrfrvdDuplicateException();
                }
            }
        }

        /// <summary>
        /// A match needs an equal PRFIO and either both external ids NULL or both equal. An
        /// existing ("A", NULL) blocks a new ("A", NULL) but not ("A", "7"), and an existing ("A",
        /// "7") blocks only another ("A", "7"). The equality branch alone would miss the NULL pair,
        /// because NULL = NULL is not true in SQL.
        /// </summary>
        private static void EnsurePrsnFullNameAndExternalIdUnique(SqlConnection connection, string fullName, string externalId, int? excludeId)
        {
            using (SqlCommand command = new SqlCommand(@"
SELECT COUNT(1)
FROM dbo.PRSN
WHERE PRFIO = @FullName
  AND
  (
      (PRDPID IS NULL AND @ExternalId IS NULL)
      OR PRDPID = @ExternalId
  )
  AND (@ExcludeId IS NULL OR IDPRSN <> @ExcludeId);", connection))
            {
                command.CommandTimeout = 60;
                // Size 35 equals the FullName limit in NormalizePrsnItem. ExternalId goes through
                // the nullable helper because normalization turns a blank value into null.
                command.Parameters.Add("@FullName", System.Data.SqlDbType.VarChar, 35).Value = fullName;
                ReferenceDirectorySqlHelpers.AddNullableStringParameter(command, "@ExternalId", System.Data.SqlDbType.VarChar, 50, externalId);
                ReferenceDirectorySqlHelpers.AddNullableIntParameter(command, "@ExcludeId", excludeId);

                if (Convert.ToInt32(command.ExecuteScalar()) > 0)
                {
                    throw CreatePrsnDuplicateFullNameException(fullName, externalId);
                }
            }
        }

        /// <summary>
        /// Mirrors EnsurePrfrGuidIsUnique for PRSN.GUIDPRSN. A blank GUID skips the query, and
        /// excludeId keeps an edited person from matching itself.
        /// </summary>
        private static void EnsurePrsnGuidIsUnique(SqlConnection connection, string guid, int? excludeId)
        {
            if (string.IsNullOrWhiteSpace(guid))
            {
                return;
            }

            using (SqlCommand command = new SqlCommand(@"
SELECT COUNT(1)
FROM dbo.PRSN
WHERE GUIDPRSN = @Guid
  AND (@ExcludeId IS NULL OR IDPRSN <> @ExcludeId);", connection))
            {
                command.CommandTimeout = 60;
                command.Parameters.Add("@Guid", System.Data.SqlDbType.VarChar, 50).Value = guid;
                ReferenceDirectorySqlHelpers.AddNullableIntParameter(command, "@ExcludeId", excludeId);
                if (Convert.ToInt32(command.ExecuteScalar()) > 0)
                {
                    throw CreatePrsnDuplicateGuidException(guid);
                }
            }
        }

        /// <summary>
        /// Trims the value, turns null, empty or whitespace into null, and throws when the trimmed
        /// text exceeds maxLength. For example, "  abc  " with limit 5 returns "abc", "   " returns
        /// null, and "  abc  " with limit 2 throws because "abc" has 3 characters.
        /// </summary>
        private static string NormalizeNullable(string value, int maxLength, string fieldDisplayName)
        {
            string normalized = string.IsNullOrWhiteSpace(value) ? null : value.Trim();
            if (normalized != null && normalized.Length > maxLength)
            {
                throw new InvalidOperationException(string.Format("{0} не должно превышать {1} символов.", fieldDisplayName, maxLength));
            }

            return normalized;
        }

        /// <summary>
        /// Same trimming, null handling and length check as NormalizeNullable. Only the wording of
        /// the error message differs.
        /// </summary>
        private static string NormalizeNotes(string value, int maxLength, string fieldDisplayName)
        {
            string normalized = string.IsNullOrWhiteSpace(value) ? null : value.Trim();
            if (normalized != null && normalized.Length > maxLength)
            {
                throw new InvalidOperationException(string.Format("{0} не должны превышать {1} символов.", fieldDisplayName, maxLength));
            }

            return normalized;
        }

        /// <summary>
        /// Checks run in order: null item, EmploymentId, StampTypeId, then StampCode, and the first
        /// failure throws. The result is a new object, so the caller's item is not modified, and
        /// StampTypeName is not copied because no write uses it.
        /// </summary>
        private static PrdspvDirectoryItem NormalizePrdspvItem(PrdspvDirectoryItem item)
        {
            if (item == null)
            {
                throw new InvalidOperationException("Не передана запись PRDSPV.");
            }

            if (item.EmploymentId <= 0)
            {
                throw new InvalidOperationException("Не выбрана запись персонала для клейма.");
            }

            if (item.StampTypeId <= 0)
            {
                throw new InvalidOperationException("Укажите вид клейма.");
            }

            // Whitespace-only input becomes an empty string and fails the required check. For
            // example, "  K-1  " becomes "K-1" and passes, while a 21-character code fails the
            // length check.
            string stampCode = string.IsNullOrWhiteSpace(item.StampCode) ? string.Empty : item.StampCode.Trim();
            if (stampCode.Length == 0)
            {
                throw new InvalidOperationException("Укажите шифр клейма.");
            }

            if (stampCode.Length > 20)
            {
                throw new InvalidOperationException(string.Format("Шифр клейма не должен превышать {0} символов.", 20));
            }

            // ReceivedOn is copied unchanged. Notes gets the 200-character limit that matches the
            // @Notes parameter size.
            return new PrdspvDirectoryItem
            {
                EmploymentId = item.EmploymentId,
                Id = item.Id,
                Notes = NormalizeNullable(item.Notes, 200, "Дополнительные сведения"),
                ReceivedOn = item.ReceivedOn,
                StampCode = stampCode,
                StampTypeId = item.StampTypeId
            };
        }

        /// <summary>
        /// Requires positive PersonId and OrganizationId and copies everything else into a new
        /// item. EmploymentId is copied for updates; the INSERT in AddPrfrItem does not use it.
        /// </summary>
        private static PrfrDirectoryItem NormalizePrfrItem(PrfrDirectoryItem item)
        {
            if (item == null)
            {
                throw new InvalidOperationException("Не передана запись PRFR.");
            }

            if (item.PersonId <= 0)
            {
                throw new InvalidOperationException("Не выбрана персона.");
            }

            if (item.OrganizationId <= 0)
            {
                throw new InvalidOperationException("Не выбрана организация/подразделение.");
            }

            // PositionId values of 0 or less become null, so "no position" is stored as NULL.
            // PinHash is trimmed with no length limit. All dates and IsPinAuth are copied exactly
            // as given, with no checks between them.
            PrfrDirectoryItem normalized = new PrfrDirectoryItem
            {
                DismissalDate = item.DismissalDate,
                EmploymentId = item.EmploymentId,
                Guid = NormalizeNullable(item.Guid, 50, "GUID сотрудника"),
                HireDate = item.HireDate,
                IsPinAuth = item.IsPinAuth,
                LastVacationEndDate = item.LastVacationEndDate,
                LastVacationStartDate = item.LastVacationStartDate,
                NextVacationEndDate = item.NextVacationEndDate,
                NextVacationStartDate = item.NextVacationStartDate,
                OrganizationId = item.OrganizationId,
                PersonId = item.PersonId,
                PersonnelNumber = NormalizeNullable(item.PersonnelNumber, 25, "Табельный номер"),
                PinChangedAt = item.PinChangedAt,
                PinHash = string.IsNullOrWhiteSpace(item.PinHash) ? null : item.PinHash.Trim(),
                PositionId = item.PositionId.HasValue && item.PositionId.Value > 0 ? item.PositionId : null,
                PositionStartDate = item.PositionStartDate,
                QualificationPlanDate = item.QualificationPlanDate
            };

            return normalized;
        }

        /// <summary>
        /// Requires positive EmploymentId and ActivityId and returns a new item with only the three
        /// ids, dropping ActivityName, which no write uses.
        /// </summary>
        private static PrfrvdDirectoryItem NormalizePrfrvdItem(PrfrvdDirectoryItem item)
        {
            if (item == null)
            {
                throw new InvalidOperationException("Не передана запись PRFRVD.");
            }

            if (item.EmploymentId <= 0)
            {
                throw new InvalidOperationException("Не выбрана запись персонала для вида деятельности.");
            }

            if (item.ActivityId <= 0)
            {
                throw new InvalidOperationException("Укажите вид деятельности персонала.");
            }

            return new PrfrvdDirectoryItem
            {
                ActivityId = item.ActivityId,
                EmploymentId = item.EmploymentId,
                Id = item.Id
            };
        }

        /// <summary>
        /// FullName is the only required text. The other texts become null when blank and must fit
        /// their limits, which equal the parameter sizes in PopulatePrsnCommand: LastName 30,
        /// FirstName and Patronymic 25, Phone, Email, Guid and ExternalId 50, Notes 2000.
        /// </summary>
        private static PrsnDirectoryItem NormalizePrsnItem(PrsnDirectoryItem item)
        {
            if (item == null)
            {
                throw new InvalidOperationException("Не передана запись PRSN.");
            }

            // For example, "  A B C  " is stored as "A B C". An empty or whitespace-only value
            // fails the required check, and more than 35 characters after trimming fails the
            // length check.
            string fullName = string.IsNullOrWhiteSpace(item.FullName) ? string.Empty : item.FullName.Trim();
            if (fullName.Length == 0)
            {
                throw new InvalidOperationException("Укажите ФИО.");
            }

            if (fullName.Length > 35)
            {
                throw new InvalidOperationException(string.Format("ФИО не должно превышать {0} символов.", 35));
            }

            return new PrsnDirectoryItem
            {
                Email = NormalizeNullable(item.Email, 50, "E-mail"),
                ExternalId = NormalizeNullable(item.ExternalId, 50, "Дополнительный идентификатор персоны"),
                FirstName = NormalizeNullable(item.FirstName, 25, "Имя"),
                FullName = fullName,
                Guid = NormalizeNullable(item.Guid, 50, "GUID персоны"),
                Id = item.Id,
                LastName = NormalizeNullable(item.LastName, 30, "Фамилия"),
                Notes = NormalizeNotes(item.Notes, 2000, "Дополнительные сведения о персоне"),
                Patronymic = NormalizeNullable(item.Patronymic, 25, "Отчество"),
                Phone = NormalizeNullable(item.Phone, 50, "Телефон")
            };
        }

        /// <summary>
        /// Shared by AddPrfrItem and UpdatePrfrItem, so these names must appear in both SQL texts.
        /// PinHash goes through AddNullableTextParameter rather than a sized VarChar parameter, in
        /// line with the missing length limit in NormalizePrfrItem.
        /// </summary>
        private static void PopulatePrfrCommand(SqlCommand command, PrfrDirectoryItem item)
        {
            command.Parameters.Add("@OrganizationId", System.Data.SqlDbType.Int).Value = item.OrganizationId;
            command.Parameters.Add("@PersonId", System.Data.SqlDbType.Int).Value = item.PersonId;
            ReferenceDirectorySqlHelpers.AddNullableIntParameter(command, "@PositionId", item.PositionId);
            ReferenceDirectorySqlHelpers.AddNullableDateTimeParameter(command, "@HireDate", item.HireDate);
            ReferenceDirectorySqlHelpers.AddNullableDateTimeParameter(command, "@DismissalDate", item.DismissalDate);
            ReferenceDirectorySqlHelpers.AddNullableDateTimeParameter(command, "@PositionStartDate", item.PositionStartDate);
            ReferenceDirectorySqlHelpers.AddNullableDateTimeParameter(command, "@QualificationPlanDate", item.QualificationPlanDate);
            ReferenceDirectorySqlHelpers.AddNullableDateTimeParameter(command, "@LastVacationStartDate", item.LastVacationStartDate);
            ReferenceDirectorySqlHelpers.AddNullableDateTimeParameter(command, "@LastVacationEndDate", item.LastVacationEndDate);
            ReferenceDirectorySqlHelpers.AddNullableDateTimeParameter(command, "@NextVacationStartDate", item.NextVacationStartDate);
            ReferenceDirectorySqlHelpers.AddNullableDateTimeParameter(command, "@NextVacationEndDate", item.NextVacationEndDate);
            ReferenceDirectorySqlHelpers.AddNullableStringParameter(command, "@PersonnelNumber", System.Data.SqlDbType.VarChar, 25, item.PersonnelNumber);
            ReferenceDirectorySqlHelpers.AddNullableStringParameter(command, "@Guid", System.Data.SqlDbType.VarChar, 50, item.Guid);
            ReferenceDirectorySqlHelpers.AddNullableTextParameter(command, "@PinHash", item.PinHash);
            ReferenceDirectorySqlHelpers.AddNullableDateTimeParameter(command, "@PinChangedAt", item.PinChangedAt);
            // A present value is sent as a Bit and a missing one as DBNull.Value. The cast to
            // object gives both branches of the conditional the same type.
            command.Parameters.Add("@IsPinAuth", System.Data.SqlDbType.Bit).Value = item.IsPinAuth.HasValue ? (object)item.IsPinAuth.Value : System.DBNull.Value;
        }

        /// <summary>
        /// FullName is bound directly as VarChar(35) because normalization guarantees a non-empty
        /// value. Every other column can be null and goes through the nullable helper with the size
        /// its Normalize limit was checked against.
        /// </summary>
        private static void PopulatePrsnCommand(SqlCommand command, PrsnDirectoryItem item)
        {
            command.Parameters.Add("@FullName", System.Data.SqlDbType.VarChar, 35).Value = item.FullName;
            ReferenceDirectorySqlHelpers.AddNullableStringParameter(command, "@LastName", System.Data.SqlDbType.VarChar, 30, item.LastName);
            ReferenceDirectorySqlHelpers.AddNullableStringParameter(command, "@FirstName", System.Data.SqlDbType.VarChar, 25, item.FirstName);
            ReferenceDirectorySqlHelpers.AddNullableStringParameter(command, "@Patronymic", System.Data.SqlDbType.VarChar, 25, item.Patronymic);
            ReferenceDirectorySqlHelpers.AddNullableStringParameter(command, "@Phone", System.Data.SqlDbType.VarChar, 50, item.Phone);
            ReferenceDirectorySqlHelpers.AddNullableStringParameter(command, "@Email", System.Data.SqlDbType.VarChar, 50, item.Email);
            ReferenceDirectorySqlHelpers.AddNullableStringParameter(command, "@Notes", System.Data.SqlDbType.VarChar, 2000, item.Notes);
            ReferenceDirectorySqlHelpers.AddNullableStringParameter(command, "@Guid", System.Data.SqlDbType.VarChar, 50, item.Guid);
            ReferenceDirectorySqlHelpers.AddNullableStringParameter(command, "@ExternalId", System.Data.SqlDbType.VarChar, 50, item.ExternalId);
        }
    }
}
