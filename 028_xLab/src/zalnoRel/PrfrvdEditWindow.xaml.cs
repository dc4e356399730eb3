/*
 * Backs a modal edit dialog for one Prfrvd record, which holds a single ActivityId under an
 * EmploymentId. The view model loads the activity choices from the directory service. Confirm
 * checks that an activity is chosen and not already used by another record, and CloseRequested
 * then tells the window to set DialogResult and close. The caller reads the outcome through
 * ToResult.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace ZALNOREL
{
    public partial class PrfrvdEditWindow : Window
    {
        internal PrfrvdEditWindow(PrfrvdEditWindowViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
            viewModel.CloseRequested += ViewModelOnCloseRequested;
        }

        /// <summary>
        /// Cancel sends false and a successful Confirm sends true. DialogResult can be set only on
        /// a window shown with ShowDialog.
        /// </summary>
        private void ViewModelOnCloseRequested(object sender, bool? dialogResult)
        {
            DialogResult = dialogResult;
            Close();
        }
    }

    internal sealed class PrfrvdEditWindowViewModel : ObservableObject
    {
        /// <summary>
        /// Sibling records used only by the duplicate activity check. A null list becomes empty, so
        /// that check then passes.
        /// </summary>
        private readonly IReadOnlyList<PrfrvdDirectoryItem> _existingItems;

        private int _activityId;
        private string _validationMessage;

        public PrfrvdEditWindowViewModel(
            PrfrvdDirectoryItem seed,
            bool isNew,
            IReadOnlyList<PrfrvdDirectoryItem> existingItems,
            PrsnDirectoryService service)
        {
            // A null seed becomes a blank item, which gives a new record default ids and no
            // activity.
            var normalizedSeed = seed ?? new PrfrvdDirectoryItem();
            _existingItems = existingItems ?? Array.Empty<PrfrvdDirectoryItem>();
            Id = normalizedSeed.Id;
            EmploymentId = normalizedSeed.EmploymentId;
            IsNew = isNew;

            ActivityItems = service.LoadSpvdprReferences();
            ActivityId = normalizedSeed.ActivityId;

            ConfirmCommand = new RelayCommand(Confirm);
            CancelCommand = new RelayCommand(Cancel);
        }

        public event EventHandler<bool?> CloseRequested;

        public int ActivityId
        {
            get => _activityId;
            set => SetProperty(ref _activityId, value);
        }

        public IReadOnlyList<DirectoryLookupItem> ActivityItems { get; }

        public ICommand CancelCommand { get; }

        public ICommand ConfirmCommand { get; }

        public int EmploymentId { get; }

        public int Id { get; }

        public bool IsNew { get; }

        public string Title => IsNew ? "Новый вид деятельности персоны" : "Редактирование вида деятельности персоны";

        public string ValidationMessage
        {
            get => _validationMessage;
            private set => SetProperty(ref _validationMessage, value);
        }

        /// <summary>
        /// Copies the ids straight back without validation. There is no text to normalize.
        /// </summary>
        public PrfrvdDirectoryItem ToResult()
        {
            return new PrfrvdDirectoryItem
            {
                ActivityId = ActivityId,
                EmploymentId = EmploymentId,
                Id = Id
            };
        }

        private void Cancel(object parameter)
        {
            RaiseCloseRequested(false);
        }

        private void Confirm(object parameter)
        {
            // An id of zero or below means no activity was picked, and the dialog stays open with
            // the message.
            if (ActivityId <= 0)
            {
                ValidationMessage = "Укажите вид деятельности персонала.";
                return;
            }

            // Saving is blocked by any record with a different Id and the same ActivityId. The
            // record being edited skips itself by its own Id.
            PrfrvdDirectoryItem duplicate = _existingItems.FirstOrDefault(item =>
                item != null &&
                item.Id != Id &&
                item.ActivityId == ActivityId);

            if (duplicate != null)
            {
                ValidationMessage = "Выбранный вид деятельности уже существует у этой записи персонала.";
                return;
            }

            ValidationMessage = string.Empty;
            RaiseCloseRequested(true);
        }

        private void RaiseCloseRequested(bool? dialogResult)
        {
            CloseRequested?.Invoke(this, dialogResult);
        }
    }
}
