/*
 * A modal window that edits one FRPD record through FrpdEditWindowViewModel. The view model works
 * on its own copies of the seed's fields and fills a parent list with a blank entry plus every
 * reference except the record itself. On Confirm it checks the length limits, the self-parent rule
 * and GUID uniqueness against the supplied items. It then raises CloseRequested with true, and the
 * window sets DialogResult from that value and closes. ToResult repeats the same trimming and
 * turns blank fields into null or an empty name.
 */
using System;
using System.Linq;
using System.Windows;

namespace ZALNOREL
{
    public partial class FrpdEditWindow : Window
    {
        internal FrpdEditWindow(FrpdEditWindowViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
            // The window learns the outcome only through this event; the view model holds no
            // reference to the window.
            viewModel.CloseRequested += ViewModelOnCloseRequested;
        }

        private void ViewModelOnCloseRequested(object sender, bool? dialogResult)
        {
            DialogResult = dialogResult;
            Close();
        }
    }

    internal sealed class FrpdEditWindowViewModel : ObservableObject
    {
        /// <summary>
        /// Used only by the duplicate-GUID check in Confirm; a null list becomes empty, so the
        /// check then finds nothing.
        /// </summary>
        private readonly System.Collections.Generic.IReadOnlyList<FrpdDirectoryItem> _existingItems;
        private string _guid;
        private string _localCode;
        private string _name;
        private int _parentId;
        private string _validationMessage;

        public FrpdEditWindowViewModel(
            FrpdDirectoryItem seed,
            bool isNew,
            System.Collections.Generic.IReadOnlyList<FrpdDirectoryItem> existingItems,
            FrpdDirectoryService service)
        {
            FrpdDirectoryItem source = seed ?? new FrpdDirectoryItem();
            _existingItems = existingItems ?? Array.Empty<FrpdDirectoryItem>();
            Id = source.Id;
            IsNew = isNew;
            // Id 0 with an empty name is the "no parent" entry; ToResult maps any ParentId of 0 or
            // less to null.
            ParentItems = new[]
            {
                new DirectoryLookupItem
                {
                    Id = 0,
                    Name = string.Empty
                }
            }
            .Concat((service.LoadFrpdReferences() ?? Array.Empty<DirectoryLookupItem>())
                .Where(item => item.Id != Id))
            .ToList();

            // A null parent becomes 0, which selects the blank entry.
            ParentId = source.ParentId.GetValueOrDefault();
            Name = source.Name ?? string.Empty;
            LocalCode = source.LocalCode ?? string.Empty;
            Guid = source.Guid ?? string.Empty;
            CreatedOn = source.CreatedOn;
            LiquidatedOn = source.LiquidatedOn;

            ConfirmCommand = new RelayCommand(Confirm);
            CancelCommand = new RelayCommand(Cancel);
        }

        public event EventHandler<bool?> CloseRequested;

        public System.Windows.Input.ICommand CancelCommand { get; private set; }

        public System.Windows.Input.ICommand ConfirmCommand { get; private set; }

        public DateTime? CreatedOn { get; set; }

        public string Guid
        {
            get { return _guid; }
            set { SetProperty(ref _guid, value, "Guid"); }
        }

        public Visibility GuidFieldVisibility
        {
            // GUID is hidden when creating a record and shown when editing one.
            get { return IsNew ? Visibility.Collapsed : Visibility.Visible; }
        }

        public int Id { get; private set; }

        public bool IsNew { get; private set; }

        public DateTime? LiquidatedOn { get; set; }

        public string LocalCode
        {
            get { return _localCode; }
            set { SetProperty(ref _localCode, value, "LocalCode"); }
        }

        public string Name
        {
            get { return _name; }
            set { SetProperty(ref _name, value, "Name"); }
        }

        public int ParentId
        {
            get { return _parentId; }
            set { SetProperty(ref _parentId, value, "ParentId"); }
        }

        public System.Collections.Generic.IReadOnlyList<DirectoryLookupItem> ParentItems { get; private set; }

        public string Title
        {
            get { return IsNew ? "Новая организация/подразделение" : "Редактирование организации/подразделения"; }
        }

        public string ValidationMessage
        {
            get { return _validationMessage; }
            private set { SetProperty(ref _validationMessage, value, "ValidationMessage"); }
        }

        public FrpdDirectoryItem ToResult()
        {
            return new FrpdDirectoryItem
            {
                CreatedOn = CreatedOn,
                Guid = string.IsNullOrWhiteSpace(Guid) ? null : Guid.Trim(),
                Id = Id,
                LiquidatedOn = LiquidatedOn,
                LocalCode = string.IsNullOrWhiteSpace(LocalCode) ? null : LocalCode.Trim(),
                Name = string.IsNullOrWhiteSpace(Name) ? string.Empty : Name.Trim(),
                ParentId = ParentId <= 0 ? (int?)null : ParentId
            };
        }

        private void Cancel(object parameter)
        {
            RaiseCloseRequested(false);
        }

        private void Confirm(object parameter)
        {
            string normalizedName = string.IsNullOrWhiteSpace(Name) ? string.Empty : Name.Trim();
            string normalizedLocalCode = string.IsNullOrWhiteSpace(LocalCode) ? null : LocalCode.Trim();
            string normalizedGuid = string.IsNullOrWhiteSpace(Guid) ? null : Guid.Trim();

            if (normalizedName.Length == 0)
            {
                ValidationMessage = "Укажите организацию/подразделение.";
                return;
            }

            if (normalizedName.Length > 80)
            {
                ValidationMessage = string.Format(
                    "Организация/подразделение не должна превышать {0} символов.",
                    80);
                return;
            }

            if (normalizedLocalCode != null && normalizedLocalCode.Length > 20)
            {
                ValidationMessage = string.Format(
                    "Локальный код не должен превышать {0} символов.",
                    20);
                return;
            }

            if (normalizedGuid != null && normalizedGuid.Length > 50)
            {
                ValidationMessage = string.Format(
                    "GUID подразделения не должен превышать {0} символов.",
                    50);
                return;
            }

            // Applies only when Id is positive, because a new record has Id 0 and 0 also means "no
            // parent".
            if (ParentId == Id && Id > 0)
            {
                ValidationMessage = "Нельзя выбрать эту же запись как родительскую.";
                return;
            }

            // The match ignores case and surrounding spaces and skips the record itself; for
            // example, " abc " clashes with another item whose GUID is ABC. A blank GUID is never
            // checked.
            FrpdDirectoryItem duplicateGuidItem = _existingItems.FirstOrDefault(item =>
                item != null
                && item.Id != Id
                && !string.IsNullOrWhiteSpace(item.Guid)
                && normalizedGuid != null
                && string.Equals(item.Guid.Trim(), normalizedGuid, StringComparison.OrdinalIgnoreCase));

            if (duplicateGuidItem != null)
            {
                ValidationMessage = string.Format(
                    "GUID подразделения \"{0}\" уже существует в справочнике.",
                    normalizedGuid);
                return;
            }

            // The error text is cleared before the window closes with a true result.
            ValidationMessage = string.Empty;
            RaiseCloseRequested(true);
        }

        private void RaiseCloseRequested(bool? dialogResult)
        {
            // Copied to a local before the null check, so an unsubscribe between the check and the
            // call cannot leave a null delegate.
            EventHandler<bool?> handler = CloseRequested;
            if (handler != null)
            {
                handler(this, dialogResult);
            }
        }
    }
}
