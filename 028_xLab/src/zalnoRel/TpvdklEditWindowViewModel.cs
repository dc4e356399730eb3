/*
 * Backs the dialog that pairs a verification type with a stamp kind for one parent type record.
 * The constructor loads both lookup lists from the service synchronously, on whatever thread
 * creates the view model. Confirm requires both ids to be positive and the pair to be unused by
 * any other record in the supplied list, then raises CloseRequested with true. Cancel raises it
 * with false. ToResult returns the chosen ids with the unchanged Id and TipsId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace ZALNOREL
{
    internal sealed class TpvdklEditWindowViewModel : ObservableObject
    {
        private readonly IReadOnlyList<TpvdklDirectoryItem> _existingItems;
        private int _stampKindId;
        private string _validationMessage;
        private int _verificationTypeId;

        public TpvdklEditWindowViewModel(
            TpvdklDirectoryItem seed,
            bool isNew,
            IReadOnlyList<TpvdklDirectoryItem> existingItems,
            TypeSizeDirectoryService service)
        {
            var source = seed ?? new TpvdklDirectoryItem();

            _existingItems = existingItems ?? Array.Empty<TpvdklDirectoryItem>();
            Id = source.Id;
            // TipsId comes only from the seed and cannot be changed here, so the result stays
            // attached to the same parent record.
            TipsId = source.TipsId;
            IsNew = isNew;
            VerificationTypes = service.LoadSpvdmkReferences();
            StampKinds = service.LoadSpvdklReferences();

            VerificationTypeId = source.VerificationTypeId;
            StampKindId = source.StampKindId;

            ConfirmCommand = new RelayCommand(Confirm);
            CancelCommand = new RelayCommand(Cancel);
        }

        public event EventHandler<bool?> CloseRequested;

        public ICommand CancelCommand { get; private set; }

        public ICommand ConfirmCommand { get; private set; }

        public int Id { get; private set; }

        public bool IsNew { get; private set; }

        public IReadOnlyList<DirectoryLookupItem> VerificationTypes { get; private set; }

        /// <summary>
        /// These are the options offered for the two id properties; the ids themselves are checked
        /// only for being positive, not for being in these lists.
        /// </summary>
        public IReadOnlyList<DirectoryLookupItem> StampKinds { get; private set; }

        public int TipsId { get; private set; }

        public int VerificationTypeId
        {
            get { return _verificationTypeId; }
            set { SetProperty(ref _verificationTypeId, value, "VerificationTypeId"); }
        }

        public int StampKindId
        {
            get { return _stampKindId; }
            set { SetProperty(ref _stampKindId, value, "StampKindId"); }
        }

        public string Title
        {
            get { return IsNew ? "Новый вид клейма" : "Редактирование вида клейма"; }
        }

        public string ValidationMessage
        {
            get { return _validationMessage; }
            private set { SetProperty(ref _validationMessage, value, "ValidationMessage"); }
        }

        public TpvdklDirectoryItem ToResult()
        {
            return new TpvdklDirectoryItem
            {
                Id = Id,
                TipsId = TipsId,
                VerificationTypeId = VerificationTypeId,
                StampKindId = StampKindId
            };
        }

        private void Cancel(object parameter)
        {
            RaiseCloseRequested(false);
        }

        private void Confirm(object parameter)
        {
            // An id of zero or below is treated as no selection, and the dialog stays open with a
            // message.
            if (VerificationTypeId <= 0)
            {
                ValidationMessage = "Укажите вид МК.";
                return;
            }

            if (StampKindId <= 0)
            {
                ValidationMessage = "Укажите вид клейма.";
                return;
            }

            // A duplicate is a record with a different id but the same pair of ids. For example,
            // editing record 5 to the pair (2, 3) fails if record 7 already has (2, 3). Record 5's
            // own entry is ignored.
            var duplicate = _existingItems.FirstOrDefault(function => function != null
                && function.Id != Id
                && function.VerificationTypeId == VerificationTypeId
                && function.StampKindId == StampKindId);

            if (duplicate != null)
            {
                ValidationMessage = "Такая комбинация вида МК и вида клейма уже существует.";
                return;
            }

            ValidationMessage = string.Empty;
            RaiseCloseRequested(true);
        }

        private void RaiseCloseRequested(bool? dialogResult)
        {
            var handler = CloseRequested;

            if (handler != null) handler(this, dialogResult);
        }
    }
}
