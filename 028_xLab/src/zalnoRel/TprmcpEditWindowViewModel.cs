/*
 * Holds the editable state of one TprmcpDirectoryItem for a WPF dialog. The constructor copies the
 * seed into bindable properties and builds the cycle and group pick lists. Confirm validates and
 * then raises CloseRequested with true, while Cancel raises it with false. ToResult turns the
 * edited text and selections back into a new item. ToResult parses PeriodMonthsText without a
 * guard, so it only works after Confirm's parse check has passed.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZALNOREL
{
    internal sealed class TprmcpEditWindowViewModel : ObservableObject
    {
        /// <summary>
        /// Items the edited one is compared against for duplicates; never null, because the
        /// constructor substitutes an empty array.
        /// </summary>
        private readonly IReadOnlyList<TprmcpDirectoryItem> _existingItems;
        private int _cycleId;
        private string _comment;
        private int _groupId;
        private string _periodMonthsText;
        private string _validationMessage;

        public TprmcpEditWindowViewModel(
            TprmcpDirectoryItem seed,
            bool isNew,
            IReadOnlyList<TprmcpDirectoryItem> existingItems,
            TypeSizeDirectoryService service)
        {
            // A null seed yields a default item, so a new record starts from the default values of
            // TprmcpDirectoryItem.
            var item = seed ?? new TprmcpDirectoryItem();
            _existingItems = existingItems ?? Array.Empty<TprmcpDirectoryItem>();
            Id = item.Id;
            TypeSizeId = item.TypeSizeId;
            IsNew = isNew;

            // The blank entry with Id 0 lets the combo box show no cycle; ToResult and the
            // duplicate check turn any Id of 0 or less into null.
            CycleItems = new DirectoryLookupItem[]
            {
                new DirectoryLookupItem { Id = 0, Name = string.Empty }
            }.Concat(service.LoadSpvdmcReferences()).ToList();

            GroupItems = new DirectoryLookupItem[]
            {
                new DirectoryLookupItem { Id = 0, Name = string.Empty }
            }.Concat(service.LoadGrsiReferences()).ToList();

            CycleId = item.CycleId ?? 0;
            GroupId = item.GroupId ?? 0;
            PeriodMonthsText = item.PeriodMonths.ToString();
            Comment = item.Comment ?? string.Empty;

            ConfirmCommand = new RelayCommand(Confirm);
            CancelCommand = new RelayCommand(Cancel);
        }

        /// <summary>
        /// Not raised when validation fails, so the dialog stays open and only ValidationMessage
        /// changes.
        /// </summary>
        public event EventHandler<bool?> CloseRequested;

        public System.Windows.Input.ICommand CancelCommand { get; private set; }

        public System.Windows.Input.ICommand ConfirmCommand { get; private set; }

        public IReadOnlyList<DirectoryLookupItem> CycleItems { get; private set; }

        public IReadOnlyList<DirectoryLookupItem> GroupItems { get; private set; }

        public int Id { get; private set; }

        public bool IsNew { get; private set; }

        public int TypeSizeId { get; private set; }

        public int CycleId
        {
            get { return _cycleId; }
            set { SetProperty(ref _cycleId, value); }
        }

        public int GroupId
        {
            get { return _groupId; }
            set { SetProperty(ref _groupId, value); }
        }

        public string PeriodMonthsText
        {
            get { return _periodMonthsText; }
            set { SetProperty(ref _periodMonthsText, value); }
        }

        public string Comment
        {
            get { return _comment; }
            set { SetProperty(ref _comment, value); }
        }

        public string Title
        {
            get { return IsNew ? "\u041d\u043e\u0432\u044b\u0439 \u043f\u0435\u0440\u0438\u043e\u0434 \u041c\u041a" : "\u0420\u0435\u0434\u0430\u043a\u0442\u0438\u0440\u043e\u0432\u0430\u043d\u0438\u0435 \u043f\u0435\u0440\u0438\u043e\u0434\u0430 \u041c\u041a"; }
        }

        /// <summary>
        /// After a failed Confirm it holds that check's message until the next Confirm; a passing
        /// Confirm clears it to empty.
        /// </summary>
        public string ValidationMessage
        {
            get { return _validationMessage; }
            private set { SetProperty(ref _validationMessage, value); }
        }

        /// <summary>
        /// Builds a fresh item and leaves the seed alone. int.Parse throws on null or non-integer
        /// text. Comment is trimmed, and blank text becomes an empty string.
        /// </summary>
        public TprmcpDirectoryItem ToResult()
        {
            return new TprmcpDirectoryItem
            {
                Id = Id,
                TypeSizeId = TypeSizeId,
                CycleId = CycleId <= 0 ? (int?)null : CycleId,
                GroupId = GroupId <= 0 ? (int?)null : GroupId,
                PeriodMonths = int.Parse(PeriodMonthsText.Trim()),
                Comment = Normalize(Comment)
            };
        }

        private void Cancel(object parameter)
        {
            RaiseCloseRequested(false);
        }

        private void Confirm(object parameter)
        {
            int periodMonths;
            // Null text is read as empty, which fails; surrounding spaces are trimmed, so " 12 "
            // gives 12.
            if (!int.TryParse((PeriodMonthsText ?? string.Empty).Trim(), out periodMonths))
            {
                ValidationMessage = "\u041f\u0435\u0440\u0438\u043e\u0434 \u041c\u041a \u0434\u043e\u043b\u0436\u0435\u043d \u0431\u044b\u0442\u044c \u0446\u0435\u043b\u044b\u043c \u0447\u0438\u0441\u043b\u043e\u043c.";
                return;
            }

            // The item with the edited Id is skipped, so an unchanged record does not clash with
            // itself. Selections of 0 become null first, and null equals null for int?. So with no
            // cycle and no group chosen, another item with neither and the same period counts as a
            // duplicate.
            var duplicate = _existingItems.FirstOrDefault(item =>
                item != null &&
                item.Id != Id &&
                item.CycleId == (CycleId <= 0 ? (int?)null : CycleId) &&
                item.GroupId == (GroupId <= 0 ? (int?)null : GroupId) &&
                item.PeriodMonths == periodMonths);

            if (duplicate != null)
            {
                ValidationMessage = "\u0422\u0430\u043a\u043e\u0439 \u0446\u0438\u043a\u043b \u0438 \u043f\u0435\u0440\u0438\u043e\u0434 \u041c\u041a \u0443\u0436\u0435 \u0441\u0443\u0449\u0435\u0441\u0442\u0432\u0443\u044e\u0442 \u0434\u043b\u044f \u0432\u044b\u0431\u0440\u0430\u043d\u043d\u043e\u0433\u043e \u0442\u0438\u043f\u043e\u0440\u0430\u0437\u043c\u0435\u0440\u0430.";
                return;
            }

            ValidationMessage = string.Empty;
            RaiseCloseRequested(true);
        }

        private static string Normalize(string value)
        {
            return string.IsNullOrWhiteSpace(value) ? string.Empty : value.Trim();
        }

        private void RaiseCloseRequested(bool? dialogResult)
        {
            // Copying the delegate to a local first means an unsubscribe between the null check
            // and the call cannot leave a null delegate to invoke.
            var handler = CloseRequested;
            if (handler != null)
            {
                handler(this, dialogResult);
            }
        }
    }
}
