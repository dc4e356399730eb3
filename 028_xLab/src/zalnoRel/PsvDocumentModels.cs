/*
 * Data classes passed between the ПСВ screens, the data services and printing: list summaries,
 * document lines, line groups, offered instruments, card templates, and the seeds and results of
 * the editing dialogs. In the summary, line, group and instrument classes, only the properties
 * with a backing field go through ObservableObject.SetProperty; the auto-properties bypass it.
 * Lines and conflict records build their keys through the same static methods of PsvDocumentLine.
 * A duplicate or an open-document conflict is therefore found by comparing strings built the same
 * way on both sides.
 */
using System;

namespace ZALNOREL
{
    /// <summary>
    /// One ПСВ in the list: a draft kept in memory, or the EKZMK rows sharing one NNZVPV.
    /// </summary>
    public sealed class PsvDocumentSummary : ObservableObject
    {
        /// <summary>
        /// Backing fields for the properties that go through SetProperty. AcceptedOn,
        /// DepartmentName, DocumentKey and IssuedOn are auto-properties and bypass it.
        /// </summary>
        private int? _customerId;
        private string _customerName;
        private string _documentNumber;
        private int _failedCount;
        private bool _isDraft;
        private int _issuedCount;
        private int _itemCount;
        private int _passedCount;

        public DateTime? AcceptedOn { get; set; }
        public int? CustomerId { get => _customerId; set => SetProperty(ref _customerId, value); }
        public string CustomerName { get => _customerName; set => SetProperty(ref _customerName, value); }
        public string DepartmentName { get; set; }
        public string DocumentKey { get; set; }
        public string DocumentNumber { get => _documentNumber; set => SetProperty(ref _documentNumber, value); }
        public int FailedCount { get => _failedCount; set => SetProperty(ref _failedCount, value); }
        public bool IsDraft { get => _isDraft; set => SetProperty(ref _isDraft, value); }
        public int IssuedCount { get => _issuedCount; set => SetProperty(ref _issuedCount, value); }
        public DateTime? IssuedOn { get; set; }
        public int ItemCount { get => _itemCount; set => SetProperty(ref _itemCount, value); }
        public int PassedCount { get => _passedCount; set => SetProperty(ref _passedCount, value); }
    }

    /// <summary>
    /// One instrument line of a ПСВ: a stored EKZMK card, or a pending line not yet saved.
    /// </summary>
    public sealed class PsvDocumentLine : ObservableObject
    {
        /// <summary>
        /// IsBatchSelected is the only line property that goes through SetProperty; every other
        /// property of the line is a plain auto-property.
        /// </summary>
        private bool _isBatchSelected;

        public string AccuracyText { get; set; }
        public DateTime? AcceptedOn { get; set; }
        public int CardId { get; set; }
        public string CustomerName { get; set; }
        public int InstrumentId { get; set; }
        public string InstrumentName { get; set; }
        public string InstrumentType { get; set; }
        public string InventoryNumber { get; set; }
        public bool IsBatchSelected { get => _isBatchSelected; set => SetProperty(ref _isBatchSelected, value); }
        /// <summary>
        /// Has three states: true is passed, false is rejected, null is the third state.
        /// ResultText, the print counts and the printed document title all branch on this value.
        /// </summary>
        public bool? IsPassed { get; set; }
        public bool IsPendingInsert { get; set; }
        public DateTime? IssuedOn { get; set; }
        public string MeasurementArea { get; set; }
        public string Notes { get; set; }
        public int PeriodMonths { get; set; }
        public string RangeText { get; set; }
        public string RegistryNumber { get; set; }
        public string RejectionReason { get; set; }
        public string SerialNumber { get; set; }
        public string StickerNumber { get; set; }
        public int TypeSizeId { get; set; }
        public DateTime? VerificationDocumentDate { get; set; }
        public int? VerificationDocumentFormId { get; set; }
        public int? VerificationDocumentLinkTypeId { get; set; }
        public string VerificationDocumentNumber { get; set; }
        public DateTime? VerificationPerformedOn { get; set; }
        public string VerificationType { get; set; }
        public int? VerifierId { get; set; }
        public string VerifierName { get; set; }

        /// <summary>
        /// On a bool?, the comparisons == true and == false are both false for null, so null falls
        /// through to the last text. For example, IsPassed null gives "В поверке".
        /// </summary>
        public string ResultText => IsPassed == true ? "Годен" : IsPassed == false ? "Забракован" : "В поверке";

        /// <summary>
        /// "number от date", or only the number when the document has no date; empty without a number.
        /// </summary>
        public string VerificationDocumentDisplay => string.IsNullOrWhiteSpace(VerificationDocumentNumber)
            ? string.Empty
            : VerificationDocumentDate.HasValue
                ? string.Format("{0} от {1:d}", VerificationDocumentNumber.Trim(), VerificationDocumentDate.Value)
                : VerificationDocumentNumber.Trim();

        /// <summary>
        /// Computed from the line's current fields on every read, so changing a field changes the
        /// key at once.
        /// </summary>
        public string DuplicateKey => BuildDuplicateKey(InstrumentType, RangeText, RegistryNumber, SerialNumber);

