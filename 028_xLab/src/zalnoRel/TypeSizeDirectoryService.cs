/*
 * Reads and writes TIPS, TPRZ, TPRMCP, TPRMK and TPVDKL rows, plus the lookup lists their editors
 * need, with every value sent as a SQL parameter. Each public method goes through one of four
 * private helpers. Load runs a select and maps each row with a given function. Insert returns the
 * new identity. Update throws when no row matched. Delete checks for referencing rows first and
 * turns a constraint error into a warning result. Insert and update of a table share one
 * Add…Parameters helper, so both statements must use the same parameter names.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace ZALNOREL
{
    /// <summary>
    /// Data access for instrument types (TIPS), their type sizes (TPRZ), the MK periods (TPRMCP)
    /// and MK rules (TPRMK) of a type size, and the stamp kinds of a type (TPVDKL). Like the other
    /// directory services, each public call opens its own connection; the edit dialogs have
    /// already checked required fields, lengths and duplicates.
    /// </summary>
    internal sealed class TypeSizeDirectoryService
    {
        /// <summary>
        /// The LEFT JOINs keep a type listed even when a referenced lookup row is missing; its name
        /// columns then read as null. Rows are ordered by instrument name, type name, then id, so
        /// equal names keep a fixed order.
        /// </summary>
        private const string TipsSelect = @"
SELECT
    t.IDTIPS AS Id,
    t.IDSPOI AS MeasurementAreaId,
    oi.NMOI AS MeasurementAreaName,
    t.IDSPNMTP AS InstrumentNameId,
    nm.NMTP AS InstrumentName,
    t.IDSPKT AS CategoryId,
    kt.NMKT AS CategoryName,
    t.IDSPKI AS DesignId,
    ki.NMKI AS DesignName,
    t.TP AS TypeName,
    t.SRSL AS ServiceLifeYears,
    t.PRMKGR AS RegistryPeriodMonths,
    t.NNTPGR AS RegistryTypeNumber,
    t.KDTPVNIIMS AS VniimsTypeCode,
    t.KDMKAIS AS MetrControlCode,
    t.DSTIPS AS Notes,
    t.PRSPNZ AS IsSpecialPurpose,
    t.PRMKPRV AS IsMkPrimaryOnly
FROM dbo.TIPS t
LEFT JOIN dbo.SPOI oi ON oi.IDSPOI = t.IDSPOI
LEFT JOIN dbo.SPNMTP nm ON nm.IDSPNMTP = t.IDSPNMTP
LEFT JOIN dbo.SPKT kt ON kt.IDSPKT = t.IDSPKT
LEFT JOIN dbo.SPKI ki ON ki.IDSPKI = t.IDSPKI
ORDER BY nm.NMTP, t.TP, t.IDTIPS;";

        private const string TprzSelect = @"
SELECT
    z.IDTPRZ AS Id,
    z.IDTIPS AS TipsId,
    z.IDSPKMMK AS CompletenessId,
    km.NMKMMK AS CompletenessName,
    z.DPZN AS RangeText,
    z.HRTC AS AccuracyText,
    z.KDTPRZVNIIMS AS VniimsTypeSizeCode,
    z.NNGSRS AS RegistryTypeSizeNumber,
    z.KDSL AS ServiceCode
FROM dbo.TPRZ z
LEFT JOIN dbo.SPKMMK km ON km.IDSPKMMK = z.IDSPKMMK
WHERE @TipsId IS NULL OR z.IDTIPS = @TipsId
ORDER BY z.DPZN, z.HRTC, z.IDTPRZ;";

        public IReadOnlyList<TipsDirectoryItem> LoadTipsItems()
        {
            // The query has no parameters, so null is passed for addParameters, and Load skips it
            // through ?.Invoke. Required ids are read with GetInt32 and optional ones with
            // GetNullableInt32, matching the nullable members of the item.
            return Load(TipsSelect, null, reader => new TipsDirectoryItem
            {
                Id = ReferenceDirectorySqlHelpers.GetInt32(reader, "Id"),
                MeasurementAreaId = ReferenceDirectorySqlHelpers.GetInt32(reader, "MeasurementAreaId"),
                MeasurementAreaName = ReferenceDirectorySqlHelpers.GetString(reader, "MeasurementAreaName"),
                InstrumentNameId = ReferenceDirectorySqlHelpers.GetInt32(reader, "InstrumentNameId"),
                InstrumentName = ReferenceDirectorySqlHelpers.GetString(reader, "InstrumentName"),
                CategoryId = ReferenceDirectorySqlHelpers.GetNullableInt32(reader, "CategoryId"),
                CategoryName = ReferenceDirectorySqlHelpers.GetString(reader, "CategoryName"),
                DesignId = ReferenceDirectorySqlHelpers.GetNullableInt32(reader, "DesignId"),
                DesignName = ReferenceDirectorySqlHelpers.GetString(reader, "DesignName"),
                TypeName = ReferenceDirectorySqlHelpers.GetString(reader, "TypeName"),
                ServiceLifeYears = ReferenceDirectorySqlHelpers.GetNullableInt32(reader, "ServiceLifeYears"),
                RegistryPeriodMonths = ReferenceDirectorySqlHelpers.GetNullableInt32(reader, "RegistryPeriodMonths"),
                RegistryTypeNumber = ReferenceDirectorySqlHelpers.GetString(reader, "RegistryTypeNumber"),
                VniimsTypeCode = ReferenceDirectorySqlHelpers.GetNullableInt32(reader, "VniimsTypeCode"),
                MetrControlCode = ReferenceDirectorySqlHelpers.GetString(reader, "MetrControlCode"),
                Notes = ReferenceDirectorySqlHelpers.GetString(reader, "Notes"),
                IsSpecialPurpose = ReferenceDirectorySqlHelpers.GetNullableBoolean(reader, "IsSpecialPurpose"),
                IsMkPrimaryOnly = ReferenceDirectorySqlHelpers.GetNullableBoolean(reader, "IsMkPrimaryOnly")
            });
        }

        /// <summary>
        /// Every type size of every type, for the search index of the type list.
        /// </summary>
        public IReadOnlyList<TprzDirectoryItem> LoadTprzSearchItems()
        {
            return LoadTprz(null);
        }

        public IReadOnlyList<TprzDirectoryItem> LoadTprzItems(int tipsId)
        {
            return LoadTprz(tipsId);
        }

        public IReadOnlyList<TprmkDirectoryItem> LoadTprmkItems(int typeSizeId)
        {
            // Rules of one type size. Every lookup is LEFT JOINed so a rule with a missing
            // referenced row still appears, ordered by the joined NMVDMK and NMFRPD names, then
            // id.
            const string sql = @"
SELECT
    r.IDTPRMK AS Id,
    r.IDTPRZ AS TypeSizeId,
    r.IDSPVDMK AS VerificationTypeId,
    vd.NMVDMK AS VerificationTypeName,
    r.IDFRPD AS OrganizationId,
    fr.NMFRPD AS OrganizationName,
    r.IDSPKV AS QualificationId,
    kv.NMKV AS QualificationName,
    r.IDGRSI AS GroupId,
    gr.NMGRSI AS GroupName,
    r.IDSPMPOB AS PlaceId,
    mp.NMMPOB AS PlaceName,
    r.STMK AS Cost,
    r.STMKDP AS ExtraCost,
    r.NCSRMK AS RushMarkup,
    r.NRVRM AS TimeNormHours,
    r.KDNRVRM AS TimeNormCode,
    r.KLPV AS VerifierCount,
    r.KDPV AS VerificationCode,
    r.NRVRMND AS NormDocHours
FROM dbo.TPRMK r
LEFT JOIN dbo.SPVDMK vd ON vd.IDSPVDMK = r.IDSPVDMK
LEFT JOIN dbo.FRPD fr ON fr.IDFRPD = r.IDFRPD
LEFT JOIN dbo.SPKV kv ON kv.IDSPKV = r.IDSPKV
LEFT JOIN dbo.GRSI gr ON gr.IDGRSI = r.IDGRSI
LEFT JOIN dbo.SPMPOB mp ON mp.IDSPMPOB = r.IDSPMPOB
WHERE r.IDTPRZ = @TypeSizeId
ORDER BY vd.NMVDMK, fr.NMFRPD, r.IDTPRMK;";

            // Money and decimal columns are read through this class's GetNullableDecimal; the
            // other columns use the shared helpers. The type size id is bound as an int parameter
            // named in the WHERE.
            return Load(sql, command => command.Parameters.Add("@TypeSizeId", SqlDbType.Int).Value = typeSizeId, reader => new TprmkDirectoryItem
            {
                Id = ReferenceDirectorySqlHelpers.GetInt32(reader, "Id"),
                TypeSizeId = ReferenceDirectorySqlHelpers.GetInt32(reader, "TypeSizeId"),
                VerificationTypeId = ReferenceDirectorySqlHelpers.GetInt32(reader, "VerificationTypeId"),
                VerificationTypeName = ReferenceDirectorySqlHelpers.GetString(reader, "VerificationTypeName"),
                OrganizationId = ReferenceDirectorySqlHelpers.GetInt32(reader, "OrganizationId"),
                OrganizationName = ReferenceDirectorySqlHelpers.GetString(reader, "OrganizationName"),
                QualificationId = ReferenceDirectorySqlHelpers.GetNullableInt32(reader, "QualificationId"),
                QualificationName = ReferenceDirectorySqlHelpers.GetString(reader, "QualificationName"),
                GroupId = ReferenceDirectorySqlHelpers.GetNullableInt32(reader, "GroupId"),
                GroupName = ReferenceDirectorySqlHelpers.GetString(reader, "GroupName"),
                PlaceId = ReferenceDirectorySqlHelpers.GetNullableInt32(reader, "PlaceId"),
                PlaceName = ReferenceDirectorySqlHelpers.GetString(reader, "PlaceName"),
                Cost = GetNullableDecimal(reader, "Cost"),
                ExtraCost = GetNullableDecimal(reader, "ExtraCost"),
                RushMarkup = GetNullableDecimal(reader, "RushMarkup"),
                TimeNormHours = GetNullableDecimal(reader, "TimeNormHours"),
                TimeNormCode = ReferenceDirectorySqlHelpers.GetString(reader, "TimeNormCode"),
                VerifierCount = ReferenceDirectorySqlHelpers.GetInt32(reader, "VerifierCount"),
                VerificationCode = ReferenceDirectorySqlHelpers.GetString(reader, "VerificationCode"),
                NormDocHours = GetNullableDecimal(reader, "NormDocHours")
            });
        }

        public IReadOnlyList<TprmcpDirectoryItem> LoadTprmcpItems(int typeSizeId)
        {
            // Filtered by type size like TPRMK. PRMK is read as a required int, while the cycle
            // and group ids may be null.
            const string sql = @"
SELECT
    p.IDTPRMCP AS Id,
    p.IDTPRZ AS TypeSizeId,
    p.IDSPVDMC AS CycleId,
    mc.NMVDMC AS CycleName,
    p.IDGRSI AS GroupId,
    gr.NMGRSI AS GroupName,
    p.PRMK AS PeriodMonths,
    p.DSTPRMCP AS Comment
FROM dbo.TPRMCP p
LEFT JOIN dbo.SPVDMC mc ON mc.IDSPVDMC = p.IDSPVDMC
LEFT JOIN dbo.GRSI gr ON gr.IDGRSI = p.IDGRSI
WHERE p.IDTPRZ = @TypeSizeId
ORDER BY mc.NMVDMC, p.PRMK, p.IDTPRMCP;";

            return Load(sql, command => command.Parameters.Add("@TypeSizeId", SqlDbType.Int).Value = typeSizeId, reader => new TprmcpDirectoryItem
            {
                Id = ReferenceDirectorySqlHelpers.GetInt32(reader, "Id"),
                TypeSizeId = ReferenceDirectorySqlHelpers.GetInt32(reader, "TypeSizeId"),
                CycleId = ReferenceDirectorySqlHelpers.GetNullableInt32(reader, "CycleId"),
                CycleName = ReferenceDirectorySqlHelpers.GetString(reader, "CycleName"),
                GroupId = ReferenceDirectorySqlHelpers.GetNullableInt32(reader, "GroupId"),
                GroupName = ReferenceDirectorySqlHelpers.GetString(reader, "GroupName"),
                PeriodMonths = ReferenceDirectorySqlHelpers.GetInt32(reader, "PeriodMonths"),
                Comment = ReferenceDirectorySqlHelpers.GetString(reader, "Comment")
            });
        }

        public IReadOnlyList<TpvdklDirectoryItem> LoadTpvdklItems(int tipsId)
        {
            // Keyed by the type (IDTIPS), not by a type size, unlike the TPRMCP and TPRMK lists.
            const string sql = @"
SELECT
    k.IDTPVDKL AS Id,
    k.IDTIPS AS TipsId,
    k.IDSPVDMK AS VerificationTypeId,
    vd.NMVDMK AS VerificationTypeName,
    k.IDSPVDKL AS StampKindId,
    kl.NMVDKL AS StampKindName
FROM dbo.TPVDKL k
LEFT JOIN dbo.SPVDMK vd ON vd.IDSPVDMK = k.IDSPVDMK
LEFT JOIN dbo.SPVDKL kl ON kl.IDSPVDKL = k.IDSPVDKL
WHERE k.IDTIPS = @TipsId
ORDER BY vd.NMVDMK, kl.NMVDKL, k.IDTPVDKL;";

            return Load(sql, command => command.Parameters.Add("@TipsId", SqlDbType.Int).Value = tipsId, reader => new TpvdklDirectoryItem
            {
                Id = ReferenceDirectorySqlHelpers.GetInt32(reader, "Id"),
                TipsId = ReferenceDirectorySqlHelpers.GetInt32(reader, "TipsId"),
                VerificationTypeId = ReferenceDirectorySqlHelpers.GetInt32(reader, "VerificationTypeId"),
                VerificationTypeName = ReferenceDirectorySqlHelpers.GetString(reader, "VerificationTypeName"),
                StampKindId = ReferenceDirectorySqlHelpers.GetInt32(reader, "StampKindId"),
                StampKindName = ReferenceDirectorySqlHelpers.GetString(reader, "StampKindName")
            });
        }

        public int AddTipsItem(TipsDirectoryItem item)
        {
            // SCOPE_IDENTITY returns the identity generated in this batch's own scope, so an
            // insert made by a trigger cannot replace the returned id.
            return Insert(@"
INSERT INTO dbo.TIPS (IDSPOI, IDSPNMTP, IDSPKT, IDSPKI, TP, SRSL, PRMKGR, NNTPGR, KDTPVNIIMS, KDMKAIS, DSTIPS, PRSPNZ, PRMKPRV)
VALUES (@MeasurementAreaId, @InstrumentNameId, @CategoryId, @DesignId, @TypeName, @ServiceLifeYears, @RegistryPeriodMonths, @RegistryTypeNumber, @VniimsTypeCode, @MetrControlCode, @Notes, @IsSpecialPurpose, @IsMkPrimaryOnly);

SELECT CAST(SCOPE_IDENTITY() AS int);", command => AddTipsParameters(command, item));
        }

        public void UpdateTipsItem(TipsDirectoryItem item)
        {
            // Uses the same parameters as the insert through AddTipsParameters. @Id is added
            // separately by Update from item.Id, and the final SELECT @@ROWCOUNT tells Update
            // whether a row matched.
            Update("TIPS", item.Id, @"
UPDATE dbo.TIPS
SET IDSPOI = @MeasurementAreaId,
    IDSPNMTP = @InstrumentNameId,
    IDSPKT = @CategoryId,
    IDSPKI = @DesignId,
    TP = @TypeName,
    SRSL = @ServiceLifeYears,
    PRMKGR = @RegistryPeriodMonths,
    NNTPGR = @RegistryTypeNumber,
    KDTPVNIIMS = @VniimsTypeCode,
    KDMKAIS = @MetrControlCode,
    DSTIPS = @Notes,
    PRSPNZ = @IsSpecialPurpose,
    PRMKPRV = @IsMkPrimaryOnly
WHERE IDTIPS = @Id;

SELECT @@ROWCOUNT;", command => AddTipsParameters(command, item));
        }

        public DirectoryDeleteResult DeleteTipsItem(int id)
        {
            // The table and key column are fixed literals. Delete formats them straight into its
            // SQL and also uses the table name to find referencing foreign keys.
            return Delete("TIPS", "IDTIPS", id);
        }

        public int AddTprzItem(TprzDirectoryItem item)
        {
            // KDTPRZVNIIMS is not in the column list, so the database decides that column's value
            // for a new type size.
            return Insert(@"
INSERT INTO dbo.TPRZ (IDTIPS, IDSPKMMK, DPZN, HRTC, NNGSRS, KDSL)
VALUES (@TipsId, @CompletenessId, @RangeText, @AccuracyText, @RegistryTypeSizeNumber, @ServiceCode);

SELECT CAST(SCOPE_IDENTITY() AS int);", command => AddTprzParameters(command, item));
        }

        /// <summary>
        /// The VNIIMS type size code has no field in the editor, so an update leaves it as stored.
        /// </summary>
        public void UpdateTprzItem(TprzDirectoryItem item)
        {
            Update("TPRZ", item.Id, @"
UPDATE dbo.TPRZ
SET IDTIPS = @TipsId,
    IDSPKMMK = @CompletenessId,
    DPZN = @RangeText,
    HRTC = @AccuracyText,
    NNGSRS = @RegistryTypeSizeNumber,
    KDSL = @ServiceCode
WHERE IDTPRZ = @Id;

SELECT @@ROWCOUNT;", command => AddTprzParameters(command, item));
        }

        public DirectoryDeleteResult DeleteTprzItem(int id)
        {
            return Delete("TPRZ", "IDTPRZ", id);
        }

        public int AddTprmcpItem(TprmcpDirectoryItem item)
        {
            return Insert(@"
INSERT INTO dbo.TPRMCP (IDTPRZ, IDSPVDMC, IDGRSI, PRMK, DSTPRMCP)
VALUES (@TypeSizeId, @CycleId, @GroupId, @PeriodMonths, @Comment);

SELECT CAST(SCOPE_IDENTITY() AS int);", command => AddTprmcpParameters(command, item));
        }

        public void UpdateTprmcpItem(TprmcpDirectoryItem item)
        {
            // Moving a period to another type size is possible, because IDTPRZ is among the
            // updated columns.
            Update("TPRMCP", item.Id, @"
UPDATE dbo.TPRMCP
SET IDTPRZ = @TypeSizeId,
    IDSPVDMC = @CycleId,
    IDGRSI = @GroupId,
    PRMK = @PeriodMonths,
    DSTPRMCP = @Comment
WHERE IDTPRMCP = @Id;

SELECT @@ROWCOUNT;", command => AddTprmcpParameters(command, item));
        }

        public DirectoryDeleteResult DeleteTprmcpItem(int id)
        {
            return Delete("TPRMCP", "IDTPRMCP", id);
        }

        public int AddTprmkItem(TprmkDirectoryItem item)
        {
            // The column list and the value list must stay in the same order, because SQL pairs
            // them by position; the parameters themselves are matched by name.
            return Insert(@"
INSERT INTO dbo.TPRMK (IDTPRZ, IDSPVDMK, IDFRPD, IDSPKV, IDGRSI, IDSPMPOB, STMK, STMKDP, NCSRMK, NRVRM, KDNRVRM, KLPV, KDPV, NRVRMND)
VALUES (@TypeSizeId, @VerificationTypeId, @OrganizationId, @QualificationId, @GroupId, @PlaceId, @Cost, @ExtraCost, @RushMarkup, @TimeNormHours, @TimeNormCode, @VerifierCount, @VerificationCode, @NormDocHours);

SELECT CAST(SCOPE_IDENTITY() AS int);", command => AddTprmkParameters(command, item));
        }

        public void UpdateTprmkItem(TprmkDirectoryItem item)
        {
            Update("TPRMK", item.Id, @"
UPDATE dbo.TPRMK
SET IDTPRZ = @TypeSizeId,
    IDSPVDMK = @VerificationTypeId,
    IDFRPD = @OrganizationId,
    IDSPKV = @QualificationId,
    IDGRSI = @GroupId,
    IDSPMPOB = @PlaceId,
    STMK = @Cost,
    STMKDP = @ExtraCost,
    NCSRMK = @RushMarkup,
    NRVRM = @TimeNormHours,
    KDNRVRM = @TimeNormCode,
    KLPV = @VerifierCount,
    KDPV = @VerificationCode,
    NRVRMND = @NormDocHours
WHERE IDTPRMK = @Id;

SELECT @@ROWCOUNT;", command => AddTprmkParameters(command, item));
        }

        public DirectoryDeleteResult DeleteTprmkItem(int id)
        {
            return Delete("TPRMK", "IDTPRMK", id);
        }

        public int AddTpvdklItem(TpvdklDirectoryItem item)
        {
            return Insert(@"
INSERT INTO dbo.TPVDKL (IDTIPS, IDSPVDMK, IDSPVDKL)
VALUES (@TipsId, @VerificationTypeId, @StampKindId);

SELECT CAST(SCOPE_IDENTITY() AS int);", command => AddTpvdklParameters(command, item));
        }

        public void UpdateTpvdklItem(TpvdklDirectoryItem item)
        {
            Update("TPVDKL", item.Id, @"
UPDATE dbo.TPVDKL
SET IDTIPS = @TipsId,
    IDSPVDMK = @VerificationTypeId,
    IDSPVDKL = @StampKindId
WHERE IDTPVDKL = @Id;

SELECT @@ROWCOUNT;", command => AddTpvdklParameters(command, item));
        }

        public DirectoryDeleteResult DeleteTpvdklItem(int id)
        {
            return Delete("TPVDKL", "IDTPVDKL", id);
        }

        /// <summary>
        /// Each lookup list is Id and Name, ordered by name then id so duplicate names keep a
        /// stable order. ReferenceDirectorySqlHelpers.LoadLookupItems runs the query.
        /// </summary>
        public IReadOnlyList<DirectoryLookupItem> LoadFrpdReferences() => ReferenceDirectorySqlHelpers.LoadLookupItems("SELECT IDFRPD AS Id, NMFRPD AS Name FROM dbo.FRPD ORDER BY NMFRPD, IDFRPD;");

        public IReadOnlyList<DirectoryLookupItem> LoadGrsiReferences() => ReferenceDirectorySqlHelpers.LoadLookupItems("SELECT IDGRSI AS Id, NMGRSI AS Name FROM dbo.GRSI ORDER BY NMGRSI, IDGRSI;");

        public IReadOnlyList<DirectoryLookupItem> LoadSpkiReferences() => ReferenceDirectorySqlHelpers.LoadLookupItems("SELECT IDSPKI AS Id, NMKI AS Name FROM dbo.SPKI ORDER BY NMKI, IDSPKI;");

        public IReadOnlyList<DirectoryLookupItem> LoadSpkmmkReferences() => ReferenceDirectorySqlHelpers.LoadLookupItems("SELECT IDSPKMMK AS Id, NMKMMK AS Name FROM dbo.SPKMMK ORDER BY NMKMMK, IDSPKMMK;");

        public IReadOnlyList<DirectoryLookupItem> LoadSpktReferences() => ReferenceDirectorySqlHelpers.LoadLookupItems("SELECT IDSPKT AS Id, NMKT AS Name FROM dbo.SPKT ORDER BY NMKT, IDSPKT;");

        public IReadOnlyList<DirectoryLookupItem> LoadSpkvReferences() => ReferenceDirectorySqlHelpers.LoadLookupItems("SELECT IDSPKV AS Id, NMKV AS Name FROM dbo.SPKV ORDER BY NMKV, IDSPKV;");

        public IReadOnlyList<DirectoryLookupItem> LoadSpmpobReferences() => ReferenceDirectorySqlHelpers.LoadLookupItems("SELECT IDSPMPOB AS Id, NMMPOB AS Name FROM dbo.SPMPOB ORDER BY NMMPOB, IDSPMPOB;");

        public IReadOnlyList<DirectoryLookupItem> LoadSpnmtpReferences() => ReferenceDirectorySqlHelpers.LoadLookupItems("SELECT IDSPNMTP AS Id, NMTP AS Name FROM dbo.SPNMTP ORDER BY NMTP, IDSPNMTP;");

        public IReadOnlyList<DirectoryLookupItem> LoadSpoiReferences() => ReferenceDirectorySqlHelpers.LoadLookupItems("SELECT IDSPOI AS Id, NMOI AS Name FROM dbo.SPOI ORDER BY NMOI, IDSPOI;");

        public IReadOnlyList<DirectoryLookupItem> LoadSpvdklReferences() => ReferenceDirectorySqlHelpers.LoadLookupItems("SELECT IDSPVDKL AS Id, NMVDKL AS Name FROM dbo.SPVDKL ORDER BY NMVDKL, IDSPVDKL;");

        public IReadOnlyList<DirectoryLookupItem> LoadSpvdmcReferences() => ReferenceDirectorySqlHelpers.LoadLookupItems("SELECT IDSPVDMC AS Id, NMVDMC AS Name FROM dbo.SPVDMC ORDER BY NMVDMC, IDSPVDMC;");

        public IReadOnlyList<DirectoryLookupItem> LoadSpvdmkReferences() => ReferenceDirectorySqlHelpers.LoadLookupItems("SELECT IDSPVDMK AS Id, NMVDMK AS Name FROM dbo.SPVDMK ORDER BY NMVDMK, IDSPVDMK;");

        private static IReadOnlyList<TprzDirectoryItem> LoadTprz(int? tipsId)
        {
            // The search call passes a null tipsId, which goes out as a database NULL and selects
            // every type size.
            return Load(TprzSelect, command => ReferenceDirectorySqlHelpers.AddNullableIntParameter(command, "@TipsId", tipsId), reader => new TprzDirectoryItem
            {
                Id = ReferenceDirectorySqlHelpers.GetInt32(reader, "Id"),
                TipsId = ReferenceDirectorySqlHelpers.GetInt32(reader, "TipsId"),
                CompletenessId = ReferenceDirectorySqlHelpers.GetNullableInt32(reader, "CompletenessId"),
                CompletenessName = ReferenceDirectorySqlHelpers.GetString(reader, "CompletenessName"),
                RangeText = ReferenceDirectorySqlHelpers.GetString(reader, "RangeText"),
                AccuracyText = ReferenceDirectorySqlHelpers.GetString(reader, "AccuracyText"),
                VniimsTypeSizeCode = ReferenceDirectorySqlHelpers.GetNullableInt32(reader, "VniimsTypeSizeCode"),
                RegistryTypeSizeNumber = ReferenceDirectorySqlHelpers.GetString(reader, "RegistryTypeSizeNumber"),
                ServiceCode = ReferenceDirectorySqlHelpers.GetString(reader, "ServiceCode")
            });
        }

        private static void AddTipsParameters(SqlCommand command, TipsDirectoryItem item)
        {
            // Required ids are sent as plain ints; the optional ones go through
            // AddNullableIntParameter.
            command.Parameters.Add("@MeasurementAreaId", SqlDbType.Int).Value = item.MeasurementAreaId;
            command.Parameters.Add("@InstrumentNameId", SqlDbType.Int).Value = item.InstrumentNameId;
            ReferenceDirectorySqlHelpers.AddNullableIntParameter(command, "@CategoryId", item.CategoryId);
            ReferenceDirectorySqlHelpers.AddNullableIntParameter(command, "@DesignId", item.DesignId);
            // TypeName is required and is sent as given, without NullIfBlank; its parameter size
            // comes from TipsDirectoryRules.
            command.Parameters.Add("@TypeName", SqlDbType.VarChar, TipsDirectoryRules.TypeNameMaxLength).Value = item.TypeName;
            ReferenceDirectorySqlHelpers.AddNullableIntParameter(command, "@ServiceLifeYears", item.ServiceLifeYears);
            ReferenceDirectorySqlHelpers.AddNullableIntParameter(command, "@RegistryPeriodMonths", item.RegistryPeriodMonths);
            // Optional texts are trimmed, and blank ones become NULL through NullIfBlank before
            // they are sized.
            ReferenceDirectorySqlHelpers.AddNullableStringParameter(command, "@RegistryTypeNumber", SqlDbType.VarChar, TipsDirectoryRules.RegistryTypeNumberMaxLength, NullIfBlank(item.RegistryTypeNumber));
            ReferenceDirectorySqlHelpers.AddNullableIntParameter(command, "@VniimsTypeCode", item.VniimsTypeCode);
            ReferenceDirectorySqlHelpers.AddNullableStringParameter(command, "@MetrControlCode", SqlDbType.VarChar, TipsDirectoryRules.MetrControlCodeMaxLength, NullIfBlank(item.MetrControlCode));
            ReferenceDirectorySqlHelpers.AddNullableTextParameter(command, "@Notes", NullIfBlank(item.Notes));
            // Casting a null bool? to object yields null, so ?? sends DBNull.Value. True and false
            // go out as bit 1 and 0.
            command.Parameters.Add("@IsSpecialPurpose", SqlDbType.Bit).Value = (object)item.IsSpecialPurpose ?? DBNull.Value;
            command.Parameters.Add("@IsMkPrimaryOnly", SqlDbType.Bit).Value = (object)item.IsMkPrimaryOnly ?? DBNull.Value;
        }

        private static void AddTprzParameters(SqlCommand command, TprzDirectoryItem item)
        {
            command.Parameters.Add("@TipsId", SqlDbType.Int).Value = item.TipsId;
            ReferenceDirectorySqlHelpers.AddNullableIntParameter(command, "@CompletenessId", item.CompletenessId);
            // Range and accuracy are required and sent untrimmed. The registry number and service
            // code below are optional and pass through NullIfBlank.
            command.Parameters.Add("@RangeText", SqlDbType.VarChar, TprzDirectoryRules.RangeTextMaxLength).Value = item.RangeText;
            command.Parameters.Add("@AccuracyText", SqlDbType.VarChar, TprzDirectoryRules.AccuracyTextMaxLength).Value = item.AccuracyText;
            ReferenceDirectorySqlHelpers.AddNullableStringParameter(command, "@RegistryTypeSizeNumber", SqlDbType.VarChar, TprzDirectoryRules.RegistryTypeSizeNumberMaxLength, NullIfBlank(item.RegistryTypeSizeNumber));
            // There is no @VniimsTypeSizeCode parameter, because neither the TPRZ insert nor the
            // update names that column.
            ReferenceDirectorySqlHelpers.AddNullableStringParameter(command, "@ServiceCode", SqlDbType.VarChar, TprzDirectoryRules.ServiceCodeMaxLength, NullIfBlank(item.ServiceCode));
        }

        private static void AddTprmcpParameters(SqlCommand command, TprmcpDirectoryItem item)
        {
            command.Parameters.Add("@TypeSizeId", SqlDbType.Int).Value = item.TypeSizeId;
            ReferenceDirectorySqlHelpers.AddNullableIntParameter(command, "@CycleId", item.CycleId);
            ReferenceDirectorySqlHelpers.AddNullableIntParameter(command, "@GroupId", item.GroupId);
            // PeriodMonths is required and sent as an int. A comment of spaces only is stored as
            // NULL.
            command.Parameters.Add("@PeriodMonths", SqlDbType.Int).Value = item.PeriodMonths;
            ReferenceDirectorySqlHelpers.AddNullableTextParameter(command, "@Comment", NullIfBlank(item.Comment));
        }

        private static void AddTprmkParameters(SqlCommand command, TprmkDirectoryItem item)
        {
            command.Parameters.Add("@TypeSizeId", SqlDbType.Int).Value = item.TypeSizeId;
            command.Parameters.Add("@VerificationTypeId", SqlDbType.Int).Value = item.VerificationTypeId;
            command.Parameters.Add("@OrganizationId", SqlDbType.Int).Value = item.OrganizationId;
            ReferenceDirectorySqlHelpers.AddNullableIntParameter(command, "@QualificationId", item.QualificationId);
            ReferenceDirectorySqlHelpers.AddNullableIntParameter(command, "@GroupId", item.GroupId);
            ReferenceDirectorySqlHelpers.AddNullableIntParameter(command, "@PlaceId", item.PlaceId);
            // Costs and the markup go out as money, or NULL when absent.
            command.Parameters.Add("@Cost", SqlDbType.Money).Value = (object)item.Cost ?? DBNull.Value;
            command.Parameters.Add("@ExtraCost", SqlDbType.Money).Value = (object)item.ExtraCost ?? DBNull.Value;
            command.Parameters.Add("@RushMarkup", SqlDbType.Money).Value = (object)item.RushMarkup ?? DBNull.Value;
            // Both hours fields share AddHoursParameter, so they get the same fixed precision and
            // scale.
            AddHoursParameter(command, "@TimeNormHours", item.TimeNormHours);
            AddHoursParameter(command, "@NormDocHours", item.NormDocHours);
            ReferenceDirectorySqlHelpers.AddNullableStringParameter(command, "@TimeNormCode", SqlDbType.VarChar, TprmkDirectoryRules.TimeNormCodeMaxLength, NullIfBlank(item.TimeNormCode));
            ReferenceDirectorySqlHelpers.AddNullableStringParameter(command, "@VerificationCode", SqlDbType.VarChar, TprmkDirectoryRules.VerificationCodeMaxLength, NullIfBlank(item.VerificationCode));
            command.Parameters.Add("@VerifierCount", SqlDbType.Int).Value = item.VerifierCount;
        }

        private static void AddTpvdklParameters(SqlCommand command, TpvdklDirectoryItem item)
        {
            // All three ids are required, so no nullable helper is used.
            command.Parameters.Add("@TipsId", SqlDbType.Int).Value = item.TipsId;
            command.Parameters.Add("@VerificationTypeId", SqlDbType.Int).Value = item.VerificationTypeId;
            command.Parameters.Add("@StampKindId", SqlDbType.Int).Value = item.StampKindId;
        }

        /// <summary>
        /// Hours are sent as decimal(10,2), the type of the EKZMK columns they are copied into.
        /// </summary>
        private static void AddHoursParameter(SqlCommand command, string name, decimal? value)
        {
            SqlParameter parameter = command.Parameters.Add(name, SqlDbType.Decimal);
            // Precision 10 with scale 2 leaves at most eight digits before the point; the largest
            // value is 99999999.99.
            parameter.Precision = 10;
            parameter.Scale = 2;
            parameter.Value = (object)value ?? DBNull.Value;
        }

        /// <summary>
        /// Reads every row into a list while the connection is open and returns it after the reader
        /// and connection are disposed, so callers never hold a live reader.
        /// </summary>
        private static List<T> Load<T>(string sql, Action<SqlCommand> addParameters, Func<SqlDataReader, T> read)
        {
            List<T> items = new List<T>();

            using (SqlConnection connection = ReferenceDirectorySqlHelpers.CreateConnection())
            using (SqlCommand command = new SqlCommand(sql, connection))
            {
                connection.Open();
                // Every command of this class gets the same 60-second timeout.
                command.CommandTimeout = 60;
                addParameters?.Invoke(command);

                using (SqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // read must only map the current row; Load alone advances the reader.
                        items.Add(read(reader));
                    }
                }
            }

            return items;
        }

        /// <summary>
        /// The batch ends with SELECT CAST(SCOPE_IDENTITY() AS int), so the new id is returned.
        /// </summary>
        private static int Insert(string sql, Action<SqlCommand> addParameters)
        {
            using (SqlConnection connection = ReferenceDirectorySqlHelpers.CreateConnection())
            using (SqlCommand command = new SqlCommand(sql, connection))
            {
                connection.Open();
                command.CommandTimeout = 60;
                addParameters(command);
                // ExecuteScalar reads the first column of the first result set. The INSERT returns
                // no result set, so that is the CAST identity, which Convert.ToInt32 turns into
                // the return value.
                return Convert.ToInt32(command.ExecuteScalar());
            }
        }

        /// <summary>
        /// Throws when no row is selected, or when the row was deleted after the list was loaded
        /// (the batch ends with SELECT @@ROWCOUNT).
        /// </summary>
        private static void Update(string tableName, int id, string sql, Action<SqlCommand> addParameters)
        {
            // An id of 0 or below means no record was chosen. This is checked before any
            // connection is opened.
            if (id <= 0)
            {
                throw new InvalidOperationException(string.Format("Не выбрана запись {0} для изменения.", tableName));
            }

            using (SqlConnection connection = ReferenceDirectorySqlHelpers.CreateConnection())
            using (SqlCommand command = new SqlCommand(sql, connection))
            {
                connection.Open();
                command.CommandTimeout = 60;
                // @Id is added here, before the table's own parameters, and none of the
                // Add…Parameters helpers adds it again.
                command.Parameters.Add("@Id", SqlDbType.Int).Value = id;
                addParameters(command);

                // After an UPDATE, @@ROWCOUNT counts the matched rows even when no value changed.
                // So 1 means success and 0 means no row has that id.
                if (Convert.ToInt32(command.ExecuteScalar()) == 0)
                {
                    throw new InvalidOperationException(string.Format("Запись {0} для изменения не найдена.", tableName));
                }
            }
        }

        /// <summary>
        /// Same flow as the FRPD delete: rows that still reference the record (found through the
        /// foreign keys) refuse the delete with a warning, and so does error 547 raised by a
        /// reference added after that lookup.
        /// </summary>
        private static DirectoryDeleteResult Delete(string tableName, string idColumnName, int id)
        {
            if (id <= 0)
            {
                throw new InvalidOperationException(string.Format("Не выбрана запись {0} для удаления.", tableName));
            }

            try
            {
                using (SqlConnection connection = ReferenceDirectorySqlHelpers.CreateConnection())
                {
                    connection.Open();

                    // The foreign-key lookup runs on the same open connection as the DELETE. If it
                    // finds any referencing rows, a warning result is returned and nothing is
                    // deleted.
                    List<DeleteBlockerInfo> blockers = ReferenceDirectorySqlHelpers.LoadDeleteBlockersFromForeignKeys(connection, tableName, id);
                    if (blockers.Count > 0)
                    {
                        return new DirectoryDeleteResult
                        {
                            IsDeleted = false,
                            WarningMessage = ReferenceDirectorySqlHelpers.CreateDeleteBlockedMessage(tableName, blockers)
                        };
                    }

                    // Table and column names are this class's constants; only the id is a parameter.
                    using (SqlCommand command = new SqlCommand(string.Format("DELETE FROM dbo.{0} WHERE {1} = @Id;\r\n\r\nSELECT @@ROWCOUNT;", tableName, idColumnName), connection))
                    {
                        command.CommandTimeout = 60;
                        command.Parameters.Add("@Id", SqlDbType.Int).Value = id;

                        // A count of 0 means the row no longer exists. The
                        // InvalidOperationException thrown here is not a SqlException, so it
                        // passes the 547 filter below and reaches the caller.
                        if (Convert.ToInt32(command.ExecuteScalar()) == 0)
                        {
                            throw new InvalidOperationException(string.Format("Запись {0} для удаления не найдена.", tableName));
                        }
                    }
                }

                // Reached only when the DELETE removed a row.
                return new DirectoryDeleteResult
                {
                    IsDeleted = true
                };
            }
            catch (SqlException ex) when (ex.Number == 547)
            {
                // Only error 547 becomes a warning; the when filter lets every other SqlException
                // propagate unchanged.
                return new DirectoryDeleteResult
                {
                    IsDeleted = false,
                    WarningMessage = ReferenceDirectorySqlHelpers.CreateDeleteBlockedMessage(tableName, ex)
                };
            }
        }

        private static decimal? GetNullableDecimal(SqlDataReader reader, string columnName)
        {
            // SqlDataReader returns both money and decimal columns as decimal. One helper
            // therefore serves Cost, ExtraCost, RushMarkup and both hours fields.
            int ordinal = reader.GetOrdinal(columnName);
            return reader.IsDBNull(ordinal) ? (decimal?)null : reader.GetDecimal(ordinal);
        }

        /// <summary>
        /// The editors give blank optional text as an empty string; it is stored as NULL.
        /// </summary>
        private static string NullIfBlank(string value)
        {
            // For example, "  " gives null, " 12 " gives "12", and null stays null.
            return string.IsNullOrWhiteSpace(value) ? null : value.Trim();
        }
    }
}
