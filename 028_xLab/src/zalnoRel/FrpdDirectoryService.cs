/*
 * Reads and writes two SQL Server tables: FRPD rows (name, optional parent row, local code, GUID,
 * two dates) and FRPDVD rows linking one FRPD row to one SPVDDO row. Each public method opens its
 * own connection through ReferenceDirectorySqlHelpers, runs parameterised SQL with a 60-second
 * timeout, and disposes everything before returning. Add and update methods first pass the input
 * through a Normalize method that returns a trimmed, length-checked copy. They then run a COUNT
 * pre-check on the same open connection, and also map the database's unique-index violation to the
 * same message. Delete methods ask for foreign-key blockers first, and report blocked deletes as a
 * DirectoryDeleteResult instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace ZALNOREL
{
    /// <summary>
    /// Declares no fields, so instances carry no state between calls and every method works on a
    /// connection it creates itself.
    /// </summary>
    internal sealed class FrpdDirectoryService
    {
        /// <summary>
        /// Returns the identity of the new FRPD row. A null item or invalid field throws during
        /// normalization, before any connection is created.
        /// </summary>
        public int AddFrpdItem(FrpdDirectoryItem item)
        {
            var normalizedItem = NormalizeFrpdItem(item);
            // A blank GUID is replaced by a freshly generated upper-case GUID (36 characters,
            // which fits the 50-character parameter); a supplied GUID is kept as trimmed by
            // normalization.
            var normalizedGuid = string.IsNullOrWhiteSpace(normalizedItem.Guid)
                ? Guid.NewGuid().ToString().ToUpperInvariant()
                : normalizedItem.Guid;

            using (var connection = ReferenceDirectorySqlHelpers.CreateConnection())
            using (var command = new SqlCommand(
                "\r\n" +
                "INSERT INTO dbo.FRPD\r\n" +
                "(\r\n" +
                "    IDFRPDR,\r\n" +
                "    NMFRPD,\r\n" +
                "    KDFRPDLC,\r\n" +
                "    FRPDGUID,\r\n" +
                "    DTSZFRPD,\r\n" +
                "    DTLKFRPD\r\n" +
                ")\r\n" +
                "VALUES\r\n" +
                "(\r\n" +
                "    @ParentId,\r\n" +
                "    @Name,\r\n" +
                "    @LocalCode,\r\n" +
                "    @Guid,\r\n" +
                "    @CreatedOn,\r\n" +
                "    @LiquidatedOn\r\n" +
                ");\r\n" +
                "\r\n" +
                "SELECT CAST(SCOPE_IDENTITY() AS int);",
                connection))
            {
                // The connection has to be open here because EnsureFrpdGuidIsUnique runs its query
                // on this same connection. The pre-check and the INSERT are separate statements,
                // so the index violation caught below can still occur if a matching GUID is
                // written in between.
                connection.Open();
                // Passing null as excludeId makes every existing row with this GUID count as a
                // conflict, since a new row has no id to exclude yet.
                EnsureFrpdGuidIsUnique(connection, normalizedGuid, null);

                command.CommandTimeout = 60;
                // A parent id that was zero or negative has already become null in
                // NormalizeFrpdItem, so only positive ids or null reach the database.
                ReferenceDirectorySqlHelpers.AddNullableIntParameter(command, "@ParentId", normalizedItem.ParentId);
                // Name is guaranteed non-empty and at most 80 characters by NormalizeRequired,
                // matching the parameter size.
                command.Parameters.Add("@Name", SqlDbType.VarChar, 80).Value = normalizedItem.Name;
                ReferenceDirectorySqlHelpers.AddNullableStringParameter(command, "@LocalCode", SqlDbType.VarChar, 20, normalizedItem.LocalCode);
                ReferenceDirectorySqlHelpers.AddNullableStringParameter(command, "@Guid", SqlDbType.VarChar, 50, normalizedGuid);
                ReferenceDirectorySqlHelpers.AddNullableDateTimeParameter(command, "@CreatedOn", normalizedItem.CreatedOn);
                ReferenceDirectorySqlHelpers.AddNullableDateTimeParameter(command, "@LiquidatedOn", normalizedItem.LiquidatedOn);

                try
                {
                    // ExecuteScalar returns the first column of the first result set. Here that is
                    // the trailing SELECT of SCOPE_IDENTITY(), i.e. the identity generated by this
                    // INSERT in this scope.
                    return Convert.ToInt32(command.ExecuteScalar());
                }
                catch (SqlException ex) when (ReferenceDirectorySqlHelpers.IsDuplicateViolation(ex, "IX_FRPD_FRPDGUID"))
                {
                    // Gives the same message as the pre-check, so the caller sees one error for a
                    // duplicate GUID whichever check caught it.
                    throw CreateFrpdDuplicateGuidException(normalizedGuid);
                }
            }
        }

        /// <summary>
        /// Returns the identity of the new FRPDVD link row. Normalization rejects non-positive FRPD
        /// or activity ids before connecting.
        /// </summary>
        public int AddFrpdvdItem(FrpdvdDirectoryItem item)
        {
            var normalizedItem = NormalizeFrpdvdItem(item);

            using (var connection = ReferenceDirectorySqlHelpers.CreateConnection())
            using (var command = new SqlCommand(
                "\r\n" +
                "INSERT INTO dbo.FRPDVD\r\n" +
                "(\r\n" +
                "    IDFRPD,\r\n" +
                "    IDSPVDDO\r\n" +
                ")\r\n" +
                "VALUES\r\n" +
                "(\r\n" +
                "    @FrpdId,\r\n" +
                "    @ActivityId\r\n" +
                ");\r\n" +
                "\r\n" +
                "SELECT CAST(SCOPE_IDENTITY() AS int);",
                connection))
            {
                connection.Open();
                // Rejects a second link between the same FRPD row and the same SPVDDO row; null
                // excludeId means every existing link counts.
                EnsureFrpdvdIsUnique(connection, normalizedItem.FrpdId, normalizedItem.ActivityId, null);

                command.CommandTimeout = 60;
                command.Parameters.Add("@FrpdId", SqlDbType.Int).Value = normalizedItem.FrpdId;
                command.Parameters.Add("@ActivityId", SqlDbType.Int).Value = normalizedItem.ActivityId;

                try
                {
                    return Convert.ToInt32(command.ExecuteScalar());
                }
                catch (SqlException ex) when (ReferenceDirectorySqlHelpers.IsDuplicateViolation(ex, "XAK1FRPDVD"))
                {
                    // The XAK1FRPDVD index violation is turned into the same message the pre-check
                    // throws.
                    throw CreateFrpdvdDuplicateException();
                }
            }
        }

        /// <summary>
        /// Returns IsDeleted = false with a warning when other rows still reference the record. It
        /// throws for a non-positive id and for an id that matches no row.
        /// </summary>
        public DirectoryDeleteResult DeleteFrpdItem(int id)
        {
            // Non-positive ids are treated as "nothing selected" and never sent to the database.
            if (id <= 0)
            {
                throw new InvalidOperationException("Не выбрана запись FRPD для удаления.");
            }

            try
            {
                using (var connection = ReferenceDirectorySqlHelpers.CreateConnection())
                {
                    connection.Open();

                    // Referencing rows are looked up before the DELETE. If any are found, the
                    // method returns early without touching the table.
                    var blockers = ReferenceDirectorySqlHelpers.LoadDeleteBlockersFromForeignKeys(connection, "FRPD", id);
                    if (blockers.Count > 0)
                    {
                        return new DirectoryDeleteResult
                        {
                            IsDeleted = false,
                            WarningMessage = ReferenceDirectorySqlHelpers.CreateDeleteBlockedMessage("FRPD", blockers)
                        };
                    }

                    using (var command = new SqlCommand(
                        "\r\n" +
                        "DELETE FROM dbo.FRPD\r\n" +
                        "WHERE IDFRPD = @Id;\r\n" +
                        "\r\n" +
                        "SELECT @@ROWCOUNT;",
                        connection))
                    {
                        command.CommandTimeout = 60;
                        command.Parameters.Add("@Id", SqlDbType.Int).Value = id;

                        // The batch's final SELECT returns @@ROWCOUNT of the DELETE; 0 means no
                        // row had this id. The exception thrown here is not a SqlException, so the
                        // 547 filter below does not catch it and it reaches the caller.
                        if (Convert.ToInt32(command.ExecuteScalar()) == 0)
                        {
                            throw new InvalidOperationException("Запись FRPD для удаления не найдена.");
                        }
                    }
                }

                return new DirectoryDeleteResult
                {
                    IsDeleted = true
                };
            }
            catch (SqlException ex) when (ex.Number == 547)
            {
                return new DirectoryDeleteResult
                {
                    IsDeleted = false,
                    WarningMessage = ReferenceDirectorySqlHelpers.CreateDeleteBlockedMessage("FRPD", ex)
                };
            }
        }

        /// <summary>
        /// Same flow as DeleteFrpdItem, applied to one FRPDVD link row identified by IDFRPDVD.
        /// </summary>
        public DirectoryDeleteResult DeleteFrpdvdItem(int id)
        {
            if (id <= 0)
            {
                throw new InvalidOperationException("Не выбрана запись FRPDVD для удаления.");
            }

            try
            {
                using (var connection = ReferenceDirectorySqlHelpers.CreateConnection())
                {
                    connection.Open();

                    var blockers = ReferenceDirectorySqlHelpers.LoadDeleteBlockersFromForeignKeys(connection, "FRPDVD", id);
                    if (blockers.Count > 0)
                    {
                        return new DirectoryDeleteResult
                        {
                            IsDeleted = false,
                            WarningMessage = ReferenceDirectorySqlHelpers.CreateDeleteBlockedMessage("FRPDVD", blockers)
                        };
                    }

                    using (var command = new SqlCommand(
                        "\r\n" +
                        "DELETE FROM dbo.FRPDVD\r\n" +
                        "WHERE IDFRPDVD = @Id;\r\n" +
                        "\r\n" +
                        "SELECT @@ROWCOUNT;",
                        connection))
                    {
                        command.CommandTimeout = 60;
                        command.Parameters.Add("@Id", SqlDbType.Int).Value = id;

                        if (Convert.ToInt32(command.ExecuteScalar()) == 0)
                        {
                            throw new InvalidOperationException("Запись FRPDVD для удаления не найдена.");
                        }
                    }
                }

                return new DirectoryDeleteResult
                {
                    IsDeleted = true
                };
            }
            catch (SqlException ex) when (ex.Number == 547)
            {
                return new DirectoryDeleteResult
                {
                    IsDeleted = false,
                    WarningMessage = ReferenceDirectorySqlHelpers.CreateDeleteBlockedMessage("FRPDVD", ex)
                };
            }
        }

        /// <summary>
        /// Returns every FRPD row ordered by name then id. Each row carries its parent's name and a
        /// comma-separated list of linked activity names.
        /// </summary>
        public IReadOnlyList<FrpdDirectoryItem> LoadFrpdItems()
        {
            var items = new List<FrpdDirectoryItem>();

            // The LEFT self-join keeps rows without a parent, leaving ParentName null. The
            // subquery joins ", " and each distinct name in alphabetical order. STUFF then removes
            // the first two characters, and ISNULL turns "no links" into an empty string. Example:
            // links to names B, A, A give DISTINCT A, B, then ", A, B", then "A, B".
            using (var connection = ReferenceDirectorySqlHelpers.CreateConnection())
            using (var command = new SqlCommand(
                "\r\n" +
                "SELECT\r\n" +
                "    fr.IDFRPD AS Id,\r\n" +
                "    fr.IDFRPDR AS ParentId,\r\n" +
                "    parent.NMFRPD AS ParentName,\r\n" +
                "    fr.NMFRPD AS Name,\r\n" +
                "    fr.KDFRPDLC AS LocalCode,\r\n" +
                "    fr.FRPDGUID AS Guid,\r\n" +
                "    fr.DTSZFRPD AS CreatedOn,\r\n" +
                "    fr.DTLKFRPD AS LiquidatedOn,\r\n" +
                "    ISNULL(\r\n" +
                "        STUFF((\r\n" +
                "            SELECT ', ' + activity.ActivityName\r\n" +
                "            FROM\r\n" +
                "            (\r\n" +
                "                SELECT DISTINCT sp.NMVDDO AS ActivityName\r\n" +
                "                FROM dbo.FRPDVD link\r\n" +
                "                JOIN dbo.SPVDDO sp ON sp.IDSPVDDO = link.IDSPVDDO\r\n" +
                "                WHERE link.IDFRPD = fr.IDFRPD\r\n" +
                "            ) activity\r\n" +
                "            ORDER BY activity.ActivityName\r\n" +
                "            FOR XML PATH(''), TYPE\r\n" +
                "        ).value('.', 'nvarchar(max)'), 1, 2, ''),\r\n" +
                "        ''\r\n" +
                "    ) AS ActivityNames\r\n" +
                "FROM dbo.FRPD fr\r\n" +
                "LEFT JOIN dbo.FRPD parent ON parent.IDFRPD = fr.IDFRPDR\r\n" +
                "ORDER BY fr.NMFRPD, fr.IDFRPD;",
                connection))
            {
                connection.Open();
                command.CommandTimeout = 60;

                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Columns are read by their SQL aliases; the nullable columns use the
                        // nullable getters so database NULLs become null values.
                        items.Add(new FrpdDirectoryItem
                        {
                            ActivityNames = ReferenceDirectorySqlHelpers.GetString(reader, "ActivityNames"),
                            CreatedOn = ReferenceDirectorySqlHelpers.GetNullableDateTime(reader, "CreatedOn"),
                            Guid = ReferenceDirectorySqlHelpers.GetString(reader, "Guid"),
                            Id = ReferenceDirectorySqlHelpers.GetInt32(reader, "Id"),
                            LiquidatedOn = ReferenceDirectorySqlHelpers.GetNullableDateTime(reader, "LiquidatedOn"),
                            LocalCode = ReferenceDirectorySqlHelpers.GetString(reader, "LocalCode"),
                            Name = ReferenceDirectorySqlHelpers.GetString(reader, "Name"),
                            ParentId = ReferenceDirectorySqlHelpers.GetNullableInt32(reader, "ParentId"),
                            ParentName = ReferenceDirectorySqlHelpers.GetString(reader, "ParentName")
                        });
                    }
                }
            }

            return items;
        }

        /// <summary>
        /// Id/name pairs for all FRPD rows, ordered by name then id; the helper receives only the
        /// SQL text, so it handles the connection itself.
        /// </summary>
        public IReadOnlyList<DirectoryLookupItem> LoadFrpdReferences()
        {
            return ReferenceDirectorySqlHelpers.LoadLookupItems(
                "\r\n" +
                "SELECT\r\n" +
                "    fr.IDFRPD AS Id,\r\n" +
                "    fr.NMFRPD AS Name\r\n" +
                "FROM dbo.FRPD fr\r\n" +
                "ORDER BY fr.NMFRPD, fr.IDFRPD;");
        }

        /// <summary>
        /// Returns the links of one FRPD row with their activity names, ordered by name then link
        /// id. frpdId is not validated, and an id with no links yields an empty list. The inner
        /// JOIN omits any link whose SPVDDO row is missing.
        /// </summary>
        public IReadOnlyList<FrpdvdDirectoryItem> LoadFrpdvdItems(int frpdId)
        {
            var items = new List<FrpdvdDirectoryItem>();

            using (var connection = ReferenceDirectorySqlHelpers.CreateConnection())
            using (var command = new SqlCommand(
                "\r\n" +
                "SELECT\r\n" +
                "    link.IDFRPDVD AS Id,\r\n" +
                "    link.IDFRPD AS FrpdId,\r\n" +
                "    link.IDSPVDDO AS ActivityId,\r\n" +
                "    sp.NMVDDO AS ActivityName\r\n" +
                "FROM dbo.FRPDVD link\r\n" +
                "JOIN dbo.SPVDDO sp ON sp.IDSPVDDO = link.IDSPVDDO\r\n" +
                "WHERE link.IDFRPD = @FrpdId\r\n" +
                "ORDER BY sp.NMVDDO, link.IDFRPDVD;",
                connection))
            {
                connection.Open();
                command.CommandTimeout = 60;
                command.Parameters.Add("@FrpdId", SqlDbType.Int).Value = frpdId;

                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        items.Add(new FrpdvdDirectoryItem
                        {
                            ActivityId = ReferenceDirectorySqlHelpers.GetInt32(reader, "ActivityId"),
                            ActivityName = ReferenceDirectorySqlHelpers.GetString(reader, "ActivityName"),
                            FrpdId = ReferenceDirectorySqlHelpers.GetInt32(reader, "FrpdId"),
                            Id = ReferenceDirectorySqlHelpers.GetInt32(reader, "Id")
                        });
                    }
                }
            }

            return items;
        }

        /// <summary>
        /// Id/name pairs for all SPVDDO rows, ordered by name then id, through the same lookup
        /// helper.
        /// </summary>
        public IReadOnlyList<DirectoryLookupItem> LoadSpvddoReferences()
        {
            return ReferenceDirectorySqlHelpers.LoadLookupItems(
                "\r\n" +
                "SELECT\r\n" +
                "    sp.IDSPVDDO AS Id,\r\n" +
                "    sp.NMVDDO AS Name\r\n" +
                "FROM dbo.SPVDDO sp\r\n" +
                "ORDER BY sp.NMVDDO, sp.IDSPVDDO;");
        }

        /// <summary>
        /// Overwrites every editable column of one FRPD row. Unlike AddFrpdItem, a blank GUID is
        /// not replaced with a generated one; the normalized null value is passed on and the
        /// uniqueness check is skipped.
        /// </summary>
        public void UpdateFrpdItem(FrpdDirectoryItem item)
        {
            var normalizedItem = NormalizeFrpdItem(item);
            // Checked after normalization, so a null item or a bad field is reported before a
            // missing id.
            if (normalizedItem.Id <= 0)
            {
                throw new InvalidOperationException("Не выбрана запись FRPD для изменения.");
            }

            using (var connection = ReferenceDirectorySqlHelpers.CreateConnection())
            using (var command = new SqlCommand(
                "\r\n" +
                "UPDATE dbo.FRPD\r\n" +
                "SET IDFRPDR = @ParentId,\r\n" +
                "    NMFRPD = @Name,\r\n" +
                "    KDFRPDLC = @LocalCode,\r\n" +
                "    FRPDGUID = @Guid,\r\n" +
                "    DTSZFRPD = @CreatedOn,\r\n" +
                "    DTLKFRPD = @LiquidatedOn\r\n" +
                "WHERE IDFRPD = @Id;\r\n" +
                "\r\n" +
                "SELECT @@ROWCOUNT;",
                connection))
            {
                connection.Open();
                // Passing the row's own id excludes it, so keeping the current GUID is not
                // reported as a duplicate. Example: row 7 saved with the GUID only row 7 holds
                // counts 0 and passes.
                EnsureFrpdGuidIsUnique(connection, normalizedItem.Guid, normalizedItem.Id);

                command.CommandTimeout = 60;
                command.Parameters.Add("@Id", SqlDbType.Int).Value = normalizedItem.Id;
                ReferenceDirectorySqlHelpers.AddNullableIntParameter(command, "@ParentId", normalizedItem.ParentId);
                command.Parameters.Add("@Name", SqlDbType.VarChar, 80).Value = normalizedItem.Name;
                ReferenceDirectorySqlHelpers.AddNullableStringParameter(command, "@LocalCode", SqlDbType.VarChar, 20, normalizedItem.LocalCode);
                ReferenceDirectorySqlHelpers.AddNullableStringParameter(command, "@Guid", SqlDbType.VarChar, 50, normalizedItem.Guid);
                ReferenceDirectorySqlHelpers.AddNullableDateTimeParameter(command, "@CreatedOn", normalizedItem.CreatedOn);
                ReferenceDirectorySqlHelpers.AddNullableDateTimeParameter(command, "@LiquidatedOn", normalizedItem.LiquidatedOn);

                try
                {
                    // A zero row count means the id no longer matches any row. This
                    // InvalidOperationException is not matched by the SqlException filter below,
                    // so it reaches the caller unchanged.
                    if (Convert.ToInt32(command.ExecuteScalar()) == 0)
                    {
                        throw new InvalidOperationException("Запись FRPD для изменения не найдена.");
                    }
                }
                catch (SqlException ex) when (ReferenceDirectorySqlHelpers.IsDuplicateViolation(ex, "IX_FRPD_FRPDGUID"))
                {
                    throw CreateFrpdDuplicateGuidException(normalizedItem.Guid);
                }
            }
        }

        /// <summary>
        /// Only IDSPVDDO is written. FrpdId from the item is used for the duplicate check but never
        /// changes which FRPD row the link belongs to.
        /// </summary>
        public void UpdateFrpdvdItem(FrpdvdDirectoryItem item)
        {
            var normalizedItem = NormalizeFrpdvdItem(item);
            // NormalizeFrpdvdItem does not check Id, so this is where a missing link id is
            // rejected.
            if (normalizedItem.Id <= 0)
            {
                throw new InvalidOperationException("Не выбрана запись FRPDVD для изменения.");
            }

            using (var connection = ReferenceDirectorySqlHelpers.CreateConnection())
            using (var command = new SqlCommand(
                "\r\n" +
                "UPDATE dbo.FRPDVD\r\n" +
                "SET IDSPVDDO = @ActivityId\r\n" +
                "WHERE IDFRPDVD = @Id;\r\n" +
                "\r\n" +
                "SELECT @@ROWCOUNT;",
                connection))
            {
                connection.Open();
                // The row's own id is excluded, so saving a link with its unchanged activity
                // passes the check.
                EnsureFrpdvdIsUnique(connection, normalizedItem.FrpdId, normalizedItem.ActivityId, normalizedItem.Id);

                command.CommandTimeout = 60;
                command.Parameters.Add("@Id", SqlDbType.Int).Value = normalizedItem.Id;
                command.Parameters.Add("@ActivityId", SqlDbType.Int).Value = normalizedItem.ActivityId;

                try
                {
                    if (Convert.ToInt32(command.ExecuteScalar()) == 0)
                    {
                        throw new InvalidOperationException("Запись FRPDVD для изменения не найдена.");
                    }
                }
                catch (SqlException ex) when (ReferenceDirectorySqlHelpers.IsDuplicateViolation(ex, "XAK1FRPDVD"))
                {
                    throw CreateFrpdvdDuplicateException();
                }
            }
        }

        /// <summary>
        /// Shared by the pre-check and the unique-index catch, so both paths produce identical text
        /// that includes the conflicting GUID.
        /// </summary>
        private static InvalidOperationException CreateFrpdDuplicateGuidException(string guid)
        {
            return new InvalidOperationException(string.Format(
                "GUID подразделения \"{0}\" уже существует в справочнике.",
                guid));
        }

        /// <summary>
        /// Shared by the pre-check and the XAK1FRPDVD catch so both report the duplicate link the
        /// same way.
        /// </summary>
        private static InvalidOperationException CreateFrpdvdDuplicateException()
        {
            return new InvalidOperationException("Выбранный вид деятельности уже существует у этой организации/подразделения.");
        }

        /// <summary>
        /// Throws if another FRPD row already holds the given GUID. The caller must pass an already
        /// open connection.
        /// </summary>
        private static void EnsureFrpdGuidIsUnique(SqlConnection connection, string guid, int? excludeId)
        {
            // A blank GUID skips the check entirely, so this check never reports rows that have no
            // GUID as conflicting with each other.
            if (string.IsNullOrWhiteSpace(guid))
            {
                return;
            }

            using (var command = new SqlCommand(
                "\r\n" +
                "SELECT COUNT(1)\r\n" +
                "FROM dbo.FRPD\r\n" +
                "WHERE FRPDGUID = @Guid\r\n" +
                "  AND (@ExcludeId IS NULL OR IDFRPD <> @ExcludeId);",
                connection))
            {
                command.CommandTimeout = 60;
                command.Parameters.Add("@Guid", SqlDbType.VarChar, 50).Value = guid;
                ReferenceDirectorySqlHelpers.AddNullableIntParameter(command, "@ExcludeId", excludeId);

                if (Convert.ToInt32(command.ExecuteScalar()) > 0)
                {
                    throw CreateFrpdDuplicateGuidException(guid);
                }
            }
        }

        /// <summary>
        /// Throws if another link already pairs this FRPD row with this activity; excludeId leaves
        /// out the link being edited, and null counts every link.
        /// </summary>
        private static void EnsureFrpdvdIsUnique(SqlConnection connection, int frpdId, int activityId, int? excludeId)
        {
            using (var command = new SqlCommand(
                "\r\n" +
                "SELECT COUNT(1)\r\n" +
                "FROM dbo.FRPDVD\r\n" +
                "WHERE IDFRPD = @FrpdId\r\n" +
                "  AND IDSPVDDO = @ActivityId\r\n" +
                "  AND (@ExcludeId IS NULL OR IDFRPDVD <> @ExcludeId);",
                connection))
            {
                command.CommandTimeout = 60;
                command.Parameters.Add("@FrpdId", SqlDbType.Int).Value = frpdId;
                command.Parameters.Add("@ActivityId", SqlDbType.Int).Value = activityId;
                ReferenceDirectorySqlHelpers.AddNullableIntParameter(command, "@ExcludeId", excludeId);

                if (Convert.ToInt32(command.ExecuteScalar()) > 0)
                {
                    throw CreateFrpdvdDuplicateException();
                }
            }
        }

        /// <summary>
        /// Trims the value and rejects it when empty or too long. Whitespace-only input counts as
        /// missing, and the length is measured after trimming. Example: "  Ab  " with maxLength 2
        /// becomes "Ab" and passes.
        /// </summary>
        private static string NormalizeRequired(string value, int maxLength, string fieldDisplayName)
        {
            var normalizedValue = string.IsNullOrWhiteSpace(value) ? string.Empty : value.Trim();
            if (normalizedValue.Length == 0)
            {
                // fieldDisplayName is inserted into the message as given, so callers pass it in
                // the grammatical form the message needs.
                throw new InvalidOperationException(string.Format("Укажите {0}.", fieldDisplayName));
            }

            if (normalizedValue.Length > maxLength)
            {
                throw new InvalidOperationException(string.Format(
                    "{0} не должно превышать {1} символов.",
                    fieldDisplayName,
                    maxLength));
            }

            return normalizedValue;
        }

        /// <summary>
        /// Trims the value and turns empty or whitespace-only input into null, so blank optional
        /// fields never reach the database as empty strings. The length limit applies only when a
        /// value remains.
        /// </summary>
        private static string NormalizeNullable(string value, int maxLength, string fieldDisplayName)
        {
            var normalizedValue = string.IsNullOrWhiteSpace(value) ? null : value.Trim();
            if (normalizedValue != null && normalizedValue.Length > maxLength)
            {
                throw new InvalidOperationException(string.Format(
                    "{0} не должно превышать {1} символов.",
                    fieldDisplayName,
                    maxLength));
            }

            return normalizedValue;
        }

        /// <summary>
        /// Builds a new item instead of changing the caller's object. ActivityNames and ParentName
        /// are not copied because they come only from LoadFrpdItems and are never written.
        /// </summary>
        private static FrpdDirectoryItem NormalizeFrpdItem(FrpdDirectoryItem item)
        {
            if (item == null)
            {
                throw new InvalidOperationException("Не передана запись FRPD.");
            }

            var normalizedItem = new FrpdDirectoryItem
            {
                CreatedOn = item.CreatedOn,
                Guid = NormalizeNullable(item.Guid, 50, "GUID подразделения"),
                Id = item.Id,
                LiquidatedOn = item.LiquidatedOn,
                LocalCode = NormalizeNullable(item.LocalCode, 20, "Локальный код организации/подразделения"),
                Name = NormalizeRequired(item.Name, 80, "организацию/подразделение"),
                ParentId = item.ParentId.HasValue && item.ParentId.Value > 0 ? item.ParentId.Value : (int?)null
            };

            // The self-reference check needs Id > 0 because a new item has no id yet and so cannot
            // name itself as parent.
            if (normalizedItem.Id > 0 && normalizedItem.ParentId.HasValue && normalizedItem.ParentId.Value == normalizedItem.Id)
            {
                throw new InvalidOperationException("Организация/подразделение не может ссылаться на себя как на родительскую запись.");
            }

            return normalizedItem;
        }

        /// <summary>
        /// Requires positive FrpdId and ActivityId and copies only those and Id; ActivityName is
        /// display data and is dropped. Id is left for the update method to check.
        /// </summary>
        private static FrpdvdDirectoryItem NormalizeFrpdvdItem(FrpdvdDirectoryItem item)
        {
            if (item == null)
            {
                throw new InvalidOperationException("Не передана запись FRPDVD.");
            }

            if (item.FrpdId <= 0)
            {
                throw new InvalidOperationException("Не выбрана организация/подразделение для вида деятельности.");
            }

            if (item.ActivityId <= 0)
            {
                throw new InvalidOperationException("Укажите вид деятельности организации.");
            }

            return new FrpdvdDirectoryItem
            {
                ActivityId = item.ActivityId,
                FrpdId = item.FrpdId,
                Id = item.Id
            };
        }
    }
}