        /// <summary>
        /// Uses the same builder as OpenDocumentConflictInfo.OpenDocumentConflictKey, so a line and
        /// a conflict record are matched by plain string equality.
        /// </summary>
        public string OpenDocumentConflictKey => BuildOpenDocumentConflictKey(TypeSizeId, SerialNumber);

        /// <summary>
        /// type|range|registry|serial with each part trimmed and null taken as empty; callers
        /// compare the keys ignoring case.
        /// </summary>
        public static string BuildDuplicateKey(string instrumentType, string rangeText, string registryNumber, string serialNumber)
        {
            // string.Join keeps empty parts, so a key always has four positions. For example, type
            // " A ", range null, registry "R1" and serial "5" give "A||R1|5", not "A|R1|5".
            return string.Join("|", Trim(instrumentType), Trim(rangeText), Trim(registryNumber), Trim(serialNumber));
        }

        /// <summary>
        /// typeSize|serial, the serial trimmed as the conflict query trims NNZV.
        /// </summary>
        public static string BuildOpenDocumentConflictKey(int typeSizeId, string serialNumber)
        {
            // For example, type size 42 with serial " 007 " gives "42|007", and a null serial
            // gives "42|".
            return string.Format("{0}|{1}", typeSizeId, Trim(serialNumber));
        }

        private static string Trim(string value)
        {
            // Null and whitespace-only values both become an empty part. For example, "  " and
            // null give the same "" and so the same key.
            return value == null ? string.Empty : value.Trim();
        }
    }

    /// <summary>
    /// A group of a ПСВ's lines with the same type, range and registry number, with its counts.
    /// </summary>
    public sealed class PsvDocumentGroupSummary : ObservableObject
    {
        /// <summary>
        /// Only IsBatchSelected goes through SetProperty; the counts and key fields are plain
        /// auto-properties.
        /// </summary>
        private bool _isBatchSelected;

        public int GoodCount { get; set; }
        public string InstrumentType { get; set; }
        public int InVerificationCount { get; set; }
        public bool IsBatchSelected { get => _isBatchSelected; set => SetProperty(ref _isBatchSelected, value); }
        public string RangeText { get; set; }
        public string RegistryNumber { get; set; }
        public int RejectedCount { get; set; }
        public int VerifiedCount { get; set; }

        /// <summary>
        /// Same key as the grouping: type, range and registry, null as empty, ignoring case.
        /// </summary>
        public bool Matches(PsvDocumentLine line)
        {
            // A null line never matches. Each part is compared as stored, with null taken as
            // empty, no trimming, and ordinal comparison that ignores case. For example, a line of
            // type "abc" matches a group of type "ABC", and a null range matches an empty one.
            return line != null
                && string.Equals(line.InstrumentType ?? string.Empty, InstrumentType ?? string.Empty, StringComparison.OrdinalIgnoreCase)
                && string.Equals(line.RangeText ?? string.Empty, RangeText ?? string.Empty, StringComparison.OrdinalIgnoreCase)
                && string.Equals(line.RegistryNumber ?? string.Empty, RegistryNumber ?? string.Empty, StringComparison.OrdinalIgnoreCase);
        }
    }

    /// <summary>
    /// An instrument of the customer's park (or a type size, with InstrumentId 0) offered for a ПСВ.
    /// </summary>
    public sealed class AvailableInstrumentItem : ObservableObject
    {
        /// <summary>
        /// Only IsSelected goes through SetProperty; every other field of the offered instrument is
        /// a plain auto-property.
        /// </summary>
        private bool _isSelected;

        public string AccuracyText { get; set; }
        public string CustomerName { get; set; }
        public bool HasTemplate { get; set; }
        public int InstrumentId { get; set; }
        public string InstrumentName { get; set; }
        public string InstrumentType { get; set; }
        public string InventoryNumber { get; set; }
        public bool IsSelected { get => _isSelected; set => SetProperty(ref _isSelected, value); }
        public DateTime? LastAcceptedOn { get; set; }
        public string LastDocumentNumber { get; set; }
        public string MeasurementArea { get; set; }
        public string RangeText { get; set; }
        public string RegistryNumber { get; set; }
        public string SerialNumber { get; set; }
        public string TemplateSource { get; set; }
        public int TypeSizeId { get; set; }
    }

