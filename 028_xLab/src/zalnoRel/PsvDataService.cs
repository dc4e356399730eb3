/*
 * Provides the SQL Server data access behind the PSV document screens. It handles lookups of
 * customers, verifiers, document forms and instruments, and add, update and delete for the SPOI
 * and SPNMTP directories. It also saves, verifies and deletes PSV documents, whose lines are
 * dbo.EKZMK rows that share one NNZVPV value. Each public method opens its own connection through
 * CreateConnection and the class keeps no fields, so calls do not depend on one another.
 * Multi-step writes (saving a document, saving or resetting verification, deleting a document or
 * some of its lines) run in one SqlTransaction that private helpers receive as arguments, so a
 * throw anywhere leaves the transaction uncommitted. Directory writes instead run separate
 * pre-check queries and map SQL Server duplicate-key and constraint errors to readable messages or
 * delete results.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace ZALNOREL
{
    /// <summary>
    /// Has no instance fields. Every method builds its own connection and commands, so an instance
    /// can be created per call or kept, with no setup order required.
    /// </summary>
    internal sealed class PsvDataService
    {
        /// <summary>
        /// Returns true when any EKZMK row already carries the trimmed number, ignoring rows whose
        /// number equals excludeDocumentNumber. A blank or null number returns false without
        /// touching the database. Example: while renaming document "A-1" to "A-2", passing "A-1" as
        /// the exclude value ignores A-1's own rows, so only another document already numbered
        /// "A-2" makes this true.
        /// </summary>
        public bool DocumentNumberExists(string documentNumber, string excludeDocumentNumber)
        {
            string normalizedNumber = NormalizeDocumentNumber(documentNumber);
            // NormalizeDocumentNumber returns null for null, empty or whitespace input, so a blank
            // number is never looked up.
            if (normalizedNumber == null)
            {
                return false;
            }

            // This query text is repeated in the private transactional DocumentNumberExists
            // overload used by SaveDocument; changing the match rule here means changing it there
            // too.
            const string sql =
@"
SELECT COUNT(1)
FROM dbo.EKZMK
WHERE NNZVPV = @DocumentNumber
  AND (@ExcludeDocumentNumber = N'' OR NNZVPV <> @ExcludeDocumentNumber);";

            using (SqlConnection connection = CreateConnection())
            using (SqlCommand command = new SqlCommand(sql, connection))
            {
                connection.Open();
                // A sixty-second timeout is set on the read and directory commands. Several
                // transaction helpers further down leave the provider default instead.
                command.CommandTimeout = 60;
                command.Parameters.Add("@DocumentNumber", SqlDbType.NVarChar, 60).Value = normalizedNumber;
                // The exclude value is bound as given, not trimmed, and a null becomes an empty
                // string, which makes the first half of the OR true so every row counts.
                command.Parameters.Add("@ExcludeDocumentNumber", SqlDbType.NVarChar, 60).Value = excludeDocumentNumber ?? string.Empty;

                // COUNT(1) always yields exactly one row, so ExecuteScalar returns a number here;
                // any value above zero means the number is taken.
                return Convert.ToInt32(command.ExecuteScalar()) > 0;
            }
        }

        /// <summary>
        /// Lists only organisations that own at least one EKZ instrument. The inner JOIN to FRPD
        /// drops owners without an FRPD row, and GROUP BY folds the many instruments of one owner
        /// into a single entry sorted by name.
        /// </summary>
        public IReadOnlyList<CustomerReference> LoadCustomers()
        {
            const string sql =
@"
SELECT
    z.IDFRPDV AS CustomerId,
    fr.NMFRPD AS CustomerName
FROM dbo.EKZ z
JOIN dbo.FRPD fr ON fr.IDFRPD = z.IDFRPDV
WHERE z.IDFRPDV IS NOT NULL
GROUP BY z.IDFRPDV, fr.NMFRPD
ORDER BY fr.NMFRPD;";

            List<CustomerReference> result = new List<CustomerReference>();

            using (SqlConnection connection = CreateConnection())
            using (SqlCommand command = new SqlCommand(sql, connection))
            {
                connection.Open();
                command.CommandTimeout = 60;

                using (SqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // GetString turns a NULL FRPD name into an empty string, so entries never
                        // carry a null CustomerName.
                        result.Add(new CustomerReference
                        {
                            CustomerId = GetInt32(reader, "CustomerId"),
                            CustomerName = GetString(reader, "CustomerName")
                        });
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Returns PRSN people whose PRFIO is not blank. NULLIF turns a trimmed empty name into
        /// NULL, which IS NOT NULL then drops. Names are returned as stored, untrimmed, and ordered
        /// by PRFIO.
        /// </summary>
        public IReadOnlyList<PersonReference> LoadVerifiers()
        {
            const string sql =
@"
SELECT
    p.IDPRSN AS PersonId,
    p.PRFIO AS FullName
FROM dbo.PRSN p
WHERE NULLIF(LTRIM(RTRIM(p.PRFIO)), N'') IS NOT NULL
ORDER BY p.PRFIO;";

            List<PersonReference> result = new List<PersonReference>();

            using (SqlConnection connection = CreateConnection())
            using (SqlCommand command = new SqlCommand(sql, connection))
            {
                connection.Open();
                command.CommandTimeout = 60;

                using (SqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        result.Add(new PersonReference
                        {
                            PersonId = GetInt32(reader, "PersonId"),
                            FullName = GetString(reader, "FullName")
                        });
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the document forms offered for a verification result. The flag selects the SPVDD
        /// kind id, and only VDODVDD link rows with IDSPVDOD 2 are joined. Because LinkTypeId is
        /// part of the DISTINCT output, a form reachable through two link rows appears once per
        /// link type. Each entry carries the same pair of ids that InsertVerificationDocument later
        /// stores in DMS as IDFRDMS and IDVDODVDD.
        /// </summary>
        public IReadOnlyList<DocumentFormReference> LoadVerificationDocumentForms(bool isPassed)
        {
            const string sql =
@"
SELECT DISTINCT
    fr.IDFRDMS AS DocumentFormId,
    v.IDVDODVDD AS LinkTypeId,
    sp.NMVDD AS DocumentKindName,
    fr.NMFRD AS DocumentFormName
FROM dbo.FRDMS fr
JOIN dbo.SPVDD sp ON sp.IDSPVDD = fr.IDSPVDD
JOIN dbo.VDODVDD v ON v.IDSPVDD = fr.IDSPVDD
WHERE v.IDSPVDOD = 2
  AND fr.IDSPVDD = @DocumentTypeId
ORDER BY fr.NMFRD, v.IDVDODVDD;";

            List<DocumentFormReference> result = new List<DocumentFormReference>();

            using (SqlConnection connection = CreateConnection())
            using (SqlCommand command = new SqlCommand(sql, connection))
            {
                connection.Open();
                command.CommandTimeout = 60;
                // Only the kind ids 6 and 2 can be chosen here. Both are in the (2, 6, 8) filter
                // used by LoadDocumentLines and DeleteVerificationDocuments, so a document created
                // with these forms is shown and replaced by those queries.
                command.Parameters.Add("@DocumentTypeId", SqlDbType.Int).Value = isPassed ? 6 : 2;

                using (SqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        result.Add(new DocumentFormReference
                        {
                            DocumentFormId = GetInt32(reader, "DocumentFormId"),
                            LinkTypeId = GetInt32(reader, "LinkTypeId"),
                            DocumentKindName = GetString(reader, "DocumentKindName"),
                            DocumentFormName = GetString(reader, "DocumentFormName")
                        });
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Reads the whole SPOI directory, ordered by name, then code, then id. The id tie-breaker
        /// keeps rows with equal names in a stable order between loads.
        /// </summary>
        public IReadOnlyList<SpoiDirectoryItem> LoadSpoiItems()
        {
            const string sql =
@"
SELECT
    s.IDSPOI AS Id,
    s.KDOI AS Code,
    s.NMOI AS Name
FROM dbo.SPOI s
ORDER BY s.NMOI, s.KDOI, s.IDSPOI;";

            List<SpoiDirectoryItem> result = new List<SpoiDirectoryItem>();

            using (SqlConnection connection = CreateConnection())
            using (SqlCommand command = new SqlCommand(sql, connection))
            {
                connection.Open();
                command.CommandTimeout = 60;

                using (SqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        result.Add(new SpoiDirectoryItem
                        {
                            Id = GetInt32(reader, "Id"),
                            Code = GetString(reader, "Code"),
                            Name = GetString(reader, "Name")
                        });
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Inserts a SPOI row and returns its new IDSPOI from SCOPE_IDENTITY. Code and name are
        /// trimmed and length-checked, then checked for uniqueness with separate queries so the
        /// user gets a message naming the clashing value. The catch filters handle a unique-index
        /// error raised by the INSERT itself, which the pre-checks did not see, and turn it into
        /// the same messages.
        /// </summary>
        public int AddSpoiItem(SpoiDirectoryItem item)
        {
            // NormalizeSpoiItem throws for a blank code or name, a code longer than 3 or a name
            // longer than 80 characters, all before a connection is created.
            SpoiDirectoryItem normalized = NormalizeSpoiItem(item);

            const string sql =
@"
INSERT INTO dbo.SPOI
(
    KDOI,
    NMOI
)
VALUES
(
    @Code,
    @Name
);

SELECT CAST(SCOPE_IDENTITY() AS int);";

            using (SqlConnection connection = CreateConnection())
            using (SqlCommand command = new SqlCommand(sql, connection))
            {
                connection.Open();
                // Passing null as excludeId makes every existing SPOI row count, because the new
                // row has no id yet. These checks run on the open connection without a
                // transaction.
                EnsureSpoiCodeIsUnique(connection, normalized.Code, null);
                EnsureSpoiNameIsUnique(connection, normalized.Name, null);
                command.CommandTimeout = 60;
                // The parameter sizes 3 and 80 equal the limits NormalizeSpoiItem enforces, so a
                // normalized value always fits the parameter.
                command.Parameters.Add("@Code", SqlDbType.VarChar, 3).Value = normalized.Code;
                command.Parameters.Add("@Name", SqlDbType.VarChar, 80).Value = normalized.Name;

                try
                {
                    // The batch's last statement is the identity SELECT; its CAST to int gives
                    // Convert.ToInt32 a plain integer to convert.
                    return Convert.ToInt32(command.ExecuteScalar());
                }
                catch (SqlException ex) when (IsSpoiDuplicateCodeViolation(ex))
                {
                    // The filter chooses the message by the index name in the error text: XAK2SPOI
                    // means the code clashed, XAK1SPOI the name. Any other SqlException, or one
                    // naming neither index, propagates unchanged.
                    throw CreateSpoiDuplicateCodeException(normalized.Code, ex);
                }
                catch (SqlException ex) when (IsSpoiDuplicateNameViolation(ex))
                {
                    throw CreateSpoiDuplicateNameException(normalized.Name, ex);
                }
            }
        }

        /// <summary>
        /// Overwrites the code and name of the SPOI row given by item.Id. Normalization and
        /// uniqueness checks match AddSpoiItem, except that the row's own id is excluded. Saving a
        /// row with its current code or name unchanged is therefore not a conflict, while taking
        /// another row's code is.
        /// </summary>
        public void UpdateSpoiItem(SpoiDirectoryItem item)
        {
            SpoiDirectoryItem normalized = NormalizeSpoiItem(item);
            // Runs after normalization, so a blank field is reported before a missing id. Ids of
            // zero or below mean nothing was selected.
            if (normalized.Id <= 0)
            {
                throw new InvalidOperationException("Не выбрана запись SPOI для изменения.");
            }

            const string sql =
@"
UPDATE dbo.SPOI
SET KDOI = @Code,
    NMOI = @Name
WHERE IDSPOI = @Id;

SELECT @@ROWCOUNT;";

            using (SqlConnection connection = CreateConnection())
            using (SqlCommand command = new SqlCommand(sql, connection))
            {
                connection.Open();
                // Passing normalized.Id skips the edited row, so only other rows with the same
                // code count as duplicates.
                EnsureSpoiCodeIsUnique(connection, normalized.Code, normalized.Id);
                EnsureSpoiNameIsUnique(connection, normalized.Name, normalized.Id);
                command.CommandTimeout = 60;
                command.Parameters.Add("@Id", SqlDbType.Int).Value = normalized.Id;
                command.Parameters.Add("@Code", SqlDbType.VarChar, 3).Value = normalized.Code;
                command.Parameters.Add("@Name", SqlDbType.VarChar, 80).Value = normalized.Name;

                try
                {
                    // Zero affected rows means no SPOI row has this id. The
                    // InvalidOperationException thrown here is not a SqlException, so it passes
                    // through the catch filters below unchanged.
                    if (Convert.ToInt32(command.ExecuteScalar()) == 0)
                    {
                        throw new InvalidOperationException("Запись SPOI для изменения не найдена.");
                    }
                }
                catch (SqlException ex) when (IsSpoiDuplicateCodeViolation(ex))
                {
                    // Same index-name mapping as in AddSpoiItem; the original SqlException is kept
                    // as the inner exception.
                    throw CreateSpoiDuplicateCodeException(normalized.Code, ex);
                }
                catch (SqlException ex) when (IsSpoiDuplicateNameViolation(ex))
                {
                    throw CreateSpoiDuplicateNameException(normalized.Name, ex);
                }
            }
        }

        /// <summary>
        /// Deletes a SPOI row unless something references it. A blocked delete returns IsDeleted
        /// false with a warning instead of throwing. Referencing rows in FRATGR, PRATGR, PRSTOI and
        /// TIPS are counted first so the warning can list tables with counts. If the DELETE still
        /// fails with error 547, the catch builds a warning from the constraint name found in the
        /// error text.
        /// </summary>
        public SpoiDeleteResult DeleteSpoiItem(int id)
        {
            // An invalid id throws before the try block, so it is not converted into a warning
            // result.
            if (id <= 0)
            {
                throw new InvalidOperationException("Не выбрана запись SPOI для удаления.");
            }

            try
            {
                using (SqlConnection connection = CreateConnection())
                {
                    connection.Open();
                    // Runs on the same connection but without a transaction, so the blocker count
                    // and the DELETE are separate statements.
                    List<DeleteBlockerInfo> blockers = LoadSpoiDeleteBlockers(connection, id);
                    if (blockers.Count > 0)
                    {
                        // Blocked deletes leave the row in place and report why through
                        // WarningMessage. Callers must check IsDeleted rather than rely on an
                        // exception.
                        return new SpoiDeleteResult
                        {
                            IsDeleted = false,
                            WarningMessage = CreateSpoiDeleteBlockedMessage(blockers)
                        };
                    }

                    const string sql =
@"
DELETE FROM dbo.SPOI
WHERE IDSPOI = @Id;

SELECT @@ROWCOUNT;";

                    using (SqlCommand command = new SqlCommand(sql, connection))
                    {
                        command.CommandTimeout = 60;
                        command.Parameters.Add("@Id", SqlDbType.Int).Value = id;

                        // After a clean blocker check, zero affected rows means the id does not
                        // exist. This case throws rather than returning IsDeleted false.
                        if (Convert.ToInt32(command.ExecuteScalar()) == 0)
                        {
                            throw new InvalidOperationException("Запись SPOI для удаления не найдена.");
                        }
                    }

                    return new SpoiDeleteResult
                    {
                        IsDeleted = true
                    };
                }
            }
            catch (SqlException ex) when (ex.Number == 547)
            {
                // SQL Server error 547 reports a statement that conflicts with a constraint, here
                // a reference the blocker query did not list. Other SQL errors propagate to the
                // caller.
                return new SpoiDeleteResult
                {
                    IsDeleted = false,
                    WarningMessage = CreateSpoiDeleteBlockedMessage(ex)
                };
            }
        }

        /// <summary>
        /// Reads the SPNMTP directory ordered by name, then id. A NULL NMTPSP reaches the caller as
        /// an empty string through GetString.
        /// </summary>
        public IReadOnlyList<SpnmtpDirectoryItem> LoadSpnmtpItems()
        {
            const string sql =
@"
SELECT
    s.IDSPNMTP AS Id,
    s.NMTP AS Name,
    s.NMTPSP AS SpecialName
FROM dbo.SPNMTP s
ORDER BY s.NMTP, s.IDSPNMTP;";

            List<SpnmtpDirectoryItem> result = new List<SpnmtpDirectoryItem>();

            using (SqlConnection connection = CreateConnection())
            using (SqlCommand command = new SqlCommand(sql, connection))
            {
                connection.Open();
                command.CommandTimeout = 60;

                using (SqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        result.Add(new SpnmtpDirectoryItem
                        {
                            Id = GetInt32(reader, "Id"),
                            Name = GetString(reader, "Name"),
                            SpecialName = GetString(reader, "SpecialName")
                        });
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Inserts a SPNMTP row and returns its new id. Only the name has a pre-check for
        /// uniqueness; the special name is optional and is not checked.
        /// </summary>
        public int AddSpnmtpItem(SpnmtpDirectoryItem item)
        {
            SpnmtpDirectoryItem normalized = NormalizeSpnmtpItem(item);

            const string sql =
@"
INSERT INTO dbo.SPNMTP
(
    NMTP,
    NMTPSP
)
VALUES
(
    @Name,
    @SpecialName
);

SELECT CAST(SCOPE_IDENTITY() AS int);";

            using (SqlConnection connection = CreateConnection())
            using (SqlCommand command = new SqlCommand(sql, connection))
            {
                connection.Open();
                EnsureSpnmtpNameIsUnique(connection, normalized.Name, null);
                command.CommandTimeout = 60;
                command.Parameters.Add("@Name", SqlDbType.NVarChar, 150).Value = normalized.Name;
                // A blank special name was turned into null by NormalizeOptionalSpnmtpValue, so it
                // is stored as SQL NULL rather than as an empty string.
                command.Parameters.Add("@SpecialName", SqlDbType.VarChar, 150).Value = (object)normalized.SpecialName ?? DBNull.Value;

                try
                {
                    return Convert.ToInt32(command.ExecuteScalar());
                }
                catch (SqlException ex) when (IsSpnmtpDuplicateNameViolation(ex))
                {
                    // Only a duplicate-key error naming XAK1SPNMTP maps to the duplicate-name
                    // message; any other SqlException propagates.
                    throw CreateSpnmtpDuplicateNameException(normalized.Name, ex);
                }
            }
        }

        /// <summary>
        /// Same flow as UpdateSpoiItem for SPNMTP: normalize, require an id above zero, check the
        /// name against the other rows, update, then treat zero affected rows as a missing record.
        /// </summary>
        public void UpdateSpnmtpItem(SpnmtpDirectoryItem item)
        {
            SpnmtpDirectoryItem normalized = NormalizeSpnmtpItem(item);
            if (normalized.Id <= 0)
            {
                throw new InvalidOperationException("Не выбрана запись SPNMTP для изменения.");
            }

            const string sql =
@"
UPDATE dbo.SPNMTP
SET NMTP = @Name,
    NMTPSP = @SpecialName
WHERE IDSPNMTP = @Id;

SELECT @@ROWCOUNT;";

            using (SqlConnection connection = CreateConnection())
            using (SqlCommand command = new SqlCommand(sql, connection))
            {
                connection.Open();
                EnsureSpnmtpNameIsUnique(connection, normalized.Name, normalized.Id);
                command.CommandTimeout = 60;
                command.Parameters.Add("@Id", SqlDbType.Int).Value = normalized.Id;
                command.Parameters.Add("@Name", SqlDbType.NVarChar, 150).Value = normalized.Name;
                command.Parameters.Add("@SpecialName", SqlDbType.VarChar, 150).Value = (object)normalized.SpecialName ?? DBNull.Value;

                try
                {
                    if (Convert.ToInt32(command.ExecuteScalar()) == 0)
                    {
                        throw new InvalidOperationException("Запись SPNMTP для изменения не найдена.");
                    }
                }
                catch (SqlException ex) when (IsSpnmtpDuplicateNameViolation(ex))
                {
                    throw CreateSpnmtpDuplicateNameException(normalized.Name, ex);
                }
            }
        }

        /// <summary>
        /// Mirrors DeleteSpoiItem for SPNMTP, with TIPS as the only table counted before the
        /// DELETE. A 547 error still yields a blocked result, naming FK_TIPS_SPNMTP when that name
        /// appears in the error text.
        /// </summary>
        public SpnmtpDeleteResult DeleteSpnmtpItem(int id)
        {
            if (id <= 0)
            {
                throw new InvalidOperationException("Не выбрана запись SPNMTP для удаления.");
            }

            try
            {
                using (SqlConnection connection = CreateConnection())
                {
                    connection.Open();
                    List<DeleteBlockerInfo> blockers = LoadSpnmtpDeleteBlockers(connection, id);
                    if (blockers.Count > 0)
                    {
                        return new SpnmtpDeleteResult
                        {
                            IsDeleted = false,
                            WarningMessage = CreateSpnmtpDeleteBlockedMessage(blockers)
                        };
                    }

                    const string sql =
@"
DELETE FROM dbo.SPNMTP
WHERE IDSPNMTP = @Id;

SELECT @@ROWCOUNT;";

                    using (SqlCommand command = new SqlCommand(sql, connection))
                    {
                        command.CommandTimeout = 60;
                        command.Parameters.Add("@Id", SqlDbType.Int).Value = id;

                        if (Convert.ToInt32(command.ExecuteScalar()) == 0)
                        {
                            throw new InvalidOperationException("Запись SPNMTP для удаления не найдена.");
                        }
                    }

                    return new SpnmtpDeleteResult
                    {
                        IsDeleted = true
                    };
                }
            }
            catch (SqlException ex) when (ex.Number == 547)
            {
                return new SpnmtpDeleteResult
                {
                    IsDeleted = false,
                    WarningMessage = CreateSpnmtpDeleteBlockedMessage(ex)
                };
            }
        }

        /// <summary>
        /// Builds one summary per distinct non-blank NNZVPV by aggregating its EKZMK rows. The flag
        /// selects one of two sets: open documents, where no row has an issue date, or documents
        /// whose latest issue date falls within the current calendar year. Open documents are
        /// sorted by their latest acceptance date and closed ones by their latest issue date, both
        /// then by number descending.
        /// </summary>
        public IReadOnlyList<PsvDocumentSummary> LoadDocuments(bool loadClosedDocumentsForCurrentYear)
        {
            // Only the HAVING and ORDER BY fragments change with the flag, and both come from
            // constant text; dates still go in as parameters. MAX ignores NULLs, so MAX(DTVDM) is
            // NULL only when every line lacks an issue date. A document with one issued line out
            // of three therefore counts as closed. CustomerId and CustomerName are filled only
            // when all lines share one owner: COUNT(DISTINCT IDFRPDV) = 1 yields that owner,
            // otherwise the id is NULL and the name empty. DepartmentName is the alphabetically
            // lowest FRPD name among the lines.
            string sql =
@"
SELECT
    m.NNZVPV AS DocumentNumber,
    MAX(m.DTPRM) AS AcceptedOn,
    MAX(m.DTVDM) AS IssuedOn,
    MIN(dep.NMFRPD) AS DepartmentName,
    CASE WHEN COUNT(DISTINCT z.IDFRPDV) = 1 THEN MIN(z.IDFRPDV) ELSE NULL END AS CustomerId,
    CASE WHEN COUNT(DISTINCT z.IDFRPDV) = 1 THEN MIN(ownerOrg.NMFRPD) ELSE N'' END AS CustomerName,
    COUNT(*) AS ItemCount,
    SUM(CASE WHEN m.DTVDM IS NOT NULL THEN 1 ELSE 0 END) AS IssuedCount,
    SUM(CASE WHEN m.GDN = 1 THEN 1 ELSE 0 END) AS PassedCount,
    SUM(CASE WHEN m.GDN = 0 THEN 1 ELSE 0 END) AS FailedCount
FROM dbo.EKZMK m
JOIN dbo.EKZ z ON z.IDEKZ = m.IDEKZ
LEFT JOIN dbo.FRPD dep ON dep.IDFRPD = m.IDFRPD
LEFT JOIN dbo.FRPD ownerOrg ON ownerOrg.IDFRPD = z.IDFRPDV
WHERE NULLIF(LTRIM(RTRIM(m.NNZVPV)), N'') IS NOT NULL
GROUP BY m.NNZVPV
HAVING " +
(loadClosedDocumentsForCurrentYear
    ? "MAX(m.DTVDM) >= @IssuedFrom AND MAX(m.DTVDM) < @IssuedTo"
    : "MAX(m.DTVDM) IS NULL") +
@"
ORDER BY " +
(loadClosedDocumentsForCurrentYear
    ? "MAX(m.DTVDM) DESC"
    : "MAX(m.DTPRM) DESC") +
@", m.NNZVPV DESC;";

            List<PsvDocumentSummary> result = new List<PsvDocumentSummary>();

            DateTime currentDate = DateTime.Today;
            // The window is half-open at midnight: for any day of year Y, issuedFrom is 1 January
            // of Y and issuedTo is 1 January of Y+1. An issue late on 31 December of Y counts, and
            // one on the next New Year's Day does not.
            DateTime issuedFrom = new DateTime(currentDate.Year, 1, 1);
            DateTime issuedTo = issuedFrom.AddYears(1);

            using (SqlConnection connection = CreateConnection())
            using (SqlCommand command = new SqlCommand(sql, connection))
            {
                // The parameters are added only when the chosen HAVING text uses them; the
                // open-documents query has neither @IssuedFrom nor @IssuedTo.
                if (loadClosedDocumentsForCurrentYear)
                {
                    command.Parameters.Add("@IssuedFrom", SqlDbType.DateTime).Value = issuedFrom;
                    command.Parameters.Add("@IssuedTo", SqlDbType.DateTime).Value = issuedTo;
                }

                connection.Open();
                command.CommandTimeout = 60;

                using (SqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        string documentNumber = GetString(reader, "DocumentNumber");
                        // For stored documents the key equals the number. IsDraft is false because
                        // every row here comes from EKZMK.
                        result.Add(new PsvDocumentSummary
                        {
                            DocumentKey = documentNumber,
                            DocumentNumber = documentNumber,
                            AcceptedOn = GetNullableDateTime(reader, "AcceptedOn"),
                            IssuedOn = GetNullableDateTime(reader, "IssuedOn"),
                            DepartmentName = GetString(reader, "DepartmentName"),
                            CustomerId = GetNullableInt32(reader, "CustomerId"),
                            CustomerName = GetString(reader, "CustomerName"),
                            ItemCount = GetInt32(reader, "ItemCount"),
                            IssuedCount = GetInt32(reader, "IssuedCount"),
                            PassedCount = GetInt32(reader, "PassedCount"),
                            FailedCount = GetInt32(reader, "FailedCount"),
                            IsDraft = false
                        });
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Returns every EKZMK row of one document together with its instrument, type, directory
        /// and verifier details. LEFT JOINs keep lines whose type size, type, name, area,
        /// verification type or verifier is missing; those fields then read as empty strings or
        /// nulls. OUTER APPLY attaches at most one DMS document per line: the one with the latest
        /// DTD among link types with IDSPVDOD 2 and forms of kinds 2, 6 or 8. A line with several
        /// such documents shows only the newest.
        /// </summary>
        public IReadOnlyList<PsvDocumentLine> LoadDocumentLines(string documentNumber)
        {
            const string sql =
@"
SELECT
    m.IDEKZMK AS CardId,
    z.IDEKZ AS InstrumentId,
    z.IDTPRZ AS TypeSizeId,
    z.NNZV AS SerialNumber,
    z.NNIN AS InventoryNumber,
    ownerOrg.NMFRPD AS CustomerName,
    tips.TP AS InstrumentType,
    names.NMTP AS InstrumentName,
    areas.NMOI AS MeasurementArea,
    sizeInfo.DPZN AS RangeText,
    sizeInfo.NNGSRS AS RegistryNumber,
    sizeInfo.HRTC AS AccuracyText,
    verificationType.NMVDMK AS VerificationType,
    m.PRMK AS PeriodMonths,
    m.DTPRM AS AcceptedOn,
    m.DTVDM AS IssuedOn,
    m.GDN AS IsPassed,
    m.DTMKFK AS VerificationPerformedOn,
    m.IDPRSN AS VerifierId,
    verifier.PRFIO AS VerifierName,
    m.NNNKL AS StickerNumber,
    verificationDocument.IDFRDMS AS VerificationDocumentFormId,
    verificationDocument.IDVDODVDD AS VerificationDocumentLinkTypeId,
    verificationDocument.NNDMS AS VerificationDocumentNumber,
    verificationDocument.DTDMS AS VerificationDocumentDate,
    m.PRCHNPGDN AS RejectionReason,
    m.DSEKZMK AS Notes
FROM dbo.EKZMK m
JOIN dbo.EKZ z ON z.IDEKZ = m.IDEKZ
LEFT JOIN dbo.FRPD ownerOrg ON ownerOrg.IDFRPD = z.IDFRPDV
LEFT JOIN dbo.TPRZ sizeInfo ON sizeInfo.IDTPRZ = z.IDTPRZ
LEFT JOIN dbo.TIPS tips ON tips.IDTIPS = sizeInfo.IDTIPS
LEFT JOIN dbo.SPNMTP names ON names.IDSPNMTP = tips.IDSPNMTP
LEFT JOIN dbo.SPOI areas ON areas.IDSPOI = tips.IDSPOI
LEFT JOIN dbo.SPVDMK verificationType ON verificationType.IDSPVDMK = m.IDSPVDMK
LEFT JOIN dbo.PRSN verifier ON verifier.IDPRSN = m.IDPRSN
OUTER APPLY
(
    SELECT TOP (1)
        d.IDFRDMS,
        d.IDVDODVDD,
        d.NND AS NNDMS,
        d.DTD AS DTDMS
    FROM dbo.DMS d
    JOIN dbo.VDODVDD vdd ON vdd.IDVDODVDD = d.IDVDODVDD
    JOIN dbo.FRDMS frdms ON frdms.IDFRDMS = d.IDFRDMS
    JOIN dbo.SPVDD spvdd ON spvdd.IDSPVDD = frdms.IDSPVDD
    WHERE d.IDOD = m.IDEKZMK
      AND vdd.IDSPVDOD = 2
      AND spvdd.IDSPVDD IN (2, 6, 8)
    ORDER BY d.DTD DESC
) verificationDocument
WHERE m.NNZVPV = @DocumentNumber
ORDER BY areas.NMOI, names.NMTP, tips.TP, z.NNZV;";

            List<PsvDocumentLine> result = new List<PsvDocumentLine>();

            using (SqlConnection connection = CreateConnection())
            using (SqlCommand command = new SqlCommand(sql, connection))
            {
                connection.Open();
                command.CommandTimeout = 60;
                // The number is bound as given, not trimmed, so it must equal the stored NNZVPV
                // text.
                command.Parameters.Add("@DocumentNumber", SqlDbType.NVarChar, 60).Value = documentNumber;

                using (SqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // TypeSizeId and PeriodMonths are read with GetInt32, so their columns
                        // must not be NULL for these rows. IsPendingInsert false marks every line
                        // as already stored in EKZMK.
                        result.Add(new PsvDocumentLine
                        {
                            CardId = GetInt32(reader, "CardId"),
                            InstrumentId = GetInt32(reader, "InstrumentId"),
                            TypeSizeId = GetInt32(reader, "TypeSizeId"),
                            SerialNumber = GetString(reader, "SerialNumber"),
                            InventoryNumber = GetString(reader, "InventoryNumber"),
                            CustomerName = GetString(reader, "CustomerName"),
                            InstrumentType = GetString(reader, "InstrumentType"),
                            InstrumentName = GetString(reader, "InstrumentName"),
                            MeasurementArea = GetString(reader, "MeasurementArea"),
                            RangeText = GetString(reader, "RangeText"),
                            RegistryNumber = GetString(reader, "RegistryNumber"),
                            AccuracyText = GetString(reader, "AccuracyText"),
                            VerificationType = GetString(reader, "VerificationType"),
                            PeriodMonths = GetInt32(reader, "PeriodMonths"),
                            AcceptedOn = GetNullableDateTime(reader, "AcceptedOn"),
                            IssuedOn = GetNullableDateTime(reader, "IssuedOn"),
                            IsPassed = GetNullableBoolean(reader, "IsPassed"),
                            VerificationPerformedOn = GetNullableDateTime(reader, "VerificationPerformedOn"),
                            VerifierId = GetNullableInt32(reader, "VerifierId"),
                            VerifierName = GetString(reader, "VerifierName"),
                            StickerNumber = GetString(reader, "StickerNumber"),
                            VerificationDocumentFormId = GetNullableInt32(reader, "VerificationDocumentFormId"),
                            VerificationDocumentLinkTypeId = GetNullableInt32(reader, "VerificationDocumentLinkTypeId"),
                            VerificationDocumentNumber = GetString(reader, "VerificationDocumentNumber"),
                            VerificationDocumentDate = GetNullableDateTime(reader, "VerificationDocumentDate"),
                            RejectionReason = GetString(reader, "RejectionReason"),
                            Notes = GetString(reader, "Notes"),
                            IsPendingInsert = false
                        });
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Lists every EKZ instrument owned by one customer, with display data and a summary of
        /// where a new EKZMK row's values would come from. instrumentTemplate is the instrument's
        /// own latest EKZMK row, and typeTemplate is the latest row of any instrument with the same
        /// type size. Both sort by DTPRM descending, with a NULL date replaced by a fixed earliest
        /// date so it sorts last, then by the highest IDEKZMK. HasTemplate is true when either row
        /// exists or a period is found through EKZMCP/TPRMCP, TPRMCP by type size, or TIPS.PRMKGR.
        /// TemplateSource names the first of these sources that applies, in that order.
        /// </summary>
        public IReadOnlyList<AvailableInstrumentItem> LoadCustomerInstruments(int customerId)
        {
            const string sql =
@"
SELECT
    z.IDEKZ AS InstrumentId,
    z.IDTPRZ AS TypeSizeId,
    z.NNZV AS SerialNumber,
    z.NNIN AS InventoryNumber,
    ownerOrg.NMFRPD AS CustomerName,
    tips.TP AS InstrumentType,
    names.NMTP AS InstrumentName,
    areas.NMOI AS MeasurementArea,
    sizeInfo.NNGSRS AS RegistryNumber,
    sizeInfo.DPZN AS RangeText,
    sizeInfo.HRTC AS AccuracyText,
    CASE
        WHEN instrumentTemplate.LastDocumentNumber IS NOT NULL
             OR typeTemplate.LastDocumentNumber IS NOT NULL
             OR COALESCE(periodByInstrument.PRMK, periodByType.PRMK, tips.PRMKGR) IS NOT NULL
            THEN CAST(1 AS bit)
        ELSE CAST(0 AS bit)
    END AS HasTemplate,
    COALESCE(instrumentTemplate.LastDocumentNumber, typeTemplate.LastDocumentNumber) AS LastDocumentNumber,
    COALESCE(instrumentTemplate.LastAcceptedOn, typeTemplate.LastAcceptedOn) AS LastAcceptedOn,
    CASE
        WHEN instrumentTemplate.LastDocumentNumber IS NOT NULL THEN N'История прибора'
        WHEN typeTemplate.LastDocumentNumber IS NOT NULL THEN N'Шаблон по типоразмеру'
        WHEN COALESCE(periodByInstrument.PRMK, periodByType.PRMK) IS NOT NULL THEN N'Период из TPRMCP'
        WHEN tips.PRMKGR IS NOT NULL THEN N'Регистрационный период из TIPS'
        ELSE N''
    END AS TemplateSource
FROM dbo.EKZ z
LEFT JOIN dbo.FRPD ownerOrg ON ownerOrg.IDFRPD = z.IDFRPDV
LEFT JOIN dbo.TPRZ sizeInfo ON sizeInfo.IDTPRZ = z.IDTPRZ
LEFT JOIN dbo.TIPS tips ON tips.IDTIPS = sizeInfo.IDTIPS
LEFT JOIN dbo.SPNMTP names ON names.IDSPNMTP = tips.IDSPNMTP
LEFT JOIN dbo.SPOI areas ON areas.IDSPOI = tips.IDSPOI
OUTER APPLY
(
    SELECT TOP (1)
        history.NNZVPV AS LastDocumentNumber,
        history.DTPRM AS LastAcceptedOn
    FROM dbo.EKZMK history
    WHERE history.IDEKZ = z.IDEKZ
    ORDER BY ISNULL(history.DTPRM, CONVERT(datetime, '19000101', 112)) DESC, history.IDEKZMK DESC
) instrumentTemplate
OUTER APPLY
(
    SELECT TOP (1)
        history.NNZVPV AS LastDocumentNumber,
        history.DTPRM AS LastAcceptedOn
    FROM dbo.EKZMK history
    JOIN dbo.EKZ instrumentOfSameType ON instrumentOfSameType.IDEKZ = history.IDEKZ
    WHERE instrumentOfSameType.IDTPRZ = z.IDTPRZ
    ORDER BY ISNULL(history.DTPRM, CONVERT(datetime, '19000101', 112)) DESC, history.IDEKZMK DESC
) typeTemplate
OUTER APPLY
(
    SELECT TOP (1)
        t.PRMK
    FROM dbo.EKZMCP e
    JOIN dbo.TPRMCP t ON t.IDTPRMCP = e.IDTPRMCP
    WHERE e.IDEKZ = z.IDEKZ
    ORDER BY e.IDEKZMCP DESC, t.IDTPRMCP DESC
) periodByInstrument
OUTER APPLY
(
    SELECT TOP (1)
        t.PRMK
    FROM dbo.TPRMCP t
    WHERE t.IDTPRZ = z.IDTPRZ
    ORDER BY t.IDTPRMCP DESC
) periodByType
WHERE z.IDFRPDV = @CustomerId
ORDER BY names.NMTP, tips.TP, sizeInfo.DPZN, z.NNZV;";

            List<AvailableInstrumentItem> result = new List<AvailableInstrumentItem>();

            using (SqlConnection connection = CreateConnection())
            using (SqlCommand command = new SqlCommand(sql, connection))
            {
                connection.Open();
                command.CommandTimeout = 60;
                command.Parameters.Add("@CustomerId", SqlDbType.Int).Value = customerId;

                using (SqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // HasTemplate comes from a CASE whose two branches both cast a literal
                        // bit, so it is never NULL and GetBoolean can read it without a null
                        // check.
                        result.Add(new AvailableInstrumentItem
                        {
                            InstrumentId = GetInt32(reader, "InstrumentId"),
                            TypeSizeId = GetInt32(reader, "TypeSizeId"),
                            SerialNumber = GetString(reader, "SerialNumber"),
                            InventoryNumber = GetString(reader, "InventoryNumber"),
                            CustomerName = GetString(reader, "CustomerName"),
                            InstrumentType = GetString(reader, "InstrumentType"),
                            InstrumentName = GetString(reader, "InstrumentName"),
                            MeasurementArea = GetString(reader, "MeasurementArea"),
                            RegistryNumber = GetString(reader, "RegistryNumber"),
                            RangeText = GetString(reader, "RangeText"),
                            AccuracyText = GetString(reader, "AccuracyText"),
                            HasTemplate = GetBoolean(reader, "HasTemplate"),
                            LastDocumentNumber = GetString(reader, "LastDocumentNumber"),
                            LastAcceptedOn = GetNullableDateTime(reader, "LastAcceptedOn"),
                            TemplateSource = GetString(reader, "TemplateSource")
                        });
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Returns one pseudo-instrument per TPRZ type size, shaped like the
        /// LoadCustomerInstruments rows so both can fill the same list. InstrumentId is 0, and
        /// serial, inventory number and customer are empty strings. Only type-level sources feed
        /// HasTemplate and TemplateSource here (type history, TPRMCP by type size, TIPS.PRMKGR),
        /// since there is no concrete instrument. A pending line built from such a row is accepted
        /// by IsPendingLineReadyForSave only once it has a serial number;
        /// ResolveInstrumentIdForPendingLine then finds or creates the EKZ row.
        /// </summary>
        public IReadOnlyList<AvailableInstrumentItem> LoadInstrumentTypes()
        {
            const string sql =
@"
SELECT
    0 AS InstrumentId,
    sizeInfo.IDTPRZ AS TypeSizeId,
    CAST(N'' AS nvarchar(30)) AS SerialNumber,
    CAST(N'' AS nvarchar(30)) AS InventoryNumber,
    CAST(N'' AS nvarchar(255)) AS CustomerName,
    tips.TP AS InstrumentType,
    names.NMTP AS InstrumentName,
    areas.NMOI AS MeasurementArea,
    sizeInfo.NNGSRS AS RegistryNumber,
    sizeInfo.DPZN AS RangeText,
    sizeInfo.HRTC AS AccuracyText,
    CASE
        WHEN typeTemplate.LastDocumentNumber IS NOT NULL
             OR periodByType.PRMK IS NOT NULL
             OR tips.PRMKGR IS NOT NULL
            THEN CAST(1 AS bit)
        ELSE CAST(0 AS bit)
    END AS HasTemplate,
    typeTemplate.LastDocumentNumber AS LastDocumentNumber,
    typeTemplate.LastAcceptedOn AS LastAcceptedOn,
    CASE
        WHEN typeTemplate.LastDocumentNumber IS NOT NULL THEN N'Шаблон по типоразмеру'
        WHEN periodByType.PRMK IS NOT NULL THEN N'Период из TPRMCP'
        WHEN tips.PRMKGR IS NOT NULL THEN N'Регистрационный период из TIPS'
        ELSE N''
    END AS TemplateSource
FROM dbo.TPRZ sizeInfo
LEFT JOIN dbo.TIPS tips ON tips.IDTIPS = sizeInfo.IDTIPS
LEFT JOIN dbo.SPNMTP names ON names.IDSPNMTP = tips.IDSPNMTP
LEFT JOIN dbo.SPOI areas ON areas.IDSPOI = tips.IDSPOI
OUTER APPLY
(
    SELECT TOP (1)
        history.NNZVPV AS LastDocumentNumber,
        history.DTPRM AS LastAcceptedOn
    FROM dbo.EKZMK history
    JOIN dbo.EKZ instrumentOfSameType ON instrumentOfSameType.IDEKZ = history.IDEKZ
    WHERE instrumentOfSameType.IDTPRZ = sizeInfo.IDTPRZ
    ORDER BY ISNULL(history.DTPRM, CONVERT(datetime, '19000101', 112)) DESC, history.IDEKZMK DESC
) typeTemplate
OUTER APPLY
(
    SELECT TOP (1)
        t.PRMK
    FROM dbo.TPRMCP t
    WHERE t.IDTPRZ = sizeInfo.IDTPRZ
    ORDER BY t.IDTPRMCP DESC
) periodByType
ORDER BY names.NMTP, tips.TP, sizeInfo.DPZN, sizeInfo.NNGSRS;";

            List<AvailableInstrumentItem> result = new List<AvailableInstrumentItem>();

            using (SqlConnection connection = CreateConnection())
            using (SqlCommand command = new SqlCommand(sql, connection))
            {
                connection.Open();
                command.CommandTimeout = 60;

                using (SqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        result.Add(new AvailableInstrumentItem
                        {
                            InstrumentId = GetInt32(reader, "InstrumentId"),
                            TypeSizeId = GetInt32(reader, "TypeSizeId"),
                            SerialNumber = GetString(reader, "SerialNumber"),
                            InventoryNumber = GetString(reader, "InventoryNumber"),
                            CustomerName = GetString(reader, "CustomerName"),
                            InstrumentType = GetString(reader, "InstrumentType"),
                            InstrumentName = GetString(reader, "InstrumentName"),
                            MeasurementArea = GetString(reader, "MeasurementArea"),
                            RegistryNumber = GetString(reader, "RegistryNumber"),
                            RangeText = GetString(reader, "RangeText"),
                            AccuracyText = GetString(reader, "AccuracyText"),
                            HasTemplate = GetBoolean(reader, "HasTemplate"),
                            LastDocumentNumber = GetString(reader, "LastDocumentNumber"),
                            LastAcceptedOn = GetNullableDateTime(reader, "LastAcceptedOn"),
                            TemplateSource = GetString(reader, "TemplateSource")
                        });
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Checks, outside any transaction, whether any candidate line's instrument already sits in
        /// another open document of the same customer. A customer id of zero or below, or a null
        /// list, returns an empty list without connecting. The filtering and querying are shared
        /// with SaveDocument through LoadOpenDocumentConflicts, which SaveDocument calls inside its
        /// own transaction.
        /// </summary>
        public IReadOnlyList<OpenDocumentConflictInfo> FindOpenDocumentConflicts(
            int customerId,
            string currentDocumentNumber,
            IEnumerable<PsvDocumentLine> candidateLines)
        {
            if (customerId <= 0 || candidateLines == null)
            {
                return new List<OpenDocumentConflictInfo>();
            }

            using (SqlConnection connection = CreateConnection())
            {
                connection.Open();
                return LoadOpenDocumentConflicts(connection, null, customerId, currentDocumentNumber, candidateLines);
            }
        }

        /// <summary>
        /// Clears the verification result of one EKZMK line and deletes its attached verification
        /// DMS documents in one transaction. If the line does not exist, ClearLineVerificationCore
        /// throws and the transaction is disposed without Commit, so nothing is deleted.
        /// </summary>
        public void ResetLineVerification(int cardId)
        {
            if (cardId <= 0)
            {
                throw new InvalidOperationException("Не выбрана строка EKZMK для отмены проверки.");
            }

            using (SqlConnection connection = CreateConnection())
            {
                connection.Open();
                using (SqlTransaction transaction = connection.BeginTransaction())
                {
                    // Clearing runs first, so a missing card id fails before any DMS row is
                    // touched.
                    ClearLineVerificationCore(connection, transaction, cardId);
                    DeleteVerificationDocuments(connection, transaction, cardId);
                    transaction.Commit();
                }
            }
        }

        /// <summary>
        /// Writes a verification result to one line and replaces its verification document.
        /// Existing DMS rows of the verification kinds are always deleted. A new one is inserted
        /// only when the result carries a non-blank document number, so with a blank number the
        /// line ends up with no verification document.
        /// </summary>
        public void SaveLineVerification(int cardId, VerificationEditResult result)
        {
            if (cardId <= 0)
            {
                throw new InvalidOperationException("Не выбрана строка EKZMK для сохранения результата поверки.");
            }

            if (result == null)
            {
                throw new ArgumentNullException("result");
            }

            using (SqlConnection connection = CreateConnection())
            {
                connection.Open();
                using (SqlTransaction transaction = connection.BeginTransaction())
                {
                    // The EKZMK update runs before the DMS changes; if the card id does not exist
                    // it throws, and no DMS row is deleted or added.
                    SaveLineVerificationCore(connection, transaction, cardId, result);
                    // Deleting before inserting leaves exactly the one new document, so the TOP
                    // (1) in LoadDocumentLines has nothing older to choose between.
                    DeleteVerificationDocuments(connection, transaction, cardId);

                    if (!string.IsNullOrWhiteSpace(result.VerificationDocumentNumber))
                    {
                        // This check runs after the update and delete have already executed.
                        // Throwing here still undoes them, because Commit is never reached and the
                        // disposed transaction rolls back.
                        if (result.DocumentFormId <= 0 || result.DocumentLinkTypeId <= 0)
                        {
                            throw new InvalidOperationException("Для документа поверки не определена форма или связь с объектом.");
                        }

                        // The DMS date is the result's VerificationDate, the same value
                        // SaveLineVerificationCore writes to EKZMK.DTMKFK.
                        InsertVerificationDocument(
                            connection,
                            transaction,
                            cardId,
                            result.DocumentLinkTypeId,
                            result.DocumentFormId,
                            result.VerificationDocumentNumber,
                            result.VerificationDate);
                    }

                    transaction.Commit();
                }
            }
        }

        /// <summary>
        /// Batch form of the reset. NormalizeCardIds removes duplicates and rejects a null list, an
        /// empty list or any id of zero or below before connecting. All lines are then cleared in
        /// one transaction, so one missing id undoes the resets already done for the other lines.
        /// </summary>
        public void ResetLineVerification(IEnumerable<int> cardIds)
        {
            List<int> normalizedCardIds = NormalizeCardIds(
                cardIds,
                "Не выбрана строка EKZMK для отмены поверки.",
                "Не выбрано ни одной строки EKZMK для отмены поверки.");

            using (SqlConnection connection = CreateConnection())
            {
                connection.Open();
                using (SqlTransaction transaction = connection.BeginTransaction())
                {
                    foreach (int cardId in normalizedCardIds)
                    {
                        ClearLineVerificationCore(connection, transaction, cardId);
                        DeleteVerificationDocuments(connection, transaction, cardId);
                    }

                    transaction.Commit();
                }
            }
        }

        /// <summary>
        /// Applies the same result (verifier, pass flag, sticker, date, rejection reason and
        /// document) to every listed line in one transaction. Each line gets its own DMS row with
        /// the same number and form but a new GUID. The null check on result runs before the ids
        /// are normalized.
        /// </summary>
        public void SaveLineVerification(IEnumerable<int> cardIds, VerificationEditResult result)
        {
            if (result == null)
            {
                throw new ArgumentNullException("result");
            }

            List<int> normalizedCardIds = NormalizeCardIds(
                cardIds,
                "Не выбрана строка EKZMK для сохранения результата поверки.",
                "Не выбрано ни одной строки EKZMK для сохранения результата поверки.");

            using (SqlConnection connection = CreateConnection())
            {
                connection.Open();
                using (SqlTransaction transaction = connection.BeginTransaction())
                {
                    foreach (int cardId in normalizedCardIds)
                    {
                        SaveLineVerificationCore(connection, transaction, cardId, result);
                        DeleteVerificationDocuments(connection, transaction, cardId);

                        if (!string.IsNullOrWhiteSpace(result.VerificationDocumentNumber))
                        {
                            // The check depends only on result, so with a document number and a
                            // missing form or link type it throws on the first line and rolls
                            // everything back.
                            if (result.DocumentFormId <= 0 || result.DocumentLinkTypeId <= 0)
                            {
                                throw new InvalidOperationException("Для документа поверки не определена форма или связь с объектом.");
                            }

                            InsertVerificationDocument(
                                connection,
                                transaction,
                                cardId,
                                result.DocumentLinkTypeId,
                                result.DocumentFormId,
                                result.VerificationDocumentNumber,
                                result.VerificationDate);
                        }
                    }

                    transaction.Commit();
                }
            }
        }

        /// <summary>
        /// Creates a new document or updates an existing one and appends pending lines, all in one
        /// transaction. currentDocumentNumber is the number the document had when it was opened;
        /// null or blank means a new draft. The steps run in order: reject a number used by another
        /// document, reject pending instruments already in another open document of the customer,
        /// rewrite number and dates on the existing rows, then insert one EKZMK row per pending
        /// line. Lines whose duplicate key is already in the document, or for which no template is
        /// found, are skipped and counted in the result.
        /// </summary>
        public DocumentSaveResult SaveDocument(string currentDocumentNumber, DocumentEditorResult document, IEnumerable<PsvDocumentLine> pendingLines)
        {
            if (document == null)
            {
                throw new ArgumentNullException("document");
            }

            // A blank number throws before any connection is opened.
            string normalizedNumber = NormalizeDocumentNumber(document.DocumentNumber);
            if (normalizedNumber == null)
            {
                throw new InvalidOperationException("Номер ПСВ не заполнен.");
            }

            // The trimmed number is written back into document, so UpdateDocumentHeader stores it
            // and the caller sees the normalized value.
            document.DocumentNumber = normalizedNumber;

            // Lines lacking both an instrument id and a type size with a non-blank serial are
            // dropped without error. The rest are grouped case-insensitively by
            // GetPendingLineSaveKey, and the first line of each group is kept. Two lines for
            // instrument 42 both give "ID:42" and collapse into one. A null pendingLines simply
            // means no new lines.
            List<PsvDocumentLine> linesToSave = pendingLines == null
                ? new List<PsvDocumentLine>()
                : pendingLines
                    .Where(IsPendingLineReadyForSave)
                    .GroupBy(GetPendingLineSaveKey, StringComparer.OrdinalIgnoreCase)
                    .Select(group => group.First())
                    .ToList();

            using (SqlConnection connection = CreateConnection())
            {
                connection.Open();

                using (SqlTransaction transaction = connection.BeginTransaction())
                {
                    // Runs inside the transaction. The exclusion lets the document keep its own
                    // number, while renaming it to a number another document already uses fails.
                    if (DocumentNumberExists(connection, transaction, normalizedNumber, currentDocumentNumber))
                    {
                        throw new InvalidOperationException(string.Format("ПСВ с номером \"{0}\" уже существует.", normalizedNumber));
                    }

                    // Open-document conflicts are checked only when a customer is set.
                    // LoadOpenDocumentConflicts looks only at lines that carry both a type size
                    // and a non-blank serial number.
                    if (document.CustomerId.HasValue)
                    {
                        List<OpenDocumentConflictInfo> conflicts = LoadOpenDocumentConflicts(
                            connection,
                            transaction,
                            document.CustomerId.Value,
                            currentDocumentNumber,
                            linesToSave);

                        if (conflicts.Count > 0)
                        {
                            // Any conflict aborts the whole save; BuildOpenDocumentConflictMessage
                            // lists up to five of them.
                            throw new InvalidOperationException(BuildOpenDocumentConflictMessage(conflicts));
                        }
                    }

                    int updatedCount = 0;

                    // For an existing document, every EKZMK row with the old number gets the new
                    // number and dates before new lines are added. Zero updated rows means the
                    // opened document no longer has any rows.
                    if (!string.IsNullOrWhiteSpace(currentDocumentNumber))
                    {
                        updatedCount = UpdateDocumentHeader(connection, transaction, currentDocumentNumber, document);

                        if (updatedCount == 0)
                        {
                            throw new InvalidOperationException("Строки EKZMK для выбранного ПСВ не найдены.");
                        }
                    }

                    int insertedCount = 0;
                    int skippedDuplicateCount = 0;
                    int skippedWithoutTemplateCount = 0;
                    // Keys of the lines already stored under the new number. Because the header
                    // update ran first, this includes the rows just renamed. The set is
                    // case-insensitive and grows as lines are inserted.
                    HashSet<string> existingDuplicateKeys = LoadDocumentDuplicateKeys(connection, transaction, normalizedNumber);
                    int verificationTypeId = 0;
                    // The verification type id is loaded once, on the first line that is actually
                    // inserted. A save that inserts nothing never queries SPVDMK and cannot fail
                    // on it.
                    bool verificationTypeLoaded = false;

                    foreach (PsvDocumentLine pendingLine in linesToSave)
                    {
                        // DuplicateKey comes from the pending line itself. A blank key aborts the
                        // whole save rather than skipping just this line.
                        string duplicateKey = pendingLine.DuplicateKey;
                        if (string.IsNullOrWhiteSpace(duplicateKey))
                        {
                            throw new InvalidOperationException("Не удалось определить ключ дубликата для строки ПСВ.");
                        }

                        // The identity object only carries the key; whether it is a duplicate is
                        // decided against the set loaded from the database.
                        InstrumentIdentityInfo instrumentIdentity = new InstrumentIdentityInfo
                        {
                            DuplicateKey = duplicateKey
                        };

                        // A duplicate line is counted and skipped, not treated as an error, and
                        // the rest of the document still saves.
                        if (existingDuplicateKeys.Contains(instrumentIdentity.DuplicateKey))
                        {
                            skippedDuplicateCount++;
                            continue;
                        }

                        // May insert a new EKZ instrument inside the transaction; if a later step
                        // throws, that insert is rolled back with everything else.
                        int instrumentId = ResolveInstrumentIdForPendingLine(connection, transaction, document, pendingLine);
                        // The template lookup needs the resolved instrument id. For an instrument
                        // just created there is no own history, so only the type-size history or
                        // the fallback can match.
                        EkzMkTemplate template = LoadTemplate(connection, transaction, instrumentId);

                        // A line with no template is counted and skipped. An EKZ row created for
                        // it by ResolveInstrumentIdForPendingLine stays in the transaction and is
                        // committed with the rest.
                        if (template == null)
                        {
                            skippedWithoutTemplateCount++;
                            continue;
                        }

                        if (!verificationTypeLoaded)
                        {
                            verificationTypeId = LoadVerificationTypeId(connection, transaction);
                            verificationTypeLoaded = true;
                        }

                        // Every inserted row gets the same verification type id, the document's
                        // number and dates, and field values copied from this line's template.
                        int insertedEkzMkId = InsertEkzMk(connection, transaction, verificationTypeId, document, normalizedNumber, instrumentId, template, pendingLine);

                        // A document number on the pending line requires both form and link type
                        // ids; missing either aborts the whole save.
                        if (!string.IsNullOrWhiteSpace(pendingLine.VerificationDocumentNumber))
                        {
                            if (!pendingLine.VerificationDocumentFormId.HasValue || !pendingLine.VerificationDocumentLinkTypeId.HasValue)
                            {
                                throw new InvalidOperationException("Для новой строки EKZMK не определена форма документа поверки.");
                            }

                            // The DMS date falls back from the line's document date to its
                            // verification date and then to the document's acceptance date, so a
                            // date is always supplied.
                            InsertVerificationDocument(
                                connection,
                                transaction,
                                insertedEkzMkId,
                                pendingLine.VerificationDocumentLinkTypeId.GetValueOrDefault(),
                                pendingLine.VerificationDocumentFormId.GetValueOrDefault(),
                                pendingLine.VerificationDocumentNumber,
                                pendingLine.VerificationDocumentDate ?? pendingLine.VerificationPerformedOn ?? document.AcceptedOn);
                        }

                        // Adding the key here stops a later line with the same duplicate key but a
                        // different save key from being inserted twice. An example is an "ID:"
                        // line and a "NEW:" line for the same type and serial.
                        existingDuplicateKeys.Add(instrumentIdentity.DuplicateKey);
                        insertedCount++;
                    }

                    // A new draft must end with at least one inserted line. An existing document
                    // may be saved with only header changes, even when every pending line was
                    // skipped.
                    if (string.IsNullOrWhiteSpace(currentDocumentNumber) && insertedCount == 0)
                    {
                        throw new InvalidOperationException("Черновик нельзя сохранить без строк EKZMK.");
                    }

                    // Everything before this point is undone if any step throws, because the
                    // transaction is disposed without Commit.
                    transaction.Commit();

                    // UpdatedEkzMkCount is the number of existing rows renamed and redated by the
                    // header update; it is 0 for a new draft.
                    return new DocumentSaveResult
                    {
                        DocumentNumber = normalizedNumber,
                        InsertedEkzMkCount = insertedCount,
                        SkippedDuplicateCount = skippedDuplicateCount,
                        SkippedWithoutTemplateCount = skippedWithoutTemplateCount,
                        UpdatedEkzMkCount = updatedCount
                    };
                }
            }
        }

        /// <summary>
        /// Removes a whole document. It refuses when any of five child tables reference the
        /// document's EKZMK rows. Otherwise it deletes the EKZMKFCTVL children, then the DMS rows
        /// whose link type has IDSPVDOD 2, then the EKZMK rows, all in one transaction.
        /// </summary>
        public DocumentDeleteResult DeleteDocument(string documentNumber)
        {
            if (string.IsNullOrWhiteSpace(documentNumber))
            {
                throw new InvalidOperationException("Не выбран документ для удаления.");
            }

            using (SqlConnection connection = CreateConnection())
            {
                connection.Open();

                using (SqlTransaction transaction = connection.BeginTransaction())
                {
                    // Tables with no referencing rows are already filtered out in SQL, so any
                    // entry here blocks the delete. The message lists "table: count" pairs, for
                    // example "EKZMKND: 3, FRPTMK: 1".
                    List<DeleteBlockerInfo> blockers = LoadDeleteBlockers(connection, transaction, documentNumber);
                    if (blockers.Count > 0)
                    {
                        string blockerSummary = string.Join(
                            ", ",
                            blockers.Select(blocker => string.Format("{0}: {1}", blocker.TableName, blocker.RowCount)));

                        throw new InvalidOperationException(
                            string.Format(
                                "ПСВ не может быть удалён, потому что на его строки EKZMK есть ссылки в таблицах: {0}. По вашему правилу приложение не трогает эти таблицы.",
                                blockerSummary));
                    }

                    // Both child deletes find their rows by joining to EKZMK on the document
                    // number, so they must run while the EKZMK rows still exist; deleting the
                    // parents first would leave these joins matching nothing.
                    int deletedEkzMkFctvlCount = DeleteDocumentEkzMkFctvl(connection, transaction, documentNumber);
                    int deletedDmsCount = DeleteDocumentDms(connection, transaction, documentNumber);
                    int deletedEkzMkCount = DeleteDocumentEkzMk(connection, transaction, documentNumber);

                    // Zero EKZMK rows means no row has this number; throwing discards the child
                    // deletes along with everything else.
                    if (deletedEkzMkCount == 0)
                    {
                        throw new InvalidOperationException("Строки EKZMK для выбранного ПСВ не найдены.");
                    }

                    transaction.Commit();

                    return new DocumentDeleteResult
                    {
                        DeletedEkzMkFctvlCount = deletedEkzMkFctvlCount,
                        DeletedDmsCount = deletedDmsCount,
                        DeletedEkzMkCount = deletedEkzMkCount
                    };
                }
            }
        }

        /// <summary>
        /// Deletes selected EKZMK lines of one document, with the same blocker check and
        /// child-first order as DeleteDocument but applied per card id. Every delete also requires
        /// the line to carry documentNumber. An id that belongs to another document therefore
        /// deletes nothing and adds nothing to the counts.
        /// </summary>
        public DocumentGroupDeleteResult DeleteDocumentGroups(string documentNumber, IEnumerable<int> cardIds)
        {
            if (string.IsNullOrWhiteSpace(documentNumber))
            {
                throw new InvalidOperationException("Не выбран документ для удаления групп.");
            }

            List<int> normalizedCardIds = NormalizeCardIds(
                cardIds,
                "В списке удаляемых строк есть некорректный IDEKZMK.",
                "Не выбрано ни одной строки EKZMK для удаления.");

            using (SqlConnection connection = CreateConnection())
            {
                connection.Open();

                using (SqlTransaction transaction = connection.BeginTransaction())
                {
                    // Blocker counts are summed over all listed ids before anything is deleted.
                    // The blocker query matches by card id only, not by document number.
                    List<DeleteBlockerInfo> blockers = LoadDeleteBlockers(connection, transaction, normalizedCardIds);
                    if (blockers.Count > 0)
                    {
                        string blockerSummary = string.Join(
                            ", ",
                            blockers.Select(blocker => string.Format("{0}: {1}", blocker.TableName, blocker.RowCount)));

                        throw new InvalidOperationException(
                            string.Format(
                                "Выбранные строки EKZMK не могут быть удалены, потому что на них есть ссылки в таблицах: {0}. По вашему правилу приложение не трогает эти таблицы.",
                                blockerSummary));
                    }

                    int deletedEkzMkFctvlCount = 0;
                    int deletedEkzMkCount = 0;
                    int deletedDmsCount = 0;

                    // For each id, the EKZMKFCTVL children and the DMS rows go first, because both
                    // helpers find their rows through a join to the EKZMK row that the third call
                    // removes.
                    foreach (int cardId in normalizedCardIds)
                    {
                        deletedEkzMkFctvlCount += DeleteLineEkzMkFctvl(connection, transaction, documentNumber, cardId);
                        deletedDmsCount += DeleteLineDms(connection, transaction, documentNumber, cardId);
                        deletedEkzMkCount += DeleteLineEkzMk(connection, transaction, documentNumber, cardId);
                    }

                    // Fails only when none of the ids matched a line of this document; ids that
                    // matched nothing are otherwise ignored.
                    if (deletedEkzMkCount == 0)
                    {
                        throw new InvalidOperationException("Строки EKZMK для выбранных групп не найдены.");
                    }

                    transaction.Commit();

                    return new DocumentGroupDeleteResult
                    {
                        DeletedEkzMkFctvlCount = deletedEkzMkFctvlCount,
                        DeletedEkzMkCount = deletedEkzMkCount,
                        DeletedDmsCount = deletedDmsCount
                    };
                }
            }
        }

        /// <summary>
        /// Builds the key used to collapse repeated pending lines before saving. An existing
        /// instrument gives "ID:" plus its id, for example "ID:17". A new one gives "NEW:" plus its
        /// duplicate key, with null read as empty. The different prefixes keep an id key and a
        /// duplicate-key key from ever being equal.
        /// </summary>
        private static string GetPendingLineSaveKey(PsvDocumentLine line)
        {
            if (line == null)
            {
                // Null lines map to an empty key, though SaveDocument removes them with
                // IsPendingLineReadyForSave before grouping.
                return string.Empty;
            }

            if (line.InstrumentId > 0)
            {
                return string.Format("ID:{0}", line.InstrumentId);
            }

            return string.Format("NEW:{0}", line.DuplicateKey ?? string.Empty);
        }

        /// <summary>
        /// A line can be saved when it points to an existing instrument, or when it has a type size
        /// and a non-blank serial number from which ResolveInstrumentIdForPendingLine can find or
        /// create one.
        /// </summary>
        private static bool IsPendingLineReadyForSave(PsvDocumentLine line)
        {
            return line != null
                && (line.InstrumentId > 0
                    || (line.TypeSizeId > 0 && !string.IsNullOrWhiteSpace(line.SerialNumber)));
        }

        /// <summary>
        /// Returns the EKZ id a pending line should reference. An id above zero is used as it is.
        /// Otherwise the line must have a type size and a non-blank serial, and the document must
        /// have a customer. An existing non-deleted EKZ row with that type size, owner and trimmed
        /// serial is reused before a new one is inserted. Each failed check throws and aborts
        /// SaveDocument's transaction.
        /// </summary>
        private static int ResolveInstrumentIdForPendingLine(
            SqlConnection connection,
            SqlTransaction transaction,
            DocumentEditorResult document,
            PsvDocumentLine pendingLine)
        {
            if (pendingLine == null)
            {
                throw new InvalidOperationException("Строка ПСВ для сохранения не задана.");
            }

            if (pendingLine.InstrumentId > 0)
            {
                return pendingLine.InstrumentId;
            }

            if (pendingLine.TypeSizeId <= 0)
            {
                throw new InvalidOperationException("Для новой строки ПСВ не указан типоразмер прибора.");
            }

            // Trimmed before both the lookup and the insert, so a new EKZ row stores the trimmed
            // serial and a later lookup with the same text finds it.
            string serialNumber = string.IsNullOrWhiteSpace(pendingLine.SerialNumber)
                ? null
                : pendingLine.SerialNumber.Trim();

            if (serialNumber == null)
            {
                throw new InvalidOperationException("Для новой строки ПСВ не указан заводской номер.");
            }

            // A new instrument needs an owner, so lines added by type need a customer on the
            // document; lines with an instrument id do not reach this check.
            if (!document.CustomerId.HasValue)
            {
                throw new InvalidOperationException("Для добавления прибора по типу должен быть выбран заказчик ПСВ.");
            }

            int? existingInstrumentId = FindExistingInstrumentId(
                connection,
                transaction,
                pendingLine.TypeSizeId,
                document.CustomerId.Value,
                serialNumber);

            if (existingInstrumentId.HasValue)
            {
                return existingInstrumentId.Value;
            }

            return InsertInstrument(
                connection,
                transaction,
                pendingLine.TypeSizeId,
                document.CustomerId.Value,
                serialNumber);
        }

        /// <summary>
        /// Removes duplicate ids and validates the list for the batch methods. A null list and an
        /// empty list both raise emptyListMessage, and any id of zero or below raises
        /// invalidCardMessage. For example, 5, 5, 9 becomes the two ids 5 and 9, while 5, 0 throws
        /// the invalid-id message.
        /// </summary>
        private static List<int> NormalizeCardIds(IEnumerable<int> cardIds, string invalidCardMessage, string emptyListMessage)
        {
            if (cardIds == null)
            {
                throw new InvalidOperationException(emptyListMessage);
            }

            List<int> normalizedCardIds = cardIds.Distinct().ToList();
            if (normalizedCardIds.Count == 0)
            {
                throw new InvalidOperationException(emptyListMessage);
            }

            if (normalizedCardIds.Any(cardId => cardId <= 0))
            {
                throw new InvalidOperationException(invalidCardMessage);
            }

            return normalizedCardIds;
        }

        /// <summary>
        /// Finds an instrument by type size, owner and serial, ignoring rows with IsDeleted set; a
        /// NULL IsDeleted counts as not deleted. When several rows match, the highest IDEKZ wins.
        /// Returns null when nothing matches.
        /// </summary>
        private static int? FindExistingInstrumentId(
            SqlConnection connection,
            SqlTransaction transaction,
            int typeSizeId,
            int customerId,
            string serialNumber)
        {
            const string sql =
@"
SELECT TOP (1) z.IDEKZ
FROM dbo.EKZ z
WHERE z.IDTPRZ = @TypeSizeId
  AND z.IDFRPDV = @CustomerId
  AND z.NNZV = @SerialNumber
  AND ISNULL(z.IsDeleted, 0) = 0
ORDER BY z.IDEKZ DESC;";

            using (SqlCommand command = new SqlCommand(sql, connection, transaction))
            {
                command.CommandTimeout = 60;
                command.Parameters.Add("@TypeSizeId", SqlDbType.Int).Value = typeSizeId;
                command.Parameters.Add("@CustomerId", SqlDbType.Int).Value = customerId;
                command.Parameters.Add("@SerialNumber", SqlDbType.VarChar, 30).Value = serialNumber;

                object value = command.ExecuteScalar();
                // ExecuteScalar returns null when the query yields no row; both null and DBNull
                // map to an empty int?.
                return value == null || value == DBNull.Value
                    ? default(int?)
                    : Convert.ToInt32(value);
            }
        }

        /// <summary>
        /// Creates a minimal EKZ row with type size, owner, serial, a new GUID and IsDeleted 0,
        /// inside the caller's transaction, and returns its identity. The other EKZ columns are
        /// left to their table defaults.
        /// </summary>
        private static int InsertInstrument(
            SqlConnection connection,
            SqlTransaction transaction,
            int typeSizeId,
            int customerId,
            string serialNumber)
        {
            const string sql =
@"
INSERT INTO dbo.EKZ
(
    IDTPRZ,
    IDFRPDV,
    KLSIPR,
    NNZV,
    GUIDEKZ,
    IsDeleted
)
VALUES
(
    @TypeSizeId,
    @CustomerId,
    @Klsipr,
    @SerialNumber,
    @GuidEkz,
    0
);

SELECT CAST(SCOPE_IDENTITY() AS int);";

            using (SqlCommand command = new SqlCommand(sql, connection, transaction))
            {
                command.CommandTimeout = 60;
                command.Parameters.Add("@TypeSizeId", SqlDbType.Int).Value = typeSizeId;
                command.Parameters.Add("@CustomerId", SqlDbType.Int).Value = customerId;
                // KLSIPR is always written as 1 for instruments created here.
                command.Parameters.Add("@Klsipr", SqlDbType.Int).Value = 1;
                command.Parameters.Add("@SerialNumber", SqlDbType.VarChar, 30).Value = serialNumber;
                command.Parameters.Add("@GuidEkz", SqlDbType.UniqueIdentifier).Value = Guid.NewGuid();

                return Convert.ToInt32(command.ExecuteScalar());
            }
        }

        private static string BuildOpenDocumentConflictMessage(IEnumerable<OpenDocumentConflictInfo> conflicts)
        {
            // Conflicts repeated for the same document, type size and serial are removed
            // case-insensitively, then sorted by serial and then document number, so the message
            // lists them in a stable order.
            List<OpenDocumentConflictInfo> normalizedConflicts = (conflicts ?? new List<OpenDocumentConflictInfo>())
                .Where(conflict => conflict != null)
                .GroupBy(conflict => string.Format(
                    "{0}|{1}|{2}",
                    conflict.DocumentNumber ?? string.Empty,
                    conflict.TypeSizeId,
                    conflict.SerialNumber ?? string.Empty),
                    StringComparer.OrdinalIgnoreCase)
                .Select(group => group.First())
                .OrderBy(conflict => conflict.SerialNumber ?? string.Empty)
                .ThenBy(conflict => conflict.DocumentNumber ?? string.Empty)
                .ToList();

            // An empty or null list still produces a generic message, so callers always get text
            // to show.
            if (normalizedConflicts.Count == 0)
            {
                return "Прибор уже находится в другой открытой ПСВ этого заказчика.";
            }

            // At most five conflicts are spelled out as "serial -> document" pairs. With eight
            // distinct conflicts, five are listed and the suffix reports the remaining three.
            List<string> previewLines = normalizedConflicts
                .Take(5)
                .Select(conflict => string.Format("зав. № {0} -> {1}", conflict.SerialNumber, conflict.DocumentNumber))
                .ToList();

            string hiddenCountSuffix = normalizedConflicts.Count > previewLines.Count
                ? string.Format(" Еще конфликтов: {0}.", normalizedConflicts.Count - previewLines.Count)
                : string.Empty;

            return string.Format(
                "Приборы уже находятся в других открытых ПСВ этого заказчика: {0}.{1}",
                string.Join("; ", previewLines.ToArray()),
                hiddenCountSuffix);
        }

        /// <summary>
        /// For each candidate line, finds documents that are still open (no line has an issue date)
        /// and already contain an instrument of the same customer, type size and trimmed serial
        /// number. The document named by currentDocumentNumber is excluded, so its own lines do not
        /// count. The transaction may be null when this is called from FindOpenDocumentConflicts.
        /// </summary>
        private static List<OpenDocumentConflictInfo> LoadOpenDocumentConflicts(
            SqlConnection connection,
            SqlTransaction transaction,
            int customerId,
            string currentDocumentNumber,
            IEnumerable<PsvDocumentLine> candidateLines)
        {
            // Lines without a type size or serial number cannot be matched and are dropped. The
            // rest are deduplicated by OpenDocumentConflictKey, so repeated lines cost only one
            // query each.
            List<PsvDocumentLine> normalizedLines = candidateLines == null
                ? new List<PsvDocumentLine>()
                : candidateLines
                    .Where(line => line != null && line.TypeSizeId > 0 && !string.IsNullOrWhiteSpace(line.SerialNumber))
                    .GroupBy(line => line.OpenDocumentConflictKey, StringComparer.OrdinalIgnoreCase)
                    .Select(group => group.First())
                    .ToList();

            // Checked after filtering, so a list made only of incomplete lines also returns an
            // empty result without querying.
            if (customerId <= 0 || normalizedLines.Count == 0)
            {
                return new List<OpenDocumentConflictInfo>();
            }

            List<OpenDocumentConflictInfo> rawConflicts = new List<OpenDocumentConflictInfo>();
            // ActiveDocuments applies the same open rule as LoadDocuments: MAX(DTVDM) IS NULL, so
            // no line of the document has an issue date.
            const string sql =
@"
WITH ActiveDocuments AS
(
    SELECT m.NNZVPV
    FROM dbo.EKZMK m
    WHERE NULLIF(LTRIM(RTRIM(m.NNZVPV)), N'') IS NOT NULL
    GROUP BY m.NNZVPV
    HAVING MAX(m.DTVDM) IS NULL
)
SELECT DISTINCT
    m.NNZVPV AS DocumentNumber,
    z.IDTPRZ AS TypeSizeId,
    LTRIM(RTRIM(z.NNZV)) AS SerialNumber
FROM ActiveDocuments activeDocuments
JOIN dbo.EKZMK m ON m.NNZVPV = activeDocuments.NNZVPV
JOIN dbo.EKZ z ON z.IDEKZ = m.IDEKZ
WHERE z.IDFRPDV = @CustomerId
  AND z.IDTPRZ = @TypeSizeId
  AND LTRIM(RTRIM(z.NNZV)) = @SerialNumber
  AND (@CurrentDocumentNumber = N'' OR m.NNZVPV <> @CurrentDocumentNumber)
ORDER BY m.NNZVPV;";

            // One query per remaining line, all on the caller's connection and transaction; the
            // cost grows with the number of distinct candidates.
            foreach (PsvDocumentLine line in normalizedLines)
            {
                using (SqlCommand command = new SqlCommand(sql, connection, transaction))
                {
                    command.CommandTimeout = 60;
                    command.Parameters.Add("@CustomerId", SqlDbType.Int).Value = customerId;
                    command.Parameters.Add("@TypeSizeId", SqlDbType.Int).Value = line.TypeSizeId;
                    // Both sides are trimmed, the column in SQL and the parameter here, so leading
                    // or trailing spaces do not stop a match.
                    command.Parameters.Add("@SerialNumber", SqlDbType.VarChar, 30).Value = line.SerialNumber.Trim();
                    // A null current number becomes an empty string, which turns the exclusion
                    // off, so a new draft checks all open documents.
                    command.Parameters.Add("@CurrentDocumentNumber", SqlDbType.NVarChar, 60).Value = currentDocumentNumber ?? string.Empty;

                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            rawConflicts.Add(new OpenDocumentConflictInfo
                            {
                                DocumentNumber = GetString(reader, "DocumentNumber"),
                                TypeSizeId = GetInt32(reader, "TypeSizeId"),
                                SerialNumber = GetString(reader, "SerialNumber")
                            });
                        }
                    }
                }
            }

            // Different candidate lines can hit the same document and instrument, so the results
            // are deduplicated again by document, type size and serial before sorting.
            return rawConflicts
                .GroupBy(conflict => string.Format(
                    "{0}|{1}|{2}",
                    conflict.DocumentNumber ?? string.Empty,
                    conflict.TypeSizeId,
                    conflict.SerialNumber ?? string.Empty),
                    StringComparer.OrdinalIgnoreCase)
                .Select(group => group.First())
                .OrderBy(conflict => conflict.SerialNumber ?? string.Empty)
                .ThenBy(conflict => conflict.DocumentNumber ?? string.Empty)
                .ToList();
        }

        /// <summary>
        /// Builds an unopened connection from the AsumsSql entry in the application configuration.
        /// A missing or blank entry throws on every call, since nothing is cached. Each caller
        /// opens the connection and disposes it through its own using block.
        /// </summary>
        private static SqlConnection CreateConnection()
        {
            ConnectionStringSettings setting = ConfigurationManager.ConnectionStrings["AsumsSql"];
            if (setting == null || string.IsNullOrWhiteSpace(setting.ConnectionString))
            {
                throw new InvalidOperationException("В App.config не найдено подключение AsumsSql.");
            }

            return new SqlConnection(setting.ConnectionString);
        }

        /// <summary>
        /// Sets the verifier, sticker, pass flag, verification date and rejection reason of one
        /// EKZMK row to NULL. The document number, dates and copied template fields are left
        /// intact. Zero affected rows throws, so the caller never commits.
        /// </summary>
        private static void ClearLineVerificationCore(SqlConnection connection, SqlTransaction transaction, int cardId)
        {
            const string sql =
@"
UPDATE dbo.EKZMK
SET IDPRSN = NULL,
    NNNKL = NULL,
    GDN = NULL,
    DTMKFK = NULL,
    PRCHNPGDN = NULL
WHERE IDEKZMK = @CardId;

SELECT @@ROWCOUNT;";

            using (SqlCommand command = new SqlCommand(sql, connection, transaction))
            {
                command.CommandTimeout = 60;
                command.Parameters.Add("@CardId", SqlDbType.Int).Value = cardId;

                if (Convert.ToInt32(command.ExecuteScalar()) == 0)
                {
                    throw new InvalidOperationException("Строка EKZMK для изменения результата поверки не найдена.");
                }
            }
        }

        /// <summary>
        /// Deletes the DMS rows attached to one line whose link type has IDSPVDOD 2 and whose form
        /// is of kind 2, 6 or 8. The filter is the same as the OUTER APPLY in LoadDocumentLines, so
        /// afterwards the line shows no verification document. Deleting nothing is not an error.
        /// </summary>
        private static void DeleteVerificationDocuments(SqlConnection connection, SqlTransaction transaction, int cardId)
        {
            const string sql =
@"
DELETE d
FROM dbo.DMS d
JOIN dbo.VDODVDD vdd ON vdd.IDVDODVDD = d.IDVDODVDD
JOIN dbo.FRDMS frdms ON frdms.IDFRDMS = d.IDFRDMS
JOIN dbo.SPVDD spvdd ON spvdd.IDSPVDD = frdms.IDSPVDD
WHERE d.IDOD = @CardId
  AND vdd.IDSPVDOD = 2
  AND spvdd.IDSPVDD IN (2, 6, 8);";

            using (SqlCommand command = new SqlCommand(sql, connection, transaction))
            {
                command.CommandTimeout = 60;
                command.Parameters.Add("@CardId", SqlDbType.Int).Value = cardId;
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Adds one DMS row that links a document to an EKZMK line through IDOD. It carries the
        /// given link type and form, a trimmed number, the given date, a new GUID and a NULL
        /// PTTXDMS. documentNumber must not be null, because Trim is called on it; every caller
        /// first checks that it is not blank.
        /// </summary>
        private static void InsertVerificationDocument(
            SqlConnection connection,
            SqlTransaction transaction,
            int cardId,
            int linkTypeId,
            int formId,
            string documentNumber,
            DateTime documentDate)
        {
            const string sql =
@"
INSERT INTO dbo.DMS
(
    IDOD,
    IDVDODVDD,
    IDFRDMS,
    NND,
    DTD,
    PTTXDMS,
    GUIDDMS
)
VALUES
(
    @CardId,
    @LinkTypeId,
    @FormId,
    @DocumentNumber,
    @DocumentDate,
    NULL,
    @Guid
);";

            using (SqlCommand command = new SqlCommand(sql, connection, transaction))
            {
                command.CommandTimeout = 60;
                command.Parameters.Add("@CardId", SqlDbType.Int).Value = cardId;
                command.Parameters.Add("@LinkTypeId", SqlDbType.Int).Value = linkTypeId;
                command.Parameters.Add("@FormId", SqlDbType.Int).Value = formId;
                command.Parameters.Add("@DocumentNumber", SqlDbType.NVarChar, 60).Value = documentNumber.Trim();
                command.Parameters.Add("@DocumentDate", SqlDbType.DateTime).Value = documentDate;
                command.Parameters.Add("@Guid", SqlDbType.UniqueIdentifier).Value = Guid.NewGuid();
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Writes the verification outcome to one EKZMK row. The sticker number is stored only for
        /// a passed result and the rejection reason only for a failed one, each trimmed, with the
        /// other set to NULL. For example, IsPassed true with a reason entered still stores NULL in
        /// PRCHNPGDN. Zero affected rows throws.
        /// </summary>
        private static void SaveLineVerificationCore(SqlConnection connection, SqlTransaction transaction, int cardId, VerificationEditResult result)
        {
            const string sql =
@"
UPDATE dbo.EKZMK
SET IDPRSN = @VerifierId,
    NNNKL = @StickerNumber,
    GDN = @IsPassed,
    DTMKFK = @VerificationDate,
    PRCHNPGDN = @RejectionReason
WHERE IDEKZMK = @CardId;

SELECT @@ROWCOUNT;";

            using (SqlCommand command = new SqlCommand(sql, connection, transaction))
            {
                command.CommandTimeout = 60;
                command.Parameters.Add("@CardId", SqlDbType.Int).Value = cardId;
                command.Parameters.Add("@VerifierId", SqlDbType.Int).Value = result.VerifierId;
                // A passed result with a blank sticker number stores NULL, and a failed result
                // stores NULL whatever sticker text it carries.
                command.Parameters.Add("@StickerNumber", SqlDbType.NVarChar, 30).Value = result.IsPassed && !string.IsNullOrWhiteSpace(result.StickerNumber)
                    ? (object)result.StickerNumber.Trim()
                    : DBNull.Value;
                command.Parameters.Add("@IsPassed", SqlDbType.Bit).Value = result.IsPassed;
                command.Parameters.Add("@VerificationDate", SqlDbType.DateTime).Value = result.VerificationDate;
                // The reason is kept only when IsPassed is false and the text is not blank.
                command.Parameters.Add("@RejectionReason", SqlDbType.NVarChar, 1024).Value = result.IsPassed || string.IsNullOrWhiteSpace(result.RejectionReason)
                    ? (object)DBNull.Value
                    : result.RejectionReason.Trim();

                if (Convert.ToInt32(command.ExecuteScalar()) == 0)
                {
                    throw new InvalidOperationException("Строка EKZMK для сохранения результата поверки не найдена.");
                }
            }
        }

        /// <summary>
        /// Deletes every DMS row of one line whose link type has IDSPVDOD 2, whatever the form
        /// kind, and only when the line carries documentNumber. Returns the deleted count. No
        /// CommandTimeout is set, so the provider default applies.
        /// </summary>
        private static int DeleteLineDms(SqlConnection connection, SqlTransaction transaction, string documentNumber, int cardId)
        {
            const string sql =
@"
DELETE d
FROM dbo.DMS d
JOIN dbo.VDODVDD vdd ON vdd.IDVDODVDD = d.IDVDODVDD
JOIN dbo.EKZMK m ON m.IDEKZMK = d.IDOD
WHERE m.NNZVPV = @DocumentNumber
  AND m.IDEKZMK = @CardId
  AND vdd.IDSPVDOD = 2;

SELECT @@ROWCOUNT;";

            using (SqlCommand command = new SqlCommand(sql, connection, transaction))
            {
                command.Parameters.Add("@DocumentNumber", SqlDbType.NVarChar, 60).Value = documentNumber;
                command.Parameters.Add("@CardId", SqlDbType.Int).Value = cardId;
                return Convert.ToInt32(command.ExecuteScalar());
            }
        }

        /// <summary>
        /// Deletes one EKZMK row only when it carries documentNumber and returns how many rows were
        /// removed, which DeleteDocumentGroups adds up.
        /// </summary>
        private static int DeleteLineEkzMk(SqlConnection connection, SqlTransaction transaction, string documentNumber, int cardId)
        {
            const string sql =
@"
DELETE FROM dbo.EKZMK
WHERE NNZVPV = @DocumentNumber
  AND IDEKZMK = @CardId;

SELECT @@ROWCOUNT;";

            using (SqlCommand command = new SqlCommand(sql, connection, transaction))
            {
                command.Parameters.Add("@DocumentNumber", SqlDbType.NVarChar, 60).Value = documentNumber;
                command.Parameters.Add("@CardId", SqlDbType.Int).Value = cardId;
                return Convert.ToInt32(command.ExecuteScalar());
            }
        }

        /// <summary>
        /// Deletes the EKZMKFCTVL rows of one line, matched through a join to their EKZMK parent,
        /// so both the id and the document number must match. Must run before DeleteLineEkzMk
        /// removes the parent row the join needs.
        /// </summary>
        private static int DeleteLineEkzMkFctvl(SqlConnection connection, SqlTransaction transaction, string documentNumber, int cardId)
        {
            const string sql =
@"
DELETE child
FROM dbo.EKZMKFCTVL child
JOIN dbo.EKZMK parent ON parent.IDEKZMK = child.IDEKZMK
WHERE parent.NNZVPV = @DocumentNumber
  AND parent.IDEKZMK = @CardId;

SELECT @@ROWCOUNT;";

            using (SqlCommand command = new SqlCommand(sql, connection, transaction))
            {
                command.Parameters.Add("@DocumentNumber", SqlDbType.NVarChar, 60).Value = documentNumber;
                command.Parameters.Add("@CardId", SqlDbType.Int).Value = cardId;
                return Convert.ToInt32(command.ExecuteScalar());
            }
        }

        /// <summary>
        /// Document-wide form of DeleteLineDms: removes every DMS row with an IDSPVDOD 2 link type
        /// attached to any line of the document.
        /// </summary>
        private static int DeleteDocumentDms(SqlConnection connection, SqlTransaction transaction, string documentNumber)
        {
            const string sql =
@"
DELETE d
FROM dbo.DMS d
JOIN dbo.VDODVDD vdd ON vdd.IDVDODVDD = d.IDVDODVDD
JOIN dbo.EKZMK m ON m.IDEKZMK = d.IDOD
WHERE m.NNZVPV = @DocumentNumber
  AND vdd.IDSPVDOD = 2;

SELECT @@ROWCOUNT;";

            using (SqlCommand command = new SqlCommand(sql, connection, transaction))
            {
                command.Parameters.Add("@DocumentNumber", SqlDbType.NVarChar, 60).Value = documentNumber;
                return Convert.ToInt32(command.ExecuteScalar());
            }
        }

        /// <summary>
        /// Deletes every EKZMK row with the number. The returned count is also how DeleteDocument
        /// detects that the document did not exist.
        /// </summary>
        private static int DeleteDocumentEkzMk(SqlConnection connection, SqlTransaction transaction, string documentNumber)
        {
            const string sql =
@"
DELETE FROM dbo.EKZMK
WHERE NNZVPV = @DocumentNumber;

SELECT @@ROWCOUNT;";

            using (SqlCommand command = new SqlCommand(sql, connection, transaction))
            {
                command.Parameters.Add("@DocumentNumber", SqlDbType.NVarChar, 60).Value = documentNumber;
                return Convert.ToInt32(command.ExecuteScalar());
            }
        }

        /// <summary>
        /// Deletes the EKZMKFCTVL rows of all lines of the document through the join to EKZMK, so
        /// it must run while those parent rows still exist.
        /// </summary>
        private static int DeleteDocumentEkzMkFctvl(SqlConnection connection, SqlTransaction transaction, string documentNumber)
        {
            const string sql =
@"
DELETE child
FROM dbo.EKZMKFCTVL child
JOIN dbo.EKZMK parent ON parent.IDEKZMK = child.IDEKZMK
WHERE parent.NNZVPV = @DocumentNumber;

SELECT @@ROWCOUNT;";

            using (SqlCommand command = new SqlCommand(sql, connection, transaction))
            {
                command.Parameters.Add("@DocumentNumber", SqlDbType.NVarChar, 60).Value = documentNumber;
                return Convert.ToInt32(command.ExecuteScalar());
            }
        }

        /// <summary>
        /// Transactional form of the public check, used by SaveDocument so the lookup runs inside
        /// its transaction. It does no trimming or blank check; the caller passes an already
        /// normalized number.
        /// </summary>
        private static bool DocumentNumberExists(SqlConnection connection, SqlTransaction transaction, string documentNumber, string excludeDocumentNumber)
        {
            const string sql =
@"
SELECT COUNT(1)
FROM dbo.EKZMK
WHERE NNZVPV = @DocumentNumber
  AND (@ExcludeDocumentNumber = N'' OR NNZVPV <> @ExcludeDocumentNumber);";

            using (SqlCommand command = new SqlCommand(sql, connection, transaction))
            {
                command.Parameters.Add("@DocumentNumber", SqlDbType.NVarChar, 60).Value = documentNumber;
                command.Parameters.Add("@ExcludeDocumentNumber", SqlDbType.NVarChar, 60).Value = excludeDocumentNumber ?? string.Empty;

                return Convert.ToInt32(command.ExecuteScalar()) > 0;
            }
        }

        /// <summary>
        /// There is no DBNull check, so a NULL column makes Convert throw. It is used only for
        /// HasTemplate, which the SQL never leaves NULL.
        /// </summary>
        private static bool GetBoolean(IDataRecord record, string columnName)
        {
            return Convert.ToBoolean(record[columnName]);
        }

        /// <summary>
        /// There is no DBNull check, so a NULL column makes Convert.ToInt32 throw. Use it only for
        /// columns the query always fills, such as COUNT results and inner-joined ids.
        /// </summary>
        private static int GetInt32(IDataRecord record, string columnName)
        {
            return Convert.ToInt32(record[columnName]);
        }

        /// <summary>
        /// Maps NULL to an empty string, so callers cannot tell a NULL column from an empty one.
        /// </summary>
        private static string GetString(IDataRecord record, string columnName)
        {
            return record[columnName] == DBNull.Value ? string.Empty : Convert.ToString(record[columnName]);
        }

        /// <summary>
        /// Keeps NULL as an empty nullable value. The decimal, boolean and int variants below
        /// follow the same pattern.
        /// </summary>
        private static DateTime? GetNullableDateTime(IDataRecord record, string columnName)
        {
            return record[columnName] == DBNull.Value ? default(DateTime?) : Convert.ToDateTime(record[columnName]);
        }

        /// <summary>
        /// Reads the money and decimal template columns in LoadTemplate.
        /// </summary>
        private static decimal? GetNullableDecimal(IDataRecord record, string columnName)
        {
            return record[columnName] == DBNull.Value ? default(decimal?) : Convert.ToDecimal(record[columnName]);
        }

        private static bool? GetNullableBoolean(IDataRecord record, string columnName)
        {
            return record[columnName] == DBNull.Value ? default(bool?) : Convert.ToBoolean(record[columnName]);
        }

        private static int? GetNullableInt32(IDataRecord record, string columnName)
        {
            return record[columnName] == DBNull.Value ? default(int?) : Convert.ToInt32(record[columnName]);
        }

        /// <summary>
        /// Inserts one EKZMK row for a pending line and returns its identity. Values come from
        /// three places: the document (number, acceptance and issue dates), the pending line
        /// (verifier, pass flag, sticker, verification date, rejection reason) and the template
        /// (lab, period, prices, staff and directory ids, range and accuracy text). Several columns
        /// are always written as NULL, and the verification type comes from the caller rather than
        /// the template.
        /// </summary>
        private static int InsertEkzMk(SqlConnection connection, SqlTransaction transaction, int verificationTypeId, DocumentEditorResult document, string normalizedNumber, int instrumentId, EkzMkTemplate template, PsvDocumentLine pendingLine)
        {
            const string sql =
@"
INSERT INTO dbo.EKZMK
(
    IDEKZ,
    IDSPMU,
    IDGRSI,
    IDKSPRL,
    IDSPVDMK,
    IDSPVDMC,
    IDFRPD,
    IDSPMPOB,
    IDPRSN,
    IDSPKMMK,
    IDEKZRM,
    IDSPVDKL,
    IDPRSNVD,
    IDEKZTO,
    IDEKZOT,
    NNZVPV,
    SHFKL,
    NNNKL,
    PRMK,
    DTMKFK,
    DTMKPL,
    DTPRM,
    DTVDM,
    GDN,
    PZMC,
    STMK,
    STMKDP,
    NCSRMK,
    idprsnsd,
    idprsnpr,
    idprsnvy,
    idsptsmp,
    idspssmp,
    GUIDEKZMK,
    DSEKZMK,
    DTOTM,
    DTVZM,
    IDPRSNOTM,
    IDPRSNVZM,
    NRVRMNDmp,
    NRVRMmp,
    VRMKFK,
    IDKSP,
    DPZNmp,
    HRTCmp,
    IDSPVDSBMK,
    PRCHNPGDN,
    IDEKZETL
)
VALUES
(
    @IDEKZ,
    @IDSPMU,
    @IDGRSI,
    @IDKSPRL,
    @IDSPVDMK,
    @IDSPVDMC,
    @IDFRPD,
    @IDSPMPOB,
    @IDPRSN,
    @IDSPKMMK,
    NULL,
    @IDSPVDKL,
    @IDPRSNVD,
    NULL,
    NULL,
    @NNZVPV,
    NULL,
    @NNNKL,
    @PRMK,
    @DTMKFK,
    NULL,
    @DTPRM,
    @DTVDM,
    @GDN,
    NULL,
    @STMK,
    @STMKDP,
    @NCSRMK,
    @idprsnsd,
    @idprsnpr,
    @idprsnvy,
    @idsptsmp,
    @idspssmp,
    @GUIDEKZMK,
    NULL,
    NULL,
    NULL,
    NULL,
    NULL,
    @NRVRMNDmp,
    @NRVRMmp,
    @VRMKFK,
    @IDKSP,
    @DPZNmp,
    @HRTCmp,
    @IDSPVDSBMK,
    @PRCHNPGDN,
    @IDEKZETL
);

SELECT CAST(SCOPE_IDENTITY() AS int);";

            using (SqlCommand command = new SqlCommand(sql, connection, transaction))
            {
                command.CommandTimeout = 60;
                command.Parameters.Add("@IDEKZ", SqlDbType.Int).Value = instrumentId;
                // Nullable template values become DBNull, so those columns are stored as NULL when
                // the source row had none.
                command.Parameters.Add("@IDSPMU", SqlDbType.Int).Value = (object)template.IdSpmu ?? DBNull.Value;
                command.Parameters.Add("@IDGRSI", SqlDbType.Int).Value = (object)template.IdGrsi ?? DBNull.Value;
                command.Parameters.Add("@IDKSPRL", SqlDbType.Int).Value = (object)template.IdKsprl ?? DBNull.Value;
                command.Parameters.Add("@IDSPVDMK", SqlDbType.Int).Value = verificationTypeId;
                command.Parameters.Add("@IDSPVDMC", SqlDbType.Int).Value = (object)template.IdSpvdmc ?? DBNull.Value;
                // IdFrpd and Prmk are plain ints in the template and are always written.
                command.Parameters.Add("@IDFRPD", SqlDbType.Int).Value = template.IdFrpd;
                command.Parameters.Add("@IDSPMPOB", SqlDbType.Int).Value = (object)template.IdSpmpob ?? DBNull.Value;
                // The verifier comes from the pending line, not from the template's IdPrsn, so a
                // line without a verifier is stored with NULL.
                command.Parameters.Add("@IDPRSN", SqlDbType.Int).Value = pendingLine == null ? DBNull.Value : (object)pendingLine.VerifierId ?? DBNull.Value;
                command.Parameters.Add("@IDSPKMMK", SqlDbType.Int).Value = (object)template.IdSpkmmk ?? DBNull.Value;
                command.Parameters.Add("@IDSPVDKL", SqlDbType.Int).Value = (object)template.IdSpvdkl ?? DBNull.Value;
                command.Parameters.Add("@IDPRSNVD", SqlDbType.Int).Value = (object)template.IdPrsnvd ?? DBNull.Value;
                command.Parameters.Add("@NNZVPV", SqlDbType.NVarChar, 60).Value = normalizedNumber;
                // The sticker is stored only when IsPassed is exactly true and the text is not
                // blank; a null or false result stores NULL.
                command.Parameters.Add("@NNNKL", SqlDbType.NVarChar, 30).Value = pendingLine != null && pendingLine.IsPassed == true && !string.IsNullOrWhiteSpace(pendingLine.StickerNumber)
                    ? (object)pendingLine.StickerNumber.Trim()
                    : DBNull.Value;
                command.Parameters.Add("@PRMK", SqlDbType.Int).Value = template.Prmk;
                // The verification date prefers the line's own verification date, then its
                // document date, else NULL.
                command.Parameters.Add("@DTMKFK", SqlDbType.DateTime).Value = pendingLine == null
                    ? DBNull.Value
                    : (object)(pendingLine.VerificationPerformedOn ?? pendingLine.VerificationDocumentDate) ?? DBNull.Value;
                // DTPRM takes the document's acceptance date, the same value UpdateDocumentHeader
                // writes to existing rows, so all lines of a document share it.
                command.Parameters.Add("@DTPRM", SqlDbType.DateTime).Value = document.AcceptedOn;
                command.Parameters.Add("@DTVDM", SqlDbType.DateTime).Value = (object)document.IssuedOn ?? DBNull.Value;
                // GDN keeps three states: true, false, or NULL when the line has no result yet.
                command.Parameters.Add("@GDN", SqlDbType.Bit).Value = pendingLine == null ? DBNull.Value : (object)pendingLine.IsPassed ?? DBNull.Value;
                command.Parameters.Add("@STMK", SqlDbType.Money).Value = (object)template.Stmk ?? DBNull.Value;
                command.Parameters.Add("@STMKDP", SqlDbType.Money).Value = (object)template.Stmkdp ?? DBNull.Value;
                command.Parameters.Add("@NCSRMK", SqlDbType.Money).Value = (object)template.NcSrmk ?? DBNull.Value;
                command.Parameters.Add("@idprsnsd", SqlDbType.Int).Value = (object)template.IdPrsnsd ?? DBNull.Value;
                command.Parameters.Add("@idprsnpr", SqlDbType.Int).Value = (object)template.IdPrsnpr ?? DBNull.Value;
                command.Parameters.Add("@idprsnvy", SqlDbType.Int).Value = (object)template.IdPrsnvy ?? DBNull.Value;
                command.Parameters.Add("@idsptsmp", SqlDbType.Int).Value = (object)template.IdSptsmp ?? DBNull.Value;
                command.Parameters.Add("@idspssmp", SqlDbType.Int).Value = (object)template.IdSpssmp ?? DBNull.Value;
                command.Parameters.Add("@GUIDEKZMK", SqlDbType.UniqueIdentifier).Value = Guid.NewGuid();
                // Each decimal time parameter is declared with precision 10 and scale 2.
                command.Parameters.Add("@NRVRMNDmp", SqlDbType.Decimal).Value = (object)template.Nrvrmndmp ?? DBNull.Value;
                command.Parameters["@NRVRMNDmp"].Precision = 10;
                command.Parameters["@NRVRMNDmp"].Scale = 2;
                command.Parameters.Add("@NRVRMmp", SqlDbType.Decimal).Value = (object)template.Nrvrmmp ?? DBNull.Value;
                command.Parameters["@NRVRMmp"].Precision = 10;
                command.Parameters["@NRVRMmp"].Scale = 2;
                command.Parameters.Add("@VRMKFK", SqlDbType.Decimal).Value = (object)template.Vrmkfk ?? DBNull.Value;
                command.Parameters["@VRMKFK"].Precision = 10;
                command.Parameters["@VRMKFK"].Scale = 2;
                command.Parameters.Add("@IDKSP", SqlDbType.Int).Value = (object)template.IdKsp ?? DBNull.Value;
                command.Parameters.Add("@DPZNmp", SqlDbType.NVarChar, 100).Value = (object)template.Dpznmp ?? DBNull.Value;
                command.Parameters.Add("@HRTCmp", SqlDbType.NVarChar, 80).Value = (object)template.Hrtcmp ?? DBNull.Value;
                command.Parameters.Add("@IDSPVDSBMK", SqlDbType.Int).Value = (object)template.IdSpvdsbmk ?? DBNull.Value;
                // The rejection reason is stored only when IsPassed is exactly false and the text
                // is not blank; a null IsPassed stores NULL.
                command.Parameters.Add("@PRCHNPGDN", SqlDbType.NVarChar, 1024).Value = pendingLine == null || pendingLine.IsPassed != false || string.IsNullOrWhiteSpace(pendingLine.RejectionReason)
                    ? DBNull.Value
                    : (object)pendingLine.RejectionReason.Trim();
                command.Parameters.Add("@IDEKZETL", SqlDbType.Int).Value = (object)template.IdEkzetl ?? DBNull.Value;

                return Convert.ToInt32(command.ExecuteScalar());
            }
        }

        /// <summary>
        /// Builds the set of duplicate keys for the lines already stored under a number, passing
        /// type, range, registry number and serial to PsvDocumentLine.BuildDuplicateKey.
        /// SaveDocument compares these keys with each pending line's DuplicateKey. NULL parts,
        /// including those from missing TPRZ or TIPS rows, become empty strings before the key is
        /// built.
        /// </summary>
        private static HashSet<string> LoadDocumentDuplicateKeys(SqlConnection connection, SqlTransaction transaction, string documentNumber)
        {
            HashSet<string> keys = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

            const string sql =
@"
SELECT DISTINCT
    tips.TP AS InstrumentType,
    sizeInfo.DPZN AS RangeText,
    sizeInfo.NNGSRS AS RegistryNumber,
    z.NNZV AS SerialNumber
FROM dbo.EKZMK m
JOIN dbo.EKZ z ON z.IDEKZ = m.IDEKZ
LEFT JOIN dbo.TPRZ sizeInfo ON sizeInfo.IDTPRZ = z.IDTPRZ
LEFT JOIN dbo.TIPS tips ON tips.IDTIPS = sizeInfo.IDTIPS
WHERE m.NNZVPV = @DocumentNumber;";

            using (SqlCommand command = new SqlCommand(sql, connection, transaction))
            {
                command.Parameters.Add("@DocumentNumber", SqlDbType.NVarChar, 60).Value = documentNumber;

                using (SqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Lines with identical parts produce the same key, and the HashSet keeps
                        // it once.
                        keys.Add(PsvDocumentLine.BuildDuplicateKey(
                            GetString(reader, "InstrumentType"),
                            GetString(reader, "RangeText"),
                            GetString(reader, "RegistryNumber"),
                            GetString(reader, "SerialNumber")));
                    }
                }
            }

            return keys;
        }

        /// <summary>
        /// Runs the per-line blocker query for each id and sums the counts per table name. For
        /// example, ids 5 and 9 with 2 and 1 EKZMKND rows give "EKZMKND: 3". The result is sorted
        /// by table name.
        /// </summary>
        private static List<DeleteBlockerInfo> LoadDeleteBlockers(SqlConnection connection, SqlTransaction transaction, IEnumerable<int> cardIds)
        {
            Dictionary<string, int> blockers = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);

            foreach (int cardId in cardIds)
            {
                foreach (DeleteBlockerInfo blocker in LoadDeleteBlockers(connection, transaction, cardId))
                {
                    int current;
                    if (!blockers.TryGetValue(blocker.TableName, out current))
                    {
                        current = 0;
                    }

                    // A table seen for the first time starts from 0, so the stored value is the
                    // running total over all ids.
                    blockers[blocker.TableName] = current + blocker.RowCount;
                }
            }

            return blockers
                .OrderBy(blocker => blocker.Key)
                .Select(blocker => new DeleteBlockerInfo
                {
                    TableName = blocker.Key,
                    RowCount = blocker.Value
                })
                .ToList();
        }

        /// <summary>
        /// Counts the referencing rows in five child tables for one EKZMK id. Tables with a zero
        /// count are filtered out in SQL, so an empty list means no blocker was found.
        /// </summary>
        private static List<DeleteBlockerInfo> LoadDeleteBlockers(SqlConnection connection, SqlTransaction transaction, int cardId)
        {
            List<DeleteBlockerInfo> blockers = new List<DeleteBlockerInfo>();

            const string sql =
@"
SELECT blocker.TableName, blocker.LinkCount
FROM
(
    SELECT N'EKZMKDH' AS TableName, COUNT(*) AS LinkCount
    FROM dbo.EKZMKDH child
    JOIN dbo.EKZMK parent ON parent.IDEKZMK = child.IDEKZMK
    WHERE parent.IDEKZMK = @CardId

    UNION ALL

    SELECT N'EKZMKEKZK', COUNT(*)
    FROM dbo.EKZMKEKZK child
    JOIN dbo.EKZMK parent ON parent.IDEKZMK = child.IDEKZMK
    WHERE parent.IDEKZMK = @CardId

    UNION ALL

    SELECT N'EKZMKND', COUNT(*)
    FROM dbo.EKZMKND child
    JOIN dbo.EKZMK parent ON parent.IDEKZMK = child.IDEKZMK
    WHERE parent.IDEKZMK = @CardId

    UNION ALL

    SELECT N'FRPTMK', COUNT(*)
    FROM dbo.FRPTMK child
    JOIN dbo.EKZMK parent ON parent.IDEKZMK = child.IDEKZMK
    WHERE parent.IDEKZMK = @CardId

    UNION ALL

    SELECT N'KSPELEKZMK', COUNT(*)
    FROM dbo.KSPELEKZMK child
    JOIN dbo.EKZMK parent ON parent.IDEKZMK = child.IDEKZMK
    WHERE parent.IDEKZMK = @CardId
) blocker
WHERE blocker.LinkCount > 0
ORDER BY blocker.TableName;";

            using (SqlCommand command = new SqlCommand(sql, connection, transaction))
            {
                command.Parameters.Add("@CardId", SqlDbType.Int).Value = cardId;

                using (SqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        blockers.Add(new DeleteBlockerInfo
                        {
                            TableName = GetString(reader, "TableName"),
                            RowCount = GetInt32(reader, "LinkCount")
                        });
                    }
                }
            }

            return blockers;
        }

        /// <summary>
        /// Same five-table count as the per-line overload, but for all lines carrying the document
        /// number.
        /// </summary>
        private static List<DeleteBlockerInfo> LoadDeleteBlockers(SqlConnection connection, SqlTransaction transaction, string documentNumber)
        {
            List<DeleteBlockerInfo> blockers = new List<DeleteBlockerInfo>();

            const string sql =
@"
SELECT blocker.TableName, blocker.LinkCount
FROM
(
    SELECT N'EKZMKDH' AS TableName, COUNT(*) AS LinkCount
    FROM dbo.EKZMKDH child
    JOIN dbo.EKZMK parent ON parent.IDEKZMK = child.IDEKZMK
    WHERE parent.NNZVPV = @DocumentNumber

    UNION ALL

    SELECT N'EKZMKEKZK', COUNT(*)
    FROM dbo.EKZMKEKZK child
    JOIN dbo.EKZMK parent ON parent.IDEKZMK = child.IDEKZMK
    WHERE parent.NNZVPV = @DocumentNumber

    UNION ALL

    SELECT N'EKZMKND', COUNT(*)
    FROM dbo.EKZMKND child
    JOIN dbo.EKZMK parent ON parent.IDEKZMK = child.IDEKZMK
    WHERE parent.NNZVPV = @DocumentNumber

    UNION ALL

    SELECT N'FRPTMK', COUNT(*)
    FROM dbo.FRPTMK child
    JOIN dbo.EKZMK parent ON parent.IDEKZMK = child.IDEKZMK
    WHERE parent.NNZVPV = @DocumentNumber

    UNION ALL

    SELECT N'KSPELEKZMK', COUNT(*)
    FROM dbo.KSPELEKZMK child
    JOIN dbo.EKZMK parent ON parent.IDEKZMK = child.IDEKZMK
    WHERE parent.NNZVPV = @DocumentNumber
) blocker
WHERE blocker.LinkCount > 0
ORDER BY blocker.TableName;";

            using (SqlCommand command = new SqlCommand(sql, connection, transaction))
            {
                command.Parameters.Add("@DocumentNumber", SqlDbType.NVarChar, 60).Value = documentNumber;

                using (SqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        blockers.Add(new DeleteBlockerInfo
                        {
                            TableName = GetString(reader, "TableName"),
                            RowCount = GetInt32(reader, "LinkCount")
                        });
                    }
                }
            }

            return blockers;
        }

        /// <summary>
        /// Builds the duplicate key for one existing instrument from its type, range, registry
        /// number and serial, using the same builder as LoadDocumentDuplicateKeys. Returns null
        /// when no EKZ row has the id.
        /// </summary>
        private static InstrumentIdentityInfo LoadInstrumentIdentity(SqlConnection connection, SqlTransaction transaction, int instrumentId)
        {
            const string sql =
@"
SELECT
    tips.TP AS InstrumentType,
    sizeInfo.DPZN AS RangeText,
    sizeInfo.NNGSRS AS RegistryNumber,
    z.NNZV AS SerialNumber
FROM dbo.EKZ z
LEFT JOIN dbo.TPRZ sizeInfo ON sizeInfo.IDTPRZ = z.IDTPRZ
LEFT JOIN dbo.TIPS tips ON tips.IDTIPS = sizeInfo.IDTIPS
WHERE z.IDEKZ = @InstrumentId;";

            using (SqlCommand command = new SqlCommand(sql, connection, transaction))
            {
                command.Parameters.Add("@InstrumentId", SqlDbType.Int).Value = instrumentId;

                using (SqlDataReader reader = command.ExecuteReader())
                {
                    if (!reader.Read())
                    {
                        return null;
                    }

                    return new InstrumentIdentityInfo
                    {
                        DuplicateKey = PsvDocumentLine.BuildDuplicateKey(
                            GetString(reader, "InstrumentType"),
                            GetString(reader, "RangeText"),
                            GetString(reader, "RegistryNumber"),
                            GetString(reader, "SerialNumber"))
                    };
                }
            }
        }

        /// <summary>
        /// Returns the SPVDMK id chosen by the OBVDMK or NMVDMK text in the query. Rows matching
        /// the OBVDMK text sort first, then the lowest id wins. No match throws, which aborts
        /// SaveDocument's transaction.
        /// </summary>
        private static int LoadVerificationTypeId(SqlConnection connection, SqlTransaction transaction)
        {
            const string sql =
@"
SELECT TOP (1) IDSPVDMK
FROM dbo.SPVDMK
WHERE OBVDMK = N'П' OR NMVDMK = N'Поверка'
ORDER BY CASE WHEN OBVDMK = N'П' THEN 0 ELSE 1 END, IDSPVDMK;";

            using (SqlCommand command = new SqlCommand(sql, connection, transaction))
            {
                object value = command.ExecuteScalar();
                if (value == null || value == DBNull.Value)
                {
                    throw new InvalidOperationException("В справочнике SPVDMK не найден вид МК 'Поверка'.");
                }

                return Convert.ToInt32(value);
            }
        }

        /// <summary>
        /// Finds the values to copy into a new EKZMK row. Priority 1 is the instrument's own latest
        /// EKZMK row, and priority 2 is the latest row of any instrument with the same type size.
        /// The final TOP (1) ORDER BY Priority keeps the first one that exists. "Latest" means the
        /// greatest DTPRM, with NULL dates sorted last, then the greatest IDEKZMK. If neither row
        /// exists, LoadFallbackTemplate builds a reduced template from the period tables.
        /// </summary>
        private static EkzMkTemplate LoadTemplate(SqlConnection connection, SqlTransaction transaction, int instrumentId)
        {
            // @TypeSizeId is read from EKZ first. For an unknown instrument id it stays NULL, the
            // type-size branch matches nothing, and the lookup falls through to the fallback.
            const string sql =
@"
DECLARE @TypeSizeId int;
SELECT @TypeSizeId = IDTPRZ FROM dbo.EKZ WHERE IDEKZ = @InstrumentId;

WITH TemplateCandidates AS
(
    SELECT *
    FROM
    (
        SELECT TOP (1)
            1 AS Priority,
            m.IDSPMU,
            m.IDGRSI,
            m.IDKSPRL,
            m.IDSPVDMC,
            m.IDFRPD,
            m.IDSPMPOB,
            m.IDPRSN,
            m.IDSPKMMK,
            m.IDSPVDKL,
            m.IDPRSNVD,
            m.PRMK,
            m.STMK,
            m.STMKDP,
            m.NCSRMK,
            m.idprsnsd,
            m.idprsnpr,
            m.idprsnvy,
            m.idsptsmp,
            m.idspssmp,
            m.NRVRMNDmp,
            m.NRVRMmp,
            m.VRMKFK,
            m.IDKSP,
            m.DPZNmp,
            m.HRTCmp,
            m.IDSPVDSBMK,
            m.IDEKZETL,
            CAST(N'История прибора' AS nvarchar(60)) AS SourceDescription
        FROM dbo.EKZMK m
        WHERE m.IDEKZ = @InstrumentId
        ORDER BY ISNULL(m.DTPRM, CONVERT(datetime, '19000101', 112)) DESC, m.IDEKZMK DESC
    ) instrumentTemplate
    UNION ALL
    SELECT *
    FROM
    (
        SELECT TOP (1)
            2 AS Priority,
            m.IDSPMU,
            m.IDGRSI,
            m.IDKSPRL,
            m.IDSPVDMC,
            m.IDFRPD,
            m.IDSPMPOB,
            m.IDPRSN,
            m.IDSPKMMK,
            m.IDSPVDKL,
            m.IDPRSNVD,
            m.PRMK,
            m.STMK,
            m.STMKDP,
            m.NCSRMK,
            m.idprsnsd,
            m.idprsnpr,
            m.idprsnvy,
            m.idsptsmp,
            m.idspssmp,
            m.NRVRMNDmp,
            m.NRVRMmp,
            m.VRMKFK,
            m.IDKSP,
            m.DPZNmp,
            m.HRTCmp,
            m.IDSPVDSBMK,
            m.IDEKZETL,
            CAST(N'Шаблон по типоразмеру' AS nvarchar(60)) AS SourceDescription
        FROM dbo.EKZMK m
        JOIN dbo.EKZ z ON z.IDEKZ = m.IDEKZ
        WHERE z.IDTPRZ = @TypeSizeId
        ORDER BY ISNULL(m.DTPRM, CONVERT(datetime, '19000101', 112)) DESC, m.IDEKZMK DESC
    ) typeTemplate
)
SELECT TOP (1) *
FROM TemplateCandidates
ORDER BY Priority;";

            using (SqlCommand command = new SqlCommand(sql, connection, transaction))
            {
                command.Parameters.Add("@InstrumentId", SqlDbType.Int).Value = instrumentId;

                using (SqlDataReader reader = command.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        // IDFRPD and PRMK are read with GetInt32, so the copied row must have
                        // both; the other columns may be NULL.
                        return new EkzMkTemplate
                        {
                            IdSpmu = GetNullableInt32(reader, "IDSPMU"),
                            IdGrsi = GetNullableInt32(reader, "IDGRSI"),
                            IdKsprl = GetNullableInt32(reader, "IDKSPRL"),
                            IdSpvdmc = GetNullableInt32(reader, "IDSPVDMC"),
                            IdFrpd = GetInt32(reader, "IDFRPD"),
                            IdSpmpob = GetNullableInt32(reader, "IDSPMPOB"),
                            IdPrsn = GetNullableInt32(reader, "IDPRSN"),
                            IdSpkmmk = GetNullableInt32(reader, "IDSPKMMK"),
                            IdSpvdkl = GetNullableInt32(reader, "IDSPVDKL"),
                            IdPrsnvd = GetNullableInt32(reader, "IDPRSNVD"),
                            Prmk = GetInt32(reader, "PRMK"),
                            Stmk = GetNullableDecimal(reader, "STMK"),
                            Stmkdp = GetNullableDecimal(reader, "STMKDP"),
                            NcSrmk = GetNullableDecimal(reader, "NCSRMK"),
                            IdPrsnsd = GetNullableInt32(reader, "idprsnsd"),
                            IdPrsnpr = GetNullableInt32(reader, "idprsnpr"),
                            IdPrsnvy = GetNullableInt32(reader, "idprsnvy"),
                            IdSptsmp = GetNullableInt32(reader, "idsptsmp"),
                            IdSpssmp = GetNullableInt32(reader, "idspssmp"),
                            Nrvrmndmp = GetNullableDecimal(reader, "NRVRMNDmp"),
                            Nrvrmmp = GetNullableDecimal(reader, "NRVRMmp"),
                            Vrmkfk = GetNullableDecimal(reader, "VRMKFK"),
                            IdKsp = GetNullableInt32(reader, "IDKSP"),
                            Dpznmp = GetString(reader, "DPZNmp"),
                            Hrtcmp = GetString(reader, "HRTCmp"),
                            IdSpvdsbmk = GetNullableInt32(reader, "IDSPVDSBMK"),
                            IdEkzetl = GetNullableInt32(reader, "IDEKZETL"),
                            SourceDescription = GetString(reader, "SourceDescription")
                        };
                    }
                }
            }

            // Reached only when neither history row exists; it may still return null, which
            // SaveDocument counts as a line skipped without template.
            return LoadFallbackTemplate(connection, transaction, instrumentId);
        }

        /// <summary>
        /// Used when there is no EKZMK history for the instrument or its type size. The period
        /// comes from the instrument's latest EKZMCP link to TPRMCP, else the type size's latest
        /// TPRMCP row, else TIPS.PRMKGR; IDGRSI and IDSPVDMC follow the same first two sources.
        /// IDFRPD is taken only when every EKZMK row in the table carries the same single IDFRPD
        /// value. With two or more different values, or none, no row is returned and the line is
        /// skipped.
        /// </summary>
        private static EkzMkTemplate LoadFallbackTemplate(SqlConnection connection, SqlTransaction transaction, int instrumentId)
        {
            // Inner joins to TPRZ and TIPS mean that an instrument without a type size or type
            // never gets a fallback template.
            const string sql =
@"
WITH DefaultLab AS
(
    SELECT
        CASE WHEN COUNT(DISTINCT m.IDFRPD) = 1 THEN MIN(m.IDFRPD) ELSE NULL END AS DefaultIdFrpd
    FROM dbo.EKZMK m
)
SELECT TOP (1)
    COALESCE(periodByInstrument.IDGRSI, periodByType.IDGRSI) AS IDGRSI,
    COALESCE(periodByInstrument.IDSPVDMC, periodByType.IDSPVDMC) AS IDSPVDMC,
    defaultLab.DefaultIdFrpd AS IDFRPD,
    tprz.IDSPKMMK,
    COALESCE(periodByInstrument.PRMK, periodByType.PRMK, tips.PRMKGR) AS PRMK,
    tprz.DPZN AS DPZNmp,
    tprz.HRTC AS HRTCmp,
    CAST(
        CASE
            WHEN COALESCE(periodByInstrument.PRMK, periodByType.PRMK) IS NOT NULL THEN N'Период из TPRMCP'
            WHEN tips.PRMKGR IS NOT NULL THEN N'Регистрационный период из TIPS'
            ELSE N''
        END AS nvarchar(60)) AS SourceDescription
FROM dbo.EKZ z
JOIN dbo.TPRZ tprz ON tprz.IDTPRZ = z.IDTPRZ
JOIN dbo.TIPS tips ON tips.IDTIPS = tprz.IDTIPS
CROSS JOIN DefaultLab defaultLab
OUTER APPLY
(
    SELECT TOP (1)
        t.IDGRSI,
        t.IDSPVDMC,
        t.PRMK
    FROM dbo.EKZMCP e
    JOIN dbo.TPRMCP t ON t.IDTPRMCP = e.IDTPRMCP
    WHERE e.IDEKZ = z.IDEKZ
    ORDER BY e.IDEKZMCP DESC, t.IDTPRMCP DESC
) periodByInstrument
OUTER APPLY
(
    SELECT TOP (1)
        t.IDGRSI,
        t.IDSPVDMC,
        t.PRMK
    FROM dbo.TPRMCP t
    WHERE t.IDTPRZ = z.IDTPRZ
    ORDER BY t.IDTPRMCP DESC
) periodByType
WHERE z.IDEKZ = @InstrumentId
  AND defaultLab.DefaultIdFrpd IS NOT NULL
  AND COALESCE(periodByInstrument.PRMK, periodByType.PRMK, tips.PRMKGR) IS NOT NULL;";

            using (SqlCommand command = new SqlCommand(sql, connection, transaction))
            {
                command.Parameters.Add("@InstrumentId", SqlDbType.Int).Value = instrumentId;

                using (SqlDataReader reader = command.ExecuteReader())
                {
                    // No row means no single default lab or no period from any source; null tells
                    // SaveDocument to skip the line.
                    if (!reader.Read())
                    {
                        return null;
                    }

                    // Fields with no source in this query are null, and InsertEkzMk writes them as
                    // NULL.
                    return new EkzMkTemplate
                    {
                        IdSpmu = null,
                        IdGrsi = GetNullableInt32(reader, "IDGRSI"),
                        IdKsprl = null,
                        IdSpvdmc = GetNullableInt32(reader, "IDSPVDMC"),
                        IdFrpd = GetInt32(reader, "IDFRPD"),
                        IdSpmpob = null,
                        IdPrsn = null,
                        IdSpkmmk = GetNullableInt32(reader, "IDSPKMMK"),
                        IdSpvdkl = null,
                        IdPrsnvd = null,
                        Prmk = GetInt32(reader, "PRMK"),
                        Stmk = null,
                        Stmkdp = null,
                        NcSrmk = null,
                        IdPrsnsd = null,
                        IdPrsnpr = null,
                        IdPrsnvy = null,
                        IdSptsmp = null,
                        IdSpssmp = null,
                        Nrvrmndmp = null,
                        Nrvrmmp = null,
                        Vrmkfk = null,
                        IdKsp = null,
                        Dpznmp = GetString(reader, "DPZNmp"),
                        Hrtcmp = GetString(reader, "HRTCmp"),
                        IdSpvdsbmk = null,
                        IdEkzetl = null,
                        SourceDescription = GetString(reader, "SourceDescription")
                    };
                }
            }
        }

        /// <summary>
        /// Trims a document number. Null, empty or whitespace gives null, which callers treat as a
        /// missing number.
        /// </summary>
        private static string NormalizeDocumentNumber(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return null;
            }

            return value.Trim();
        }

        /// <summary>
        /// Returns a new item with a trimmed code of at most 3 characters and a trimmed name of at
        /// most 80, keeping the id; the input object is not changed.
        /// </summary>
        private static SpoiDirectoryItem NormalizeSpoiItem(SpoiDirectoryItem item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            // Length is measured after trimming, so "  AB  " passes as the code "AB" while "ABCD"
            // fails.
            string code = NormalizeRequiredSpoiValue(item.Code, "Код ОИ не заполнен.", 3, "Код ОИ превышает допустимую длину.");
            string name = NormalizeRequiredSpoiValue(item.Name, "Область измерений не заполнена.", 80, "Область измерений превышает допустимую длину.");

            return new SpoiDirectoryItem
            {
                Id = item.Id,
                Code = code,
                Name = name
            };
        }

        /// <summary>
        /// Throws the duplicate-code exception when another SPOI row has the code. A null excludeId
        /// checks all rows, while an id skips that row. Runs on the caller's connection without a
        /// transaction.
        /// </summary>
        private static void EnsureSpoiCodeIsUnique(SqlConnection connection, string code, int? excludeId)
        {
            const string sql =
@"
SELECT TOP (1) IDSPOI
FROM dbo.SPOI
WHERE KDOI = @Code
  AND (@ExcludeId IS NULL OR IDSPOI <> @ExcludeId);";

            using (SqlCommand command = new SqlCommand(sql, connection))
            {
                command.CommandTimeout = 60;
                command.Parameters.Add("@Code", SqlDbType.VarChar, 3).Value = code;
                command.Parameters.Add("@ExcludeId", SqlDbType.Int).Value = (object)excludeId ?? DBNull.Value;

                // With no matching row, TOP (1) yields nothing and ExecuteScalar returns null; any
                // returned id means a clash.
                object value = command.ExecuteScalar();
                if (value != null && value != DBNull.Value)
                {
                    throw CreateSpoiDuplicateCodeException(code, null);
                }
            }
        }

        /// <summary>
        /// Same check as EnsureSpoiCodeIsUnique, applied to NMOI with the duplicate-name message.
        /// </summary>
        private static void EnsureSpoiNameIsUnique(SqlConnection connection, string name, int? excludeId)
        {
            const string sql =
@"
SELECT TOP (1) IDSPOI
FROM dbo.SPOI
WHERE NMOI = @Name
  AND (@ExcludeId IS NULL OR IDSPOI <> @ExcludeId);";

            using (SqlCommand command = new SqlCommand(sql, connection))
            {
                command.CommandTimeout = 60;
                command.Parameters.Add("@Name", SqlDbType.VarChar, 80).Value = name;
                command.Parameters.Add("@ExcludeId", SqlDbType.Int).Value = (object)excludeId ?? DBNull.Value;

                object value = command.ExecuteScalar();
                if (value != null && value != DBNull.Value)
                {
                    throw CreateSpoiDuplicateNameException(name, null);
                }
            }
        }

        /// <summary>
        /// Shared by the pre-checks, which pass no inner exception, and by the SqlException
        /// filters, which attach the original error.
        /// </summary>
        private static InvalidOperationException CreateSpoiDuplicateCodeException(string code, Exception innerException)
        {
            return new InvalidOperationException(
                string.Format("Код ОИ \"{0}\" уже существует в справочнике.", code),
                innerException);
        }

        private static InvalidOperationException CreateSpoiDuplicateNameException(string name, Exception innerException)
        {
            return new InvalidOperationException(
                string.Format("Область измерений \"{0}\" уже существует в справочнике.", name),
                innerException);
        }

        /// <summary>
        /// Counts rows in FRATGR, PRATGR, PRSTOI and TIPS that point to the SPOI id, returning only
        /// tables with a non-zero count. Runs on the caller's connection without a transaction.
        /// </summary>
        private static List<DeleteBlockerInfo> LoadSpoiDeleteBlockers(SqlConnection connection, int id)
        {
            List<DeleteBlockerInfo> blockers = new List<DeleteBlockerInfo>();

            const string sql =
@"
SELECT blocker.TableName, blocker.LinkCount
FROM
(
    SELECT N'FRATGR' AS TableName, COUNT(*) AS LinkCount
    FROM dbo.FRATGR
    WHERE IDSPOI = @Id

    UNION ALL

    SELECT N'PRATGR', COUNT(*)
    FROM dbo.PRATGR
    WHERE IDSPOI = @Id

    UNION ALL

    SELECT N'PRSTOI', COUNT(*)
    FROM dbo.PRSTOI
    WHERE IDSPOI = @Id

    UNION ALL

    SELECT N'TIPS', COUNT(*)
    FROM dbo.TIPS
    WHERE IDSPOI = @Id
) blocker
WHERE blocker.LinkCount > 0
ORDER BY blocker.TableName;";

            using (SqlCommand command = new SqlCommand(sql, connection))
            {
                command.CommandTimeout = 60;
                command.Parameters.Add("@Id", SqlDbType.Int).Value = id;

                using (SqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        blockers.Add(new DeleteBlockerInfo
                        {
                            TableName = GetString(reader, "TableName"),
                            RowCount = GetInt32(reader, "LinkCount")
                        });
                    }
                }
            }

            return blockers;
        }

        /// <summary>
        /// Formats the blockers as "table: count" pairs.
        /// </summary>
        private static string CreateSpoiDeleteBlockedMessage(IEnumerable<DeleteBlockerInfo> blockers)
        {
            List<DeleteBlockerInfo> normalizedBlockers = blockers == null
                ? new List<DeleteBlockerInfo>()
                : blockers.Where(blocker => blocker != null).ToList();

            // With no blockers the summary names all four checked tables instead, so the text is
            // never left without table names.
            string blockerSummary = normalizedBlockers.Count == 0
                ? "FRATGR, PRATGR, PRSTOI, TIPS"
                : string.Join(
                    ", ",
                    normalizedBlockers.Select(blocker => string.Format("{0}: {1}", blocker.TableName, blocker.RowCount)));

            return string.Format(
                "Запись SPOI не может быть удалена, потому что на неё есть ссылки в таблицах: {0}. Подтверждённые ограничения БД: FK_FRATGR_SPOI, FK_PRATGR_SPOI, FK_PRSTOI_SPOI, FK_TIPS_SPOI.",
                blockerSummary);
        }

        /// <summary>
        /// Picks a specific message by finding a known foreign-key name in the SQL error text. The
        /// names are tried in a fixed order and the first match wins; an unknown constraint or a
        /// null exception gets the generic text.
        /// </summary>
        private static string CreateSpoiDeleteBlockedMessage(SqlException ex)
        {
            if (ex != null && ex.Message.IndexOf("FK_FRATGR_SPOI", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                return "Запись SPOI не может быть удалена, потому что на неё есть ссылки в таблице FRATGR. Ограничение БД: FK_FRATGR_SPOI (dbo.FRATGR.IDSPOI -> dbo.SPOI.IDSPOI).";
            }

            if (ex != null && ex.Message.IndexOf("FK_PRATGR_SPOI", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                return "Запись SPOI не может быть удалена, потому что на неё есть ссылки в таблице PRATGR. Ограничение БД: FK_PRATGR_SPOI (dbo.PRATGR.IDSPOI -> dbo.SPOI.IDSPOI).";
            }

            if (ex != null && ex.Message.IndexOf("FK_PRSTOI_SPOI", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                return "Запись SPOI не может быть удалена, потому что на неё есть ссылки в таблице PRSTOI. Ограничение БД: FK_PRSTOI_SPOI (dbo.PRSTOI.IDSPOI -> dbo.SPOI.IDSPOI).";
            }

            if (ex != null && ex.Message.IndexOf("FK_TIPS_SPOI", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                return "Запись SPOI не может быть удалена, потому что на неё есть ссылки в таблице TIPS. Ограничение БД: FK_TIPS_SPOI (dbo.TIPS.IDSPOI -> dbo.SPOI.IDSPOI).";
            }

            return "Запись SPOI не может быть удалена из-за ограничения ссылочной целостности в БД.";
        }

        private static bool IsSpoiDuplicateCodeViolation(SqlException ex)
        {
            // 2601 and 2627 are SQL Server's duplicate-key errors for unique indexes and unique
            // constraints. The index name in the message separates a code clash (XAK2SPOI) from a
            // name clash (XAK1SPOI).
            return ex != null
                && (ex.Number == 2601 || ex.Number == 2627)
                && ex.Message.IndexOf("XAK2SPOI", StringComparison.OrdinalIgnoreCase) >= 0;
        }

        private static bool IsSpoiDuplicateNameViolation(SqlException ex)
        {
            return ex != null
                && (ex.Number == 2601 || ex.Number == 2627)
                && ex.Message.IndexOf("XAK1SPOI", StringComparison.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>
        /// Trims and validates a required value. A blank value throws emptyErrorMessage, and a
        /// value longer than maxLength after trimming throws tooLongErrorMessage. With maxLength 3,
        /// " AB " becomes "AB" and "ABCD" is rejected.
        /// </summary>
        private static string NormalizeRequiredSpoiValue(string value, string emptyErrorMessage, int maxLength, string tooLongErrorMessage)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                throw new InvalidOperationException(emptyErrorMessage);
            }

            string normalized = value.Trim();
            if (normalized.Length > maxLength)
            {
                throw new InvalidOperationException(tooLongErrorMessage);
            }

            return normalized;
        }

        /// <summary>
        /// Returns a new item with a required name of at most 150 characters and an optional
        /// special name of at most 150, where blank becomes null; the id is copied unchanged.
        /// </summary>
        private static SpnmtpDirectoryItem NormalizeSpnmtpItem(SpnmtpDirectoryItem item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            string name = NormalizeRequiredSpnmtpValue(item.Name, "Наименование типа СИ не заполнено.", 150, "Наименование типа СИ превышает допустимую длину.");
            string specialName = NormalizeOptionalSpnmtpValue(item.SpecialName, 150, "Специальное наименование типа превышает допустимую длину.");

            return new SpnmtpDirectoryItem
            {
                Id = item.Id,
                Name = name,
                SpecialName = specialName
            };
        }

        /// <summary>
        /// Same pattern as the SPOI checks: any other SPNMTP row with this NMTP value throws the
        /// duplicate-name exception, and a null excludeId checks every row.
        /// </summary>
        private static void EnsureSpnmtpNameIsUnique(SqlConnection connection, string name, int? excludeId)
        {
            const string sql =
@"
SELECT TOP (1) IDSPNMTP
FROM dbo.SPNMTP
WHERE NMTP = @Name
  AND (@ExcludeId IS NULL OR IDSPNMTP <> @ExcludeId);";

            using (SqlCommand command = new SqlCommand(sql, connection))
            {
                command.CommandTimeout = 60;
                command.Parameters.Add("@Name", SqlDbType.NVarChar, 150).Value = name;
                command.Parameters.Add("@ExcludeId", SqlDbType.Int).Value = (object)excludeId ?? DBNull.Value;

                object value = command.ExecuteScalar();
                if (value != null && value != DBNull.Value)
                {
                    throw CreateSpnmtpDuplicateNameException(name, null);
                }
            }
        }

        /// <summary>
        /// Used both by the pre-check and by the SqlException filters in AddSpnmtpItem and
        /// UpdateSpnmtpItem.
        /// </summary>
        private static InvalidOperationException CreateSpnmtpDuplicateNameException(string name, Exception innerException)
        {
            return new InvalidOperationException(
                string.Format("Наименование типа СИ \"{0}\" уже существует в справочнике.", name),
                innerException);
        }

        /// <summary>
        /// Counts the TIPS rows that reference the SPNMTP id, using the same union-style query
        /// shape as the SPOI version with one table.
        /// </summary>
        private static List<DeleteBlockerInfo> LoadSpnmtpDeleteBlockers(SqlConnection connection, int id)
        {
            List<DeleteBlockerInfo> blockers = new List<DeleteBlockerInfo>();

            const string sql =
@"
SELECT blocker.TableName, blocker.LinkCount
FROM
(
    SELECT N'TIPS' AS TableName, COUNT(*) AS LinkCount
    FROM dbo.TIPS
    WHERE IDSPNMTP = @Id
) blocker
WHERE blocker.LinkCount > 0
ORDER BY blocker.TableName;";

            using (SqlCommand command = new SqlCommand(sql, connection))
            {
                command.CommandTimeout = 60;
                command.Parameters.Add("@Id", SqlDbType.Int).Value = id;

                using (SqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        blockers.Add(new DeleteBlockerInfo
                        {
                            TableName = GetString(reader, "TableName"),
                            RowCount = GetInt32(reader, "LinkCount")
                        });
                    }
                }
            }

            return blockers;
        }

        private static string CreateSpnmtpDeleteBlockedMessage(IEnumerable<DeleteBlockerInfo> blockers)
        {
            List<DeleteBlockerInfo> normalizedBlockers = blockers == null
                ? new List<DeleteBlockerInfo>()
                : blockers.Where(blocker => blocker != null).ToList();

            // With no blockers the summary falls back to the single table name TIPS.
            string blockerSummary = normalizedBlockers.Count == 0
                ? "TIPS"
                : string.Join(
                    ", ",
                    normalizedBlockers.Select(blocker => string.Format("{0}: {1}", blocker.TableName, blocker.RowCount)));

            return string.Format(
                "Запись SPNMTP не может быть удалена, потому что на неё есть ссылки в таблицах: {0}. Подтверждённое ограничение БД: FK_TIPS_SPNMTP (dbo.TIPS.IDSPNMTP -> dbo.SPNMTP.IDSPNMTP).",
                blockerSummary);
        }

        /// <summary>
        /// Returns the TIPS-specific text when FK_TIPS_SPNMTP appears in the error message,
        /// otherwise a generic referential-integrity text.
        /// </summary>
        private static string CreateSpnmtpDeleteBlockedMessage(SqlException ex)
        {
            if (ex != null && ex.Message.IndexOf("FK_TIPS_SPNMTP", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                return "Запись SPNMTP не может быть удалена, потому что на неё есть ссылки в таблице TIPS. Ограничение БД: FK_TIPS_SPNMTP (dbo.TIPS.IDSPNMTP -> dbo.SPNMTP.IDSPNMTP).";
            }

            return "Запись SPNMTP не может быть удалена из-за ограничения ссылочной целостности в БД.";
        }

        /// <summary>
        /// Same duplicate-key error numbers as the SPOI checks, matched against the XAK1SPNMTP
        /// index name.
        /// </summary>
        private static bool IsSpnmtpDuplicateNameViolation(SqlException ex)
        {
            return ex != null
                && (ex.Number == 2601 || ex.Number == 2627)
                && ex.Message.IndexOf("XAK1SPNMTP", StringComparison.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>
        /// Same trimming and length rules as NormalizeRequiredSpoiValue, used for the SPNMTP name.
        /// </summary>
        private static string NormalizeRequiredSpnmtpValue(string value, string emptyErrorMessage, int maxLength, string tooLongErrorMessage)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                throw new InvalidOperationException(emptyErrorMessage);
            }

            string normalized = value.Trim();
            if (normalized.Length > maxLength)
            {
                throw new InvalidOperationException(tooLongErrorMessage);
            }

            return normalized;
        }

        /// <summary>
        /// A blank value becomes null instead of throwing, so the special name is stored as SQL
        /// NULL. A non-blank value is trimmed and then length-checked.
        /// </summary>
        private static string NormalizeOptionalSpnmtpValue(string value, int maxLength, string tooLongErrorMessage)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return null;
            }

            string normalized = value.Trim();
            if (normalized.Length > maxLength)
            {
                throw new InvalidOperationException(tooLongErrorMessage);
            }

            return normalized;
        }

        /// <summary>
        /// Renames every EKZMK row of the current document to the new number and sets its
        /// acceptance and issue dates in one statement, returning the affected count. A null
        /// IssuedOn clears DTVDM on all lines, so LoadDocuments lists the document as open again.
        /// </summary>
        private static int UpdateDocumentHeader(SqlConnection connection, SqlTransaction transaction, string currentDocumentNumber, DocumentEditorResult document)
        {
            const string sql =
@"
UPDATE dbo.EKZMK
SET NNZVPV = @NewDocumentNumber,
    DTPRM = @AcceptedOn,
    DTVDM = @IssuedOn
WHERE NNZVPV = @CurrentDocumentNumber;

SELECT @@ROWCOUNT;";

            using (SqlCommand command = new SqlCommand(sql, connection, transaction))
            {
                command.CommandTimeout = 60;
                command.Parameters.Add("@NewDocumentNumber", SqlDbType.NVarChar, 60).Value = document.DocumentNumber;
                command.Parameters.Add("@AcceptedOn", SqlDbType.DateTime).Value = document.AcceptedOn;
                command.Parameters.Add("@IssuedOn", SqlDbType.DateTime).Value = (object)document.IssuedOn ?? DBNull.Value;
                command.Parameters.Add("@CurrentDocumentNumber", SqlDbType.NVarChar, 60).Value = currentDocumentNumber;

                return Convert.ToInt32(command.ExecuteScalar());
            }
        }

        /// <summary>
        /// One table name with the number of referencing rows. Shared by the document, line and
        /// directory blocker checks.
        /// </summary>
        private sealed class DeleteBlockerInfo
        {
            public int RowCount { get; set; }

            public string TableName { get; set; }
        }

        /// <summary>
        /// Carries only a duplicate key, in the format PsvDocumentLine.BuildDuplicateKey produces.
        /// </summary>
        private sealed class InstrumentIdentityInfo
        {
            public string DuplicateKey { get; set; }
        }
    }
}
