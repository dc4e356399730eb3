/*
 * Backs a modal edit dialog for one Prsn record: full name, name parts, contacts, notes, GUID and
 * an external id. Confirm normalizes every text field and checks the required full name, then the
 * per-field length limits, then two uniqueness rules against the other records. It stops at the
 * first failure and leaves that failure's message in ValidationMessage. On success CloseRequested
 * lets the window set DialogResult and close, and the caller reads the normalized record through
 * ToResult.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace ZALNOREL
{
    public partial class PrsnEditWindow : Window
    {
        internal PrsnEditWindow(PrsnEditWindowViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
            viewModel.CloseRequested += ViewModelOnCloseRequested;
        }

        /// <summary>
        /// Cancel sends false and a successful Confirm sends true. WPF accepts DialogResult only on
        /// a window opened with ShowDialog.
        /// </summary>
        private void ViewModelOnCloseRequested(object sender, bool? dialogResult)
        {
            DialogResult = dialogResult;
            Close();
        }
    }

    internal sealed class PrsnEditWindowViewModel : ObservableObject
    {
        /// <summary>
        /// Other persons consulted by both uniqueness checks. A null list becomes empty, so neither
        /// check can then find a clash.
        /// </summary>
        private readonly IReadOnlyList<PrsnDirectoryItem> _existingItems;

        private string _email = string.Empty;
        private string _externalId = string.Empty;
        private string _firstName = string.Empty;
        private string _fullName = string.Empty;
        private string _guid = string.Empty;
        private string _lastName = string.Empty;
        private string _notes = string.Empty;
        private string _patronymic = string.Empty;
        private string _phone = string.Empty;
        private string _validationMessage;

        public PrsnEditWindowViewModel(
            PrsnDirectoryItem seed,
            bool isNew,
            IReadOnlyList<PrsnDirectoryItem> existingItems)
        {
            // A null seed becomes a blank item, so every text property starts as an empty string
            // instead of null.
            var normalizedSeed = seed ?? new PrsnDirectoryItem();
            _existingItems = existingItems ?? Array.Empty<PrsnDirectoryItem>();
            Id = normalizedSeed.Id;
            IsNew = isNew;

            FullName = normalizedSeed.FullName ?? string.Empty;
            LastName = normalizedSeed.LastName ?? string.Empty;
            FirstName = normalizedSeed.FirstName ?? string.Empty;
            Patronymic = normalizedSeed.Patronymic ?? string.Empty;
            Phone = normalizedSeed.Phone ?? string.Empty;
            Email = normalizedSeed.Email ?? string.Empty;
            Notes = normalizedSeed.Notes ?? string.Empty;
            Guid = normalizedSeed.Guid ?? string.Empty;
            ExternalId = normalizedSeed.ExternalId ?? string.Empty;

            ConfirmCommand = new RelayCommand(Confirm);
            CancelCommand = new RelayCommand(Cancel);
        }

        public event EventHandler<bool?> CloseRequested;

        public ICommand CancelCommand { get; }

        public ICommand ConfirmCommand { get; }

        public string Email
        {
            get => _email;
            set => SetProperty(ref _email, value);
        }

        public string ExternalId
        {
            get => _externalId;
            set => SetProperty(ref _externalId, value);
        }

        public string FirstName
        {
            get => _firstName;
            set => SetProperty(ref _firstName, value);
        }

        public string FullName
        {
            get => _fullName;
            set => SetProperty(ref _fullName, value);
        }

        public string Guid
        {
            get => _guid;
            set => SetProperty(ref _guid, value);
        }

        public int Id { get; }

        public bool IsNew { get; }

        public string LastName
        {
            get => _lastName;
            set => SetProperty(ref _lastName, value);
        }

        public string Notes
        {
            get => _notes;
            set => SetProperty(ref _notes, value);
        }

        public string Patronymic
        {
            get => _patronymic;
            set => SetProperty(ref _patronymic, value);
        }

        public string Phone
        {
            get => _phone;
            set => SetProperty(ref _phone, value);
        }

        public string Title => IsNew ? "Новая персона" : "Редактирование персоны";

        public string ValidationMessage
        {
            get => _validationMessage;
            private set => SetProperty(ref _validationMessage, value);
        }

        /// <summary>
        /// The full name is trimmed and never null, though it may be empty. Every other text field
        /// becomes null when blank. This method does not validate, so the same normalization that
        /// Confirm checked is applied again here.
        /// </summary>
        public PrsnDirectoryItem ToResult()
        {
            return new PrsnDirectoryItem
            {
                Email = NormalizeNullable(Email),
                ExternalId = NormalizeNullable(ExternalId),
                FirstName = NormalizeNullable(FirstName),
                FullName = NormalizeRequired(FullName),
                Guid = NormalizeNullable(Guid),
                Id = Id,
                LastName = NormalizeNullable(LastName),
                Notes = NormalizeNullable(Notes),
                Patronymic = NormalizeNullable(Patronymic),
                Phone = NormalizeNullable(Phone)
            };
        }

        private void Cancel(object parameter)
        {
            RaiseCloseRequested(false);
        }

        private void Confirm(object parameter)
        {
            // NormalizeRequired keeps the full name non-null so its length can be read directly.
            // The other fields use NormalizeNullable and are null when blank.
            string normalizedFullName = NormalizeRequired(FullName);
            string normalizedLastName = NormalizeNullable(LastName);
            string normalizedFirstName = NormalizeNullable(FirstName);
            string normalizedPatronymic = NormalizeNullable(Patronymic);
            string normalizedPhone = NormalizeNullable(Phone);
            string normalizedEmail = NormalizeNullable(Email);
            string normalizedNotes = NormalizeNullable(Notes);
            string normalizedGuid = NormalizeNullable(Guid);
            string normalizedExternalId = NormalizeNullable(ExternalId);

            // Input that is empty or only whitespace normalizes to "" and is rejected here.
            if (normalizedFullName.Length == 0)
            {
                ValidationMessage = "Укажите ФИО.";
                return;
            }

            if (normalizedFullName.Length > 35)
            {
                ValidationMessage = $"ФИО не должно превышать {35} символов.";
                return;
            }

            // Because || short-circuits, only the first field over its limit is reported and the
            // later fields are not checked. For example, a 31-character trimmed last name fails
            // against 30 and the first name is never examined. Null fields always pass.
            if (!ValidateMaxLength(normalizedLastName, 30, "Фамилия") ||
                !ValidateMaxLength(normalizedFirstName, 25, "Имя") ||
                !ValidateMaxLength(normalizedPatronymic, 25, "Отчество") ||
                !ValidateMaxLength(normalizedPhone, 50, "Телефон") ||
                !ValidateMaxLength(normalizedEmail, 50, "E-mail") ||
                !ValidateMaxLength(normalizedGuid, 50, "GUID персоны") ||
                !ValidateMaxLength(normalizedExternalId, 50, "Дополнительный идентификатор персоны") ||
                !ValidateMaxLength(normalizedNotes, 2000, "Дополнительные сведения о персоне"))
            {
                return;
            }

            // A clash is another Id with the same trimmed full name, ignoring case, and the same
            // external id, where a missing one counts as "". So an existing " ABC " with no
            // external id blocks an entered "abc" with a blank external id. Giving either one an
            // external id such as "X1" removes the clash.
            PrsnDirectoryItem duplicate = _existingItems.FirstOrDefault(item =>
                item != null &&
                item.Id != Id &&
                string.Equals(NormalizeRequired(item.FullName), normalizedFullName, StringComparison.OrdinalIgnoreCase) &&
                string.Equals(NormalizeNullable(item.ExternalId) ?? string.Empty, normalizedExternalId ?? string.Empty, StringComparison.OrdinalIgnoreCase));
            if (duplicate != null)
            {
                // The message mentions the external id only when one was entered.
                ValidationMessage = normalizedExternalId == null
                    ? $"Персона \"{normalizedFullName}\" без дополнительного идентификатора уже существует в справочнике."
                    : $"Персона \"{normalizedFullName}\" с дополнительным идентификатором \"{normalizedExternalId}\" уже существует в справочнике.";
                return;
            }

            // This check is skipped when the entered GUID is blank, and other records with a blank
            // GUID never match. Other GUIDs are trimmed and compared ignoring case.
            PrsnDirectoryItem guidDuplicate = _existingItems.FirstOrDefault(item =>
                item != null &&
                item.Id != Id &&
                !string.IsNullOrWhiteSpace(item.Guid) &&
                normalizedGuid != null &&
                string.Equals(item.Guid.Trim(), normalizedGuid, StringComparison.OrdinalIgnoreCase));
            if (guidDuplicate != null)
            {
                ValidationMessage = $"GUID персоны \"{normalizedGuid}\" уже существует в справочнике.";
                return;
            }

            ValidationMessage = string.Empty;
            RaiseCloseRequested(true);
        }

        private string NormalizeNullable(string value)
        {
            return string.IsNullOrWhiteSpace(value) ? null : value.Trim();
        }

        private string NormalizeRequired(string value)
        {
            return string.IsNullOrWhiteSpace(value) ? string.Empty : value.Trim();
        }

        private void RaiseCloseRequested(bool? dialogResult)
        {
            CloseRequested?.Invoke(this, dialogResult);
        }

        /// <summary>
        /// Sets the message and returns false when the value is over the limit. A null value counts
        /// as within the limit.
        /// </summary>
        private bool ValidateMaxLength(string value, int maxLength, string fieldName)
        {
            if (value != null && value.Length > maxLength)
            {
                ValidationMessage = $"{fieldName} не должно превышать {maxLength} символов.";
                return false;
            }

            return true;
        }
    }
}