    /// <summary>
    /// Field values copied into a new EKZMK card, from an earlier card or from TPRMCP/TIPS.
    /// </summary>
    internal sealed class EkzMkTemplate
    {
        public string Dpznmp { get; set; }
        public string Hrtcmp { get; set; }
        public int? IdEkzetl { get; set; }
        /// <summary>
        /// Unlike the nullable ids around it, IdFrpd is a plain int, as is Prmk below. Both always
        /// carry a value, 0 when never set.
        /// </summary>
        public int IdFrpd { get; set; }
        public int? IdGrsi { get; set; }
        public int? IdKsp { get; set; }
        public int? IdKsprl { get; set; }
        public int? IdPrsn { get; set; }
        public int? IdPrsnpr { get; set; }
        public int? IdPrsnsd { get; set; }
        public int? IdPrsnvd { get; set; }
        public int? IdPrsnvy { get; set; }
        public int? IdSpkmmk { get; set; }
        public int? IdSpmpob { get; set; }
        public int? IdSpmu { get; set; }
        public int? IdSpssmp { get; set; }
        public int? IdSptsmp { get; set; }
        public int? IdSpvdkl { get; set; }
        public int? IdSpvdmc { get; set; }
        public int? IdSpvdsbmk { get; set; }
        public decimal? NcSrmk { get; set; }
        public decimal? Nrvrmmp { get; set; }
        public decimal? Nrvrmndmp { get; set; }
        public int Prmk { get; set; }
        public string SourceDescription { get; set; }
        public decimal? Stmk { get; set; }
        public decimal? Stmkdp { get; set; }
        public decimal? Vrmkfk { get; set; }
    }

    public sealed class CustomerReference
    {
        public int CustomerId { get; set; }
        public string CustomerName { get; set; }
    }

    public sealed class PersonReference
    {
        public string FullName { get; set; }
        public int PersonId { get; set; }
    }

    public sealed class DocumentFormReference
    {
        public string DocumentFormName { get; set; }
        public int DocumentFormId { get; set; }
        public string DocumentKindName { get; set; }
        public int LinkTypeId { get; set; }
    }

    /// <summary>
    /// The header of a ПСВ as entered: number, acceptance and issue dates, customer.
    /// </summary>
    public sealed class DocumentEditorResult
    {
        /// <summary>
        /// AcceptedOn is a plain DateTime and always has a value. IssuedOn and CustomerId may be
        /// null.
        /// </summary>
        public DateTime AcceptedOn { get; set; }
        public int? CustomerId { get; set; }
        public string DocumentNumber { get; set; }
        public DateTime? IssuedOn { get; set; }
    }

    public sealed class DocumentSaveResult
    {
        /// <summary>
        /// Counts of one save. Lines skipped as duplicates and lines skipped for lack of a template
        /// are counted apart from the inserted and updated cards.
        /// </summary>
        public string DocumentNumber { get; set; }
        public int InsertedEkzMkCount { get; set; }
        public int SkippedDuplicateCount { get; set; }
        public int SkippedWithoutTemplateCount { get; set; }
        public int UpdatedEkzMkCount { get; set; }
    }

    public sealed class DocumentDeleteResult
    {
        public int DeletedDmsCount { get; set; }
        public int DeletedEkzMkCount { get; set; }
        public int DeletedEkzMkFctvlCount { get; set; }
    }

    public sealed class DocumentGroupDeleteResult
    {
        public int DeletedDmsCount { get; set; }
        public int DeletedEkzMkCount { get; set; }
        public int DeletedEkzMkFctvlCount { get; set; }
    }

    public sealed class CloneVerificationSeed
    {
        public string SourceSerialNumber { get; set; }
        public string VerificationSummary { get; set; }
    }

    public sealed class InstrumentTypeSelectionResult
    {
        public string SerialNumber { get; set; }
        public AvailableInstrumentItem TypeItem { get; set; }
    }

    /// <summary>
    /// An instrument already held by another open ПСВ of the same customer.
    /// </summary>
    public sealed class OpenDocumentConflictInfo
    {
        public string DocumentNumber { get; set; }
        public string SerialNumber { get; set; }
        public int TypeSizeId { get; set; }

        /// <summary>
        /// Uses the same static builder as the line's key. For example, type size 42 with serial
        /// "007 " gives "42|007" on both sides.
        /// </summary>
        public string OpenDocumentConflictKey => PsvDocumentLine.BuildOpenDocumentConflictKey(TypeSizeId, SerialNumber);
    }

    public sealed class VerificationEditSeed
    {
        /// <summary>
        /// The verification date and verifier id are nullable here. In VerificationEditResult they
        /// are plain values.
        /// </summary>
        public DocumentFormReference DocumentForm { get; set; }
        public bool IsPassed { get; set; }
        public string RejectionReason { get; set; }
        public string StickerNumber { get; set; }
        public DateTime? VerificationDate { get; set; }
        public string VerificationDocumentNumber { get; set; }
        public int? VerifierId { get; set; }
    }

    /// <summary>
    /// A verification result as confirmed in the dialog (or copied from a source line).
    /// </summary>
    public sealed class VerificationEditResult
    {
        /// <summary>
        /// The ids and the date are plain value types, so a result always carries a form id, a link
        /// type id, a date and a verifier id, 0 or default(DateTime) if never set.
        /// </summary>
        public int DocumentFormId { get; set; }
        public int DocumentLinkTypeId { get; set; }
        public bool IsPassed { get; set; }
        public string RejectionReason { get; set; }
        public string StickerNumber { get; set; }
        public DateTime VerificationDate { get; set; }
        public string VerificationDocumentNumber { get; set; }
        public int VerifierId { get; set; }
        public string VerifierName { get; set; }
    }
}
