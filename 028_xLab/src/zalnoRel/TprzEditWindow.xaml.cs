/*
 * Edits one TprzDirectoryItem in a WPF dialog and defines the window that shows it. The view model
 * copies the seed into bindable text fields and a completeness selection whose list begins with a
 * blank Id 0 entry. Confirm trims the fields and checks required values and length limits. It also
 * rejects a range and accuracy pair that another item already has, then raises CloseRequested with
 * true; Cancel raises it with false. The window, declared after the view model, turns that event
 * into its DialogResult.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace ZALNOREL
{
    internal sealed class TprzEditWindowViewModel : ObservableObject
    {
        /// <summary>
        /// Searched in Confirm for a matching range and accuracy; the constructor uses an empty
        /// array in place of null.
        /// </summary>
        private readonly IReadOnlyList<TprzDirectoryItem> _existingItems;
        private string _accuracyText;
        private int _completenessId;
        private string _rangeText;
        private string _registryTypeSizeNumber;
        private string _serviceCode;
        private string _validationMessage;

        public TprzEditWindowViewModel(
            TprzDirectoryItem seed,
            bool isNew,
            IReadOnlyList<TprzDirectoryItem> existingItems,
            TypeSizeDirectoryService service)
        {
            var item = seed ?? new TprzDirectoryItem();
            _existingItems = existingItems ?? Array.Empty<TprzDirectoryItem>();
            Id = item.Id;
            // TipsId passes from the seed to ToResult unchanged and cannot be edited here.
            TipsId = item.TipsId;
            IsNew = isNew;

            // Id 0 with an empty name lets completeness be left unset; ToResult maps it to null.
            CompletenessItems = new DirectoryLookupItem[]
            {
                new DirectoryLookupItem { Id = 0, Name = string.Empty }
            }.Concat(service.LoadSpkmmkReferences()).ToList();

            RangeText = item.RangeText ?? string.Empty;
            AccuracyText = item.AccuracyText ?? string.Empty;
            CompletenessId = item.CompletenessId ?? 0;
            RegistryTypeSizeNumber = item.RegistryTypeSizeNumber ?? string.Empty;
            ServiceCode = item.ServiceCode ?? string.Empty;

            ConfirmCommand = new RelayCommand(Confirm);
            CancelCommand = new RelayCommand(Cancel);
        }

        public event EventHandler<bool?> CloseRequested;

        public System.Windows.Input.ICommand CancelCommand { get; private set; }

        public IReadOnlyList<DirectoryLookupItem> CompletenessItems { get; private set; }

        public System.Windows.Input.ICommand ConfirmCommand { get; private set; }

        public int Id { get; private set; }

        public bool IsNew { get; private set; }

        public int TipsId { get; private set; }

        public int CompletenessId
        {
            get { return _completenessId; }
            set { SetProperty(ref _completenessId, value); }
        }

        public string RangeText
        {
            get { return _rangeText; }
            set { SetProperty(ref _rangeText, value); }
        }

        public string AccuracyText
        {
            get { return _accuracyText; }
            set { SetProperty(ref _accuracyText, value); }
        }

        public string RegistryTypeSizeNumber
        {
            get { return _registryTypeSizeNumber; }
            set { SetProperty(ref _registryTypeSizeNumber, value); }
        }

        public string ServiceCode
        {
            get { return _serviceCode; }
            set { SetProperty(ref _serviceCode, value); }
        }

        public string Title
        {
            get { return IsNew ? "\u041d\u043e\u0432\u044b\u0439 \u0442\u0438\u043f\u043e\u0440\u0430\u0437\u043c\u0435\u0440" : "\u0420\u0435\u0434\u0430\u043a\u0442\u0438\u0440\u043e\u0432\u0430\u043d\u0438\u0435 \u0442\u0438\u043f\u043e\u0440\u0430\u0437\u043c\u0435\u0440\u0430"; }
        }

        public string ValidationMessage
        {
            get { return _validationMessage; }
            private set { SetProperty(ref _validationMessage, value); }
        }

        /// <summary>
        /// No parsing happens here, so nothing in the fields can make this throw. Each text is
        /// trimmed, with blank text becoming empty, and a completeness Id of 0 or less becomes
        /// null.
        /// </summary>
        public TprzDirectoryItem ToResult()
        {
            return new TprzDirectoryItem
            {
                Id = Id,
                TipsId = TipsId,
                CompletenessId = CompletenessId <= 0 ? (int?)null : CompletenessId,
                RangeText = Normalize(RangeText),
                AccuracyText = Normalize(AccuracyText),
                RegistryTypeSizeNumber = Normalize(RegistryTypeSizeNumber),
                ServiceCode = Normalize(ServiceCode)
            };
        }

        private void Cancel(object parameter)
        {
            RaiseCloseRequested(false);
        }

        /// <summary>
        /// Range and accuracy are trimmed once, and the same values feed both the checks and the
        /// duplicate search. The checks stop at the first failure. Range is required and limited to
        /// 160 characters, and accuracy is required and limited to 140. The optional registry
        /// number is limited to 8 characters and the service code to 10.
        /// </summary>
        private void Confirm(object parameter)
        {
            var range = Normalize(RangeText);
            var accuracy = Normalize(AccuracyText);

            if (string.IsNullOrWhiteSpace(range))
            {
                ValidationMessage = "\u0423\u043a\u0430\u0436\u0438\u0442\u0435 \u0434\u0438\u0430\u043f\u0430\u0437\u043e\u043d.";
                return;
            }

            if (range.Length > 160)
            {
                ValidationMessage = string.Format("\u0414\u0438\u0430\u043f\u0430\u0437\u043e\u043d \u043d\u0435 \u0434\u043e\u043b\u0436\u0435\u043d \u043f\u0440\u0435\u0432\u044b\u0448\u0430\u0442\u044c {0} \u0441\u0438\u043c\u0432\u043e\u043b\u043e\u0432.", 160);
                return;
            }

            if (string.IsNullOrWhiteSpace(accuracy))
            {
                ValidationMessage = "\u0423\u043a\u0430\u0436\u0438\u0442\u0435 \u0445\u0430\u0440\u0430\u043a\u0442\u0435\u0440\u0438\u0441\u0442\u0438\u043a\u0443 \u0442\u043e\u0447\u043d\u043e\u0441\u0442\u0438.";
                return;
            }

            if (accuracy.Length > 140)
            {
                ValidationMessage = string.Format("\u0425\u0430\u0440\u0430\u043a\u0442\u0435\u0440\u0438\u0441\u0442\u0438\u043a\u0430 \u0442\u043e\u0447\u043d\u043e\u0441\u0442\u0438 \u043d\u0435 \u0434\u043e\u043b\u0436\u043d\u0430 \u043f\u0440\u0435\u0432\u044b\u0448\u0430\u0442\u044c {0} \u0441\u0438\u043c\u0432\u043e\u043b\u043e\u0432.", 140);
                return;
            }

            var registryNumber = Normalize(RegistryTypeSizeNumber);
            // Empty passes, so only a trimmed value longer than 8 characters fails.
            if (!string.IsNullOrWhiteSpace(registryNumber) && registryNumber.Length > 8)
            {
                ValidationMessage = string.Format("\u041d\u043e\u043c\u0435\u0440 \u043f\u043e \u0413\u043e\u0441\u0440\u0435\u0435\u0441\u0442\u0440\u0443 \u043d\u0435 \u0434\u043e\u043b\u0436\u0435\u043d \u043f\u0440\u0435\u0432\u044b\u0448\u0430\u0442\u044c {0} \u0441\u0438\u043c\u0432\u043e\u043b\u043e\u0432.", 8);
                return;
            }

            var serviceCode = Normalize(ServiceCode);
            if (!string.IsNullOrWhiteSpace(serviceCode) && serviceCode.Length > 10)
            {
                ValidationMessage = string.Format("\u0421\u043b\u0443\u0436\u0435\u0431\u043d\u044b\u0439 \u043a\u043e\u0434 \u043d\u0435 \u0434\u043e\u043b\u0436\u0435\u043d \u043f\u0440\u0435\u0432\u044b\u0448\u0430\u0442\u044c {0} \u0441\u0438\u043c\u0432\u043e\u043b\u043e\u0432.", 10);
                return;
            }

            // Each stored item's text is trimmed the same way and compared ordinally, ignoring
            // case, so a stored " 0..10 V " matches a new "0..10 v". The item with the edited Id
            // is skipped, and completeness, registry number and service code take no part.
            var duplicate = _existingItems.FirstOrDefault(item =>
                item != null &&
                item.Id != Id &&
                string.Equals(Normalize(item.RangeText), range, StringComparison.OrdinalIgnoreCase) &&
                string.Equals(Normalize(item.AccuracyText), accuracy, StringComparison.OrdinalIgnoreCase));

            if (duplicate != null)
            {
                // The message quotes the trimmed range and accuracy that clashed.
                ValidationMessage = string.Format("\u0422\u0438\u043f\u043e\u0440\u0430\u0437\u043c\u0435\u0440 \u0441 \u0434\u0438\u0430\u043f\u0430\u0437\u043e\u043d\u043e\u043c \"{0}\" \u0438 \u0445\u0430\u0440\u0430\u043a\u0442\u0435\u0440\u0438\u0441\u0442\u0438\u043a\u043e\u0439 \u0442\u043e\u0447\u043d\u043e\u0441\u0442\u0438 \"{1}\" \u0443\u0436\u0435 \u0441\u0443\u0449\u0435\u0441\u0442\u0432\u0443\u0435\u0442.", range, accuracy);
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
            // The local copy keeps an unsubscribe between the check and the call from leaving a
            // null delegate to invoke.
            var handler = CloseRequested;
            if (handler != null)
            {
                handler(this, dialogResult);
            }
        }
    }

    public partial class TprzEditWindow : Window
    {
        internal TprzEditWindow(TprzEditWindowViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
            viewModel.CloseRequested += ViewModelOnCloseRequested;
        }

        /// <summary>
        /// WPF throws InvalidOperationException if DialogResult is set on a window not opened with
        /// ShowDialog.
        /// </summary>
        private void ViewModelOnCloseRequested(object sender, bool? dialogResult)
        {
            DialogResult = dialogResult;
            Close();
        }
    }
}
