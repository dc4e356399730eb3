/*
 * Backs a modal edit dialog for one Prdspv record. The window binds to the view model. Confirm
 * checks the entered values and raises CloseRequested, which carries the outcome back so the
 * window sets DialogResult and closes. The caller then reads the edited record through ToResult.
 * Checks run in a fixed order and stop at the first failure, which leaves its message in
 * ValidationMessage and keeps the dialog open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace ZALNOREL
{
    public partial class PrdspvEditWindow : Window
    {
        internal PrdspvEditWindow(PrdspvEditWindowViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
            viewModel.CloseRequested += ViewModelOnCloseRequested;
        }

        /// <summary>
        /// Cancel passes false here and a successful Confirm passes true. WPF allows setting
        /// DialogResult only on a window opened with ShowDialog and throws
        /// InvalidOperationException otherwise.
        /// </summary>
        private void ViewModelOnCloseRequested(object sender, bool? dialogResult)
        {
            DialogResult = dialogResult;
            Close();
        }
    }

    internal sealed class PrdspvEditWindowViewModel : ObservableObject
    {
        /// <summary>
        /// Other records consulted only by the duplicate stamp-type check. A null list becomes
        /// empty, so that check then finds no match.
        /// </summary>
        private readonly IReadOnlyList<PrdspvDirectoryItem> _existingItems;

        private string _notes = string.Empty;
        private int _stampTypeId;
        private string _stampCode = string.Empty;
        private string _validationMessage;

        public PrdspvEditWindowViewModel(
            PrdspvDirectoryItem seed,
            bool isNew,
            IReadOnlyList<PrdspvDirectoryItem> existingItems,
            PrsnDirectoryService service)
        {
            // A null seed is replaced by a blank item, so a new record starts from default ids and
            // empty text instead of failing on member access.
            var normalizedSeed = seed ?? new PrdspvDirectoryItem();
            _existingItems = existingItems ?? Array.Empty<PrdspvDirectoryItem>();
            Id = normalizedSeed.Id;
            EmploymentId = normalizedSeed.EmploymentId;
            IsNew = isNew;

            StampTypeItems = service.LoadSpvdmkReferences();
            StampTypeId = normalizedSeed.StampTypeId;
            StampCode = normalizedSeed.StampCode ?? string.Empty;
            ReceivedOn = normalizedSeed.ReceivedOn;
            Notes = normalizedSeed.Notes ?? string.Empty;

            ConfirmCommand = new RelayCommand(Confirm);
            CancelCommand = new RelayCommand(Cancel);
        }

        public event EventHandler<bool?> CloseRequested;

        public ICommand CancelCommand { get; }

        public ICommand ConfirmCommand { get; }

        public int EmploymentId { get; }

        public int Id { get; }

        public bool IsNew { get; }

        public string Notes
        {
            get => _notes;
            set => SetProperty(ref _notes, value);
        }

        public DateTime? ReceivedOn { get; set; }

        public string StampCode
        {
            get => _stampCode;
            set => SetProperty(ref _stampCode, value);
        }

        public int StampTypeId
        {
            get => _stampTypeId;
            set => SetProperty(ref _stampTypeId, value);
        }

        public IReadOnlyList<DirectoryLookupItem> StampTypeItems { get; }

        public string Title => IsNew ? "Новое клеймо" : "Редактирование клейма";

        public string ValidationMessage
        {
            get => _validationMessage;
            private set => SetProperty(ref _validationMessage, value);
        }

        /// <summary>
        /// Builds a fresh item from the current fields without validating them. Blank notes become
        /// null and the code is trimmed, so "  AB12 " becomes "AB12" and "   " becomes an empty
        /// string.
        /// </summary>
        public PrdspvDirectoryItem ToResult()
        {
            return new PrdspvDirectoryItem
            {
                EmploymentId = EmploymentId,
                Id = Id,
                Notes = NormalizeNullable(Notes),
                ReceivedOn = ReceivedOn,
                StampCode = NormalizeRequired(StampCode),
                StampTypeId = StampTypeId
            };
        }

        private void Cancel(object parameter)
        {
            RaiseCloseRequested(false);
        }

        private void Confirm(object parameter)
        {
            // The checks below work on trimmed values, so surrounding spaces count toward neither
            // the required check nor the length limits.
            string normalizedStampCode = NormalizeRequired(StampCode);
            string normalizedNotes = NormalizeNullable(Notes);

            // An id of zero or below means no stamp type was picked. Each failing check sets its
            // message and returns without closing.
            if (StampTypeId <= 0)
            {
                ValidationMessage = "Укажите вид клейма.";
                return;
            }

            if (normalizedStampCode.Length == 0)
            {
                ValidationMessage = "Укажите шифр клейма.";
                return;
            }

            if (normalizedStampCode.Length > 20)
            {
                ValidationMessage = $"Шифр клейма не должен превышать {20} символов.";
                return;
            }

            if (normalizedNotes != null && normalizedNotes.Length > 200)
            {
                ValidationMessage = $"Дополнительные сведения не должны превышать {200} символов.";
                return;
            }

            // A record is a duplicate when it has the same stamp type but a different Id, so
            // saving an unchanged existing record does not match itself.
            PrdspvDirectoryItem duplicate = _existingItems.FirstOrDefault(item =>
                item != null &&
                item.Id != Id &&
                item.StampTypeId == StampTypeId);

            if (duplicate != null)
            {
                ValidationMessage = "Выбранный вид клейма уже существует у этого сотрудника.";
                return;
            }

            // The message is cleared before closing so no earlier error stays on the view model.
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
    }
}
