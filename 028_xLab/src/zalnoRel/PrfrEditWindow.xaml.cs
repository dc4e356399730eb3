/*
 * Backs a modal edit dialog for one Prfr record, which ties an organization to an employment entry
 * with an optional position, dates, personnel number, GUID and PIN data. The constructor copies a
 * seed into bindable properties and loads lookup lists from the directory service. Confirm
 * validates the values and raises CloseRequested so the window sets DialogResult and closes, and
 * the caller then reads ToResult. The PIN change time travels as text: it is formatted on load and
 * parsed back both during validation and in ToResult, with the same TryParseNullableDateTime rule.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace ZALNOREL
{
    public partial class PrfrEditWindow : Window
    {
        internal PrfrEditWindow(PrfrEditWindowViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
            viewModel.CloseRequested += ViewModelOnCloseRequested;
        }

        /// <summary>
        /// Receives false from Cancel and true from a successful Confirm. Setting DialogResult is
        /// only valid when the window was shown with ShowDialog.
        /// </summary>
        private void ViewModelOnCloseRequested(object sender, bool? dialogResult)
        {
            DialogResult = dialogResult;
            Close();
        }
    }

    internal sealed class PrfrEditWindowViewModel : ObservableObject
    {
        /// <summary>
        /// Other records consulted by the organization clash check. A null list becomes empty, so
        /// the check then passes.
        /// </summary>
        private readonly IReadOnlyList<PrfrDirectoryItem> _existingItems;

        private string _guid = string.Empty;
        private bool? _isPinAuth;
        private int _organizationId;
        private string _personnelNumber = string.Empty;
        private string _pinChangedAtText = string.Empty;
        private string _pinHash = string.Empty;
        private int _positionId;
        private string _validationMessage;

        public PrfrEditWindowViewModel(
            PrfrDirectoryItem seed,
            bool isNew,
            IReadOnlyList<PrfrDirectoryItem> existingItems,
            PrsnDirectoryService service)
        {
            // A null seed becomes a blank item, so every id starts at its default and every text
            // field starts empty.
            var normalizedSeed = seed ?? new PrfrDirectoryItem();
            _existingItems = existingItems ?? Array.Empty<PrfrDirectoryItem>();
            EmploymentId = normalizedSeed.EmploymentId;
            PersonId = normalizedSeed.PersonId;
            IsNew = isNew;

            OrganizationItems = service.LoadFrpdReferences();
            // A blank entry with Id 0 is placed first so the position can be left unset, and
            // ToResult turns 0 back into null. A null list from the service is replaced by an
            // empty one before Concat.
            PositionItems = new[] { new DirectoryLookupItem { Id = 0, Name = string.Empty } }
                .Concat(service.LoadSpdlReferences() ?? Array.Empty<DirectoryLookupItem>())
                .ToList();

            OrganizationId = normalizedSeed.OrganizationId;
            // A seed without a position maps to 0, which matches the blank entry above.
            PositionId = normalizedSeed.PositionId ?? 0;
            HireDate = normalizedSeed.HireDate;
            DismissalDate = normalizedSeed.DismissalDate;
            PositionStartDate = normalizedSeed.PositionStartDate;
            QualificationPlanDate = normalizedSeed.QualificationPlanDate;
            LastVacationStartDate = normalizedSeed.LastVacationStartDate;
            LastVacationEndDate = normalizedSeed.LastVacationEndDate;
            NextVacationStartDate = normalizedSeed.NextVacationStartDate;
            NextVacationEndDate = normalizedSeed.NextVacationEndDate;
            PersonnelNumber = normalizedSeed.PersonnelNumber ?? string.Empty;
            Guid = normalizedSeed.Guid ?? string.Empty;
            PinHash = normalizedSeed.PinHash ?? string.Empty;
            // The timestamp is shown only to the minute. Once ToResult parses this text back, any
            // seconds in the seed are gone, so 14:05:37 returns as 14:05.
            PinChangedAtText = normalizedSeed.PinChangedAt.HasValue
                ? normalizedSeed.PinChangedAt.Value.ToString("dd.MM.yyyy HH:mm")
                : string.Empty;
            IsPinAuth = normalizedSeed.IsPinAuth;

            ConfirmCommand = new RelayCommand(Confirm);
            CancelCommand = new RelayCommand(Cancel);
        }

        public event EventHandler<bool?> CloseRequested;

        public ICommand CancelCommand { get; }

        public ICommand ConfirmCommand { get; }

        public DateTime? DismissalDate { get; set; }

        public int EmploymentId { get; }

        public string Guid
        {
            get => _guid;
            set => SetProperty(ref _guid, value);
        }

        public DateTime? HireDate { get; set; }

        public bool? IsPinAuth
        {
            get => _isPinAuth;
            set => SetProperty(ref _isPinAuth, value);
        }

        public bool IsNew { get; }

        public DateTime? LastVacationEndDate { get; set; }

        public DateTime? LastVacationStartDate { get; set; }

        public DateTime? NextVacationEndDate { get; set; }

        public DateTime? NextVacationStartDate { get; set; }

        public int OrganizationId
        {
            get => _organizationId;
            set => SetProperty(ref _organizationId, value);
        }

        public IReadOnlyList<DirectoryLookupItem> OrganizationItems { get; }

        public int PersonId { get; }

        public string PersonnelNumber
        {
            get => _personnelNumber;
            set => SetProperty(ref _personnelNumber, value);
        }

        public string PinChangedAtText
        {
            get => _pinChangedAtText;
            set => SetProperty(ref _pinChangedAtText, value);
        }

        public string PinHash
        {
            get => _pinHash;
            set => SetProperty(ref _pinHash, value);
        }

        public int PositionId
        {
            get => _positionId;
            set => SetProperty(ref _positionId, value);
        }

        public IReadOnlyList<DirectoryLookupItem> PositionItems { get; }

        public DateTime? PositionStartDate { get; set; }

        public DateTime? QualificationPlanDate { get; set; }

        public string Title => IsNew ? "Новая запись персонала в организации" : "Редактирование записи персонала в организации";

        public string ValidationMessage
        {
            get => _validationMessage;
            private set => SetProperty(ref _validationMessage, value);
        }

        /// <summary>
        /// Builds a new item without validating. Blank text fields become null, a PositionId of 0
        /// or less becomes null, and PIN time text that fails to parse becomes null instead of
        /// raising an error.
        /// </summary>
        public PrfrDirectoryItem ToResult()
        {
            return new PrfrDirectoryItem
            {
                DismissalDate = DismissalDate,
                EmploymentId = EmploymentId,
                Guid = NormalizeNullable(Guid),
                HireDate = HireDate,
                IsPinAuth = IsPinAuth,
                LastVacationEndDate = LastVacationEndDate,
                LastVacationStartDate = LastVacationStartDate,
                NextVacationEndDate = NextVacationEndDate,
                NextVacationStartDate = NextVacationStartDate,
                OrganizationId = OrganizationId,
                PersonId = PersonId,
                PersonnelNumber = NormalizeNullable(PersonnelNumber),
                PinChangedAt = ParseNullableDateTime(PinChangedAtText),
                PinHash = NormalizeNullable(PinHash),
                PositionId = PositionId > 0 ? PositionId : (int?)null,
                PositionStartDate = PositionStartDate,
                QualificationPlanDate = QualificationPlanDate
            };
        }

        private void Cancel(object parameter)
        {
            RaiseCloseRequested(false);
        }

        private void Confirm(object parameter)
        {
            // Both values are trimmed, and blank input becomes null, which skips the length checks
            // below.
            string normalizedPersonnelNumber = NormalizeNullable(PersonnelNumber);
            string normalizedGuid = NormalizeNullable(Guid);

            // Organization is the only required field here. An id of zero or below means nothing
            // was chosen.
            if (OrganizationId <= 0)
            {
                ValidationMessage = "Укажите организацию/подразделение.";
                return;
            }

            // The length limits count trimmed characters, so a 26-character number padded with
            // spaces still fails while 25 characters plus spaces passes.
            if (normalizedPersonnelNumber != null && normalizedPersonnelNumber.Length > 25)
            {
                ValidationMessage = $"Табельный номер не должен превышать {25} символов.";
                return;
            }

            if (normalizedGuid != null && normalizedGuid.Length > 50)
            {
                ValidationMessage = $"GUID сотрудника не должен превышать {50} символов.";
                return;
            }

            // Empty text is accepted as no time. Only non-blank text that cannot be parsed keeps
            // the dialog open.
            if (!TryParseNullableDateTime(PinChangedAtText, out DateTime? parsedPinChangedAt))
            {
                ValidationMessage = "Дата/время изменения PIN указаны в неверном формате.";
                return;
            }

            // A clash is any record with a different EmploymentId and the same OrganizationId. The
            // record being edited skips itself because its EmploymentId matches.
            PrfrDirectoryItem duplicatePerson = _existingItems.FirstOrDefault(item =>
                item != null &&
                item.EmploymentId != EmploymentId &&
                item.OrganizationId == OrganizationId);

            if (duplicatePerson != null)
            {
                ValidationMessage = "Такая связка персоны и организации уже существует в справочнике.";
                return;
            }

            // The message is cleared so that no earlier error is left showing after a successful
            // close.
            ValidationMessage = string.Empty;
            RaiseCloseRequested(true);
        }

        private string NormalizeNullable(string value)
        {
            return string.IsNullOrWhiteSpace(value) ? null : value.Trim();
        }

        /// <summary>
        /// Returns null both for blank text and for text that fails to parse, so callers cannot
        /// tell those cases apart through this method.
        /// </summary>
        private DateTime? ParseNullableDateTime(string value)
        {
            return TryParseNullableDateTime(value, out DateTime? result) ? result : null;
        }

        /// <summary>
        /// Null or whitespace text succeeds with a null result. Other text is trimmed and given to
        /// DateTime.TryParse, which reads it with the current culture's date and time conventions.
        /// Failure reports false with a null result.
        /// </summary>
        private bool TryParseNullableDateTime(string value, out DateTime? result)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                result = null;
                return true;
            }

            if (DateTime.TryParse(value.Trim(), out DateTime parsed))
            {
                result = parsed;
                return true;
            }

            result = null;
            return false;
        }

        private void RaiseCloseRequested(bool? dialogResult)
        {
            CloseRequested?.Invoke(this, dialogResult);
        }
    }
}
