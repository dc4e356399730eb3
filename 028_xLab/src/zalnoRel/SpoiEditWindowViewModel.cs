/*
 * Holds the editable code and name of one directory record for a dialog, and validates them before
 * the dialog may close. Confirm trims both values, checks that each is present and within its
 * length limit, then rejects a code or name that another record in the supplied list already uses,
 * ignoring case. Only when every check passes does it raise CloseRequested with true. Cancel
 * raises it with false and skips validation. ToResult builds the trimmed record to hand back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace ZALNOREL
{
    internal sealed class SpoiEditWindowViewModel : ObservableObject
    {
        private readonly IReadOnlyList<SpoiDirectoryItem> _existingItems;
        private string _code;
        private string _name;
        private string _validationMessage;

        public SpoiEditWindowViewModel(
            SpoiDirectoryItem seed,
            bool isNew,
            IReadOnlyList<SpoiDirectoryItem> existingItems)
        {
            // A null seed yields a record with the default id and empty fields. A null list
            // becomes empty, so the duplicate checks then find nothing.
            var source = seed ?? new SpoiDirectoryItem();

            _existingItems = existingItems ?? Array.Empty<SpoiDirectoryItem>();

            Id = source.Id;
            IsNew = isNew;
            // Null values become empty strings, so the bound fields start empty rather than null.
            Code = source.Code ?? string.Empty;
            Name = source.Name ?? string.Empty;

            ConfirmCommand = new RelayCommand(Confirm);
            CancelCommand = new RelayCommand(Cancel);
        }

        public event EventHandler<bool?> CloseRequested;

        public ICommand CancelCommand { get; private set; }

        public string Code
        {
            get { return _code; }
            set { SetProperty(ref _code, value, "Code"); }
        }

        public ICommand ConfirmCommand { get; private set; }

        public int Id { get; private set; }

        public bool IsNew { get; private set; }

        public string Name
        {
            get { return _name; }
            set { SetProperty(ref _name, value, "Name"); }
        }

        public string Title
        {
            get { return IsNew ? "Новая область измерений" : "Редактирование области измерений"; }
        }

        public string ValidationMessage
        {
            get { return _validationMessage; }
            private set { SetProperty(ref _validationMessage, value, "ValidationMessage"); }
        }

        /// <summary>
        /// Applies the same trimming as Confirm, so the returned values match what was validated;
        /// whitespace-only text becomes empty.
        /// </summary>
        public SpoiDirectoryItem ToResult()
        {
            return new SpoiDirectoryItem
            {
                Id = Id,
                Code = string.IsNullOrWhiteSpace(Code) ? string.Empty : Code.Trim(),
                Name = string.IsNullOrWhiteSpace(Name) ? string.Empty : Name.Trim()
            };
        }

        private void Cancel(object parameter)
        {
            RaiseCloseRequested(false);
        }

        private void Confirm(object parameter)
        {
            var normalizedCode = string.IsNullOrWhiteSpace(Code) ? string.Empty : Code.Trim();
            var normalizedName = string.IsNullOrWhiteSpace(Name) ? string.Empty : Name.Trim();

            // The checks run in order and stop at the first failure, so only one message is shown.
            // The order is: code required, code at most 3 characters, name required, name at most
            // 80 characters, then the two uniqueness checks.
            if (normalizedCode.Length == 0)
            {
                ValidationMessage = "Укажите код ОИ.";
                return;
            }

            if (normalizedCode.Length > 3)
            {
                ValidationMessage = string.Format("Код ОИ не должен превышать {0} символов.", 3);
                return;
            }

            if (normalizedName.Length == 0)
            {
                ValidationMessage = "Укажите область измерений.";
                return;
            }

            if (normalizedName.Length > 80)
            {
                ValidationMessage = string.Format("Область измерений не должна превышать {0} символов.", 80);
                return;
            }

            // Excluding the record's own id lets an edited record keep its code. Stored codes are
            // trimmed before comparing, so an existing " ab " matches an entered "AB".
            var duplicateCode = _existingItems.FirstOrDefault(function => function != null
                && function.Id != Id
                && string.Equals(
                    string.IsNullOrWhiteSpace(function.Code) ? string.Empty : function.Code.Trim(),
                    normalizedCode,
                    StringComparison.OrdinalIgnoreCase));

            if (duplicateCode != null)
            {
                ValidationMessage = string.Format("Код ОИ \"{0}\" уже существует в справочнике.", normalizedCode);
                return;
            }

            var duplicateName = _existingItems.FirstOrDefault(function => function != null
                && function.Id != Id
                && string.Equals(
                    string.IsNullOrWhiteSpace(function.Name) ? string.Empty : function.Name.Trim(),
                    normalizedName,
                    StringComparison.OrdinalIgnoreCase));

            if (duplicateName != null)
            {
                ValidationMessage = string.Format("Область измерений \"{0}\" уже существует в справочнике.", normalizedName);
                return;
            }

            ValidationMessage = string.Empty;
            RaiseCloseRequested(true);
        }

        private void RaiseCloseRequested(bool? dialogResult)
        {
            // The handler is copied to a local, so an unsubscribe between the null check and the
            // call cannot lead to a null reference.
            var handler = CloseRequested;

            if (handler != null)
            {
                handler(this, dialogResult);
            }
        }
    }
}
