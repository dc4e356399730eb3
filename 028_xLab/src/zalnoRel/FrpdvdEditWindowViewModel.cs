/*
 * Backs a dialog that picks one activity for a new or existing record and checks the choice before
 * closing. The constructor copies Id and FrpdId from the seed, loads the lookup list from the
 * service and preselects the seed's ActivityId. Confirm checks that an activity is chosen and that
 * no other listed item already has it, and only then raises CloseRequested with true. Any failed
 * check leaves the dialog open and puts the reason in ValidationMessage. After the window closes,
 * the caller reads the edited values through ToResult.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace ZALNOREL
{
    internal sealed class FrpdvdEditWindowViewModel : ObservableObject
    {
        private readonly IReadOnlyList<FrpdvdDirectoryItem> _existingItems;
        private int _activityId;
        private string _validationMessage;

        public FrpdvdEditWindowViewModel(FrpdvdDirectoryItem seed, bool isNew, IReadOnlyList<FrpdvdDirectoryItem> existingItems, FrpdDirectoryService service)
        {
            // A null seed is replaced by a fresh item, so the form starts from that item's default
            // values.
            FrpdvdDirectoryItem item = seed ?? new FrpdvdDirectoryItem();

            // A null list becomes empty, so the duplicate check in Confirm then never finds a
            // match.
            _existingItems = existingItems ?? Array.Empty<FrpdvdDirectoryItem>();

            Id = item.Id;
            FrpdId = item.FrpdId;
            IsNew = isNew;

            // The service is dereferenced here, so a null service throws before the commands are
            // created.
            ActivityItems = service.LoadSpvddoReferences();

            ActivityId = item.ActivityId;

            ConfirmCommand = new RelayCommand(Confirm);
            CancelCommand = new RelayCommand(Cancel);
        }

        public event EventHandler<bool?> CloseRequested;

        public int ActivityId
        {
            get => _activityId;
            set => SetProperty(ref _activityId, value);
        }

        public IReadOnlyList<DirectoryLookupItem> ActivityItems { get; private set; }

        public System.Windows.Input.ICommand CancelCommand { get; private set; }

        public System.Windows.Input.ICommand ConfirmCommand { get; private set; }

        public int FrpdId { get; private set; }
        public int Id { get; private set; }
        public bool IsNew { get; private set; }

        public string Title => IsNew
            ? "Новый вид деятельности организации"
            : "Редактирование вида деятельности организации";

        public string ValidationMessage
        {
            get => _validationMessage;
            private set => SetProperty(ref _validationMessage, value);
        }

        /// <summary>
        /// Builds a new item from the current fields without rerunning Confirm's checks, so it
        /// returns whatever the form holds at the time of the call.
        /// </summary>
        public FrpdvdDirectoryItem ToResult()
        {
            return new FrpdvdDirectoryItem
            {
                ActivityId = ActivityId,
                FrpdId = FrpdId,
                Id = Id
            };
        }

        private void Cancel(object parameter)
        {
            RaiseCloseRequested(false);
        }

        private void Confirm(object parameter)
        {
            // Zero or a negative id counts as no activity chosen.
            if (ActivityId <= 0)
            {
                ValidationMessage = "Укажите вид деятельности организации.";
                return;
            }

            // Items with the same Id are skipped, so a record can keep its own activity. For
            // example, editing Id 5 with ActivityId 3 passes against {Id 5, ActivityId 3} but
            // fails against {Id 7, ActivityId 3}.
            FrpdvdDirectoryItem duplicate = _existingItems
                .FirstOrDefault(item => item != null && item.Id != Id && item.ActivityId == ActivityId);

            if (duplicate != null)
            {
                ValidationMessage = "Выбранный вид деятельности уже существует у этой организации/подразделения.";
                return;
            }

            // Clears any earlier message before the dialog closes.
            ValidationMessage = string.Empty;
            RaiseCloseRequested(true);
        }

        private void RaiseCloseRequested(bool? dialogResult)
        {
            // The delegate is copied to a local, so the null check and the call use the same
            // value.
            EventHandler<bool?> handler = CloseRequested;
            if (handler != null)
            {
                handler(this, dialogResult);
            }
        }
    }
}
