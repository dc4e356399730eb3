namespace ZALNOREL
{
    /// <summary>
    /// One choice of a lookup list (combo box): the row id and its display name.
    /// </summary>
    public sealed class DirectoryLookupItem
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }

    /// <summary>
    /// Outcome of a directory delete: a refused delete carries the reason instead of throwing.
    /// </summary>
    public sealed class DirectoryDeleteResult
    {
        public bool IsDeleted { get; set; }
        public string WarningMessage { get; set; }
    }

    public sealed class SpoiDeleteResult
    {
        public bool IsDeleted { get; set; }
        public string WarningMessage { get; set; }
    }

    public sealed class SpnmtpDeleteResult
    {
        public bool IsDeleted { get; set; }
        public string WarningMessage { get; set; }
    }

    /// <summary>
    /// A table that still references a row to be deleted, with the number of referencing rows.
    /// </summary>
    public sealed class DeleteBlockerInfo
    {
        public int RowCount { get; set; }
        public string TableName { get; set; }
    }

    public sealed class SpoiDirectoryItem
    {
        public string Code { get; set; }
        public int Id { get; set; }
        public string Name { get; set; }
    }

    public sealed class SpnmtpDirectoryItem
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string SpecialName { get; set; }
    }

    /// <summary>
    /// A TIPS row (instrument type) with the names of its lookups.
    /// </summary>
    public sealed class TipsDirectoryItem
    {
        public int? CategoryId { get; set; }
        public string CategoryName { get; set; }
        public int? DesignId { get; set; }
        public string DesignName { get; set; }
        public int Id { get; set; }
        public string InstrumentName { get; set; }
        public int InstrumentNameId { get; set; }
        public bool? IsMkPrimaryOnly { get; set; }
        public bool? IsSpecialPurpose { get; set; }
        public int MeasurementAreaId { get; set; }
        public string MeasurementAreaName { get; set; }
        public string MetrControlCode { get; set; }
        public string Notes { get; set; }
        public int? RegistryPeriodMonths { get; set; }
        public string RegistryTypeNumber { get; set; }
        public int? ServiceLifeYears { get; set; }
        public string TypeName { get; set; }
        public int? VniimsTypeCode { get; set; }
    }

    /// <summary>
    /// A TPRZ row (type size of a TIPS type).
    /// </summary>
    public sealed class TprzDirectoryItem
    {
        public string AccuracyText { get; set; }
        public int? CompletenessId { get; set; }
        public string CompletenessName { get; set; }
        public int Id { get; set; }
        public string RangeText { get; set; }
        public string RegistryTypeSizeNumber { get; set; }
        public string ServiceCode { get; set; }
        public int TipsId { get; set; }
        public int? VniimsTypeSizeCode { get; set; }
    }

    /// <summary>
    /// A TPRMCP row: verification cycle, group and period of a type size.
    /// </summary>
    public sealed class TprmcpDirectoryItem
    {
        public string Comment { get; set; }
        public int? CycleId { get; set; }
        public string CycleName { get; set; }
        public int? GroupId { get; set; }
        public string GroupName { get; set; }
        public int Id { get; set; }
        public int PeriodMonths { get; set; }
        public int TypeSizeId { get; set; }
    }

    /// <summary>
    /// A TPRMK row: the rule and cost of one kind of MK for a type size.
    /// </summary>
    public sealed class TprmkDirectoryItem
    {
        public decimal? Cost { get; set; }
        public decimal? ExtraCost { get; set; }
        public int? GroupId { get; set; }
        public string GroupName { get; set; }
        public int Id { get; set; }
        public decimal? NormDocHours { get; set; }
        public int OrganizationId { get; set; }
        public string OrganizationName { get; set; }
        public int? PlaceId { get; set; }
        public string PlaceName { get; set; }
        public int? QualificationId { get; set; }
        public string QualificationName { get; set; }
        public decimal? RushMarkup { get; set; }
        public string TimeNormCode { get; set; }
        public decimal? TimeNormHours { get; set; }
        public int TypeSizeId { get; set; }
        public string VerificationCode { get; set; }
        public int VerificationTypeId { get; set; }
        public string VerificationTypeName { get; set; }
        public int VerifierCount { get; set; }
    }

    /// <summary>
    /// A TPVDKL row: a kind of MK and the stamp kind used for it on one TIPS type.
    /// </summary>
    public sealed class TpvdklDirectoryItem
    {
        public int Id { get; set; }
        public int StampKindId { get; set; }
        public string StampKindName { get; set; }
        public int TipsId { get; set; }
        public int VerificationTypeId { get; set; }
        public string VerificationTypeName { get; set; }
    }
}
