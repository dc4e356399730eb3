/*
 * Sets up a Russian-culture WPF application and a set of modal dialogs. Each dialog window gets
 * its view model through its constructor, and the view model asks for the window to close by
 * raising CloseRequested with a nullable bool, so it never holds a reference to the window.
 * DialogService and FrpdDirectoryDialogService create a view model, open its window modally over a
 * shared owner, and read the view model's result only when ShowDialog returns true. Otherwise they
 * return null. The two item classes at the end are plain mutable data holders for directory rows.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Windows;
using System.Windows.Input;

namespace ZALNOREL
{
    public partial class App : Application
    {
        /// <summary>
        /// Culture is applied in the constructor, so threads and elements created later by the
        /// application pick it up.
        /// </summary>
        public App() => ApplyRussianCulture();
        private static void ApplyRussianCulture()
        {
            // One culture instance is shared by every setting below, so number, date and
            // UI-resource formatting all agree.
            CultureInfo culture = new CultureInfo("ru-RU");
            // The DefaultThread properties affect only threads started after this point, so the
            // two lines after them set the thread that is already running.
            CultureInfo.DefaultThreadCurrentCulture = culture;
            CultureInfo.DefaultThreadCurrentUICulture = culture;
            Thread.CurrentThread.CurrentCulture = culture;
            Thread.CurrentThread.CurrentUICulture = culture;
            // WPF bindings format values from FrameworkElement.Language, not from the thread
            // culture, so this override makes bound dates and numbers render as ru-RU.
            // OverrideMetadata throws if called a second time for the same type, so this method
            // must run once per process.
            FrameworkElement.LanguageProperty.OverrideMetadata(typeof(FrameworkElement), new FrameworkPropertyMetadata(System.Windows.Markup.XmlLanguage.GetLanguage(culture.IetfLanguageTag)));
        }
    }
}

namespace ZALNOREL
{
    public partial class CreateDocumentWindow : Window
    {
        /// <summary>
        /// The view model decides when the dialog ends, and this window only reacts to its
        /// CloseRequested event.
        /// </summary>
        internal CreateDocumentWindow(CreateDocumentWindowViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
            viewModel.CloseRequested += ViewModelOnCloseRequested;
        }
        private void ViewModelOnCloseRequested(object sender, bool? dialogResult)
        {
            // Setting DialogResult is valid only on a window opened with ShowDialog, which is how
            // DialogService opens it. The value becomes the return value of ShowDialog.
            DialogResult = dialogResult;
            Close();
        }
    }
}

namespace ZALNOREL
{
    /// <summary>
    /// Edits the document number and acceptance date for a new document and validates them before
    /// allowing confirmation.
    /// </summary>
    internal sealed class CreateDocumentWindowViewModel : ObservableObject
    {
        private DateTime? _acceptedOn;
        private string _documentNumber;
        private string _validationMessage;
        /// <summary>
        /// A null seed starts the form with today's date and an empty number. A non-null seed
        /// copies its values, and a seed whose AcceptedOn is null still falls back to today.
        /// </summary>
        public CreateDocumentWindowViewModel(DocumentEditorResult seed)
        {
            AcceptedOn = seed?.AcceptedOn ?? DateTime.Today;
            DocumentNumber = seed != null ? seed.DocumentNumber : string.Empty;
            ConfirmCommand = new RelayCommand(Confirm);
            CancelCommand = new RelayCommand(Cancel);
        }
        public event EventHandler<bool?> CloseRequested;
        public DateTime? AcceptedOn { get => _acceptedOn; set => SetProperty(ref _acceptedOn, value); }
        public ICommand CancelCommand { get; private set; }
        public ICommand ConfirmCommand { get; private set; }
        public string DocumentNumber { get => _documentNumber; set => SetProperty(ref _documentNumber, value); }
        public string ValidationMessage { get => _validationMessage; private set => SetProperty(ref _validationMessage, value); }
        /// <summary>
        /// Produces the result that DialogService reads after a true dialog result. The number is
        /// trimmed, so "  12 " becomes "12". A missing date becomes today, and IssuedOn is always
        /// null here.
        /// </summary>
        public DocumentEditorResult ToResult() => new DocumentEditorResult { DocumentNumber = DocumentNumber?.Trim() ?? string.Empty, AcceptedOn = AcceptedOn ?? DateTime.Today, IssuedOn = null };
        private void Cancel(object parameter) => RaiseCloseRequested(false);
        /// <summary>
        /// The checks run in order and stop at the first failure, which leaves the dialog open with
        /// one message. For example, a blank number with no date shows only the number message.
        /// </summary>
        private void Confirm(object parameter)
        {
            if (string.IsNullOrWhiteSpace(DocumentNumber)) { ValidationMessage = "Введите номер ПСВ."; return; }
            if (!AcceptedOn.HasValue) { ValidationMessage = "Укажите дату приемки."; return; }
            // Clears any earlier message so a stale error is not left behind once input is valid.
            ValidationMessage = string.Empty;
            RaiseCloseRequested(true);
        }
        private void RaiseCloseRequested(bool? dialogResult) => CloseRequested?.Invoke(this, dialogResult);
    }
}

namespace ZALNOREL
{
    public partial class CloneVerificationWindow : Window
    {
        internal CloneVerificationWindow(CloneVerificationWindowViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
            viewModel.CloseRequested += ViewModelOnCloseRequested;
        }
        private void ViewModelOnCloseRequested(object sender, bool? dialogResult)
        {
            DialogResult = dialogResult;
            Close();
        }
    }
}

namespace ZALNOREL
{
    /// <summary>
    /// Collects a list of serial numbers, entered as free text, for the source serial passed in the
    /// seed. It keeps a live count of the unique entries and enables Confirm only when that count
    /// is above zero.
    /// </summary>
    internal sealed class CloneVerificationWindowViewModel : ObservableObject
    {
        private string _serialNumbersText;
        private string _statusText;
        public CloneVerificationWindowViewModel(CloneVerificationSeed seed)
        {
            // The seed is required, unlike in CreateDocumentWindowViewModel, because its fields
            // are read directly.
            if (seed == null) throw new ArgumentNullException(nameof(seed));
            SourceSerialNumber = string.IsNullOrWhiteSpace(seed.SourceSerialNumber) ? string.Empty : seed.SourceSerialNumber.Trim();
            VerificationSummary = seed.VerificationSummary ?? string.Empty;
            ConfirmCommand = new RelayCommand(Confirm, CanConfirm);
            CancelCommand = new RelayCommand(Cancel);
            // Runs once at construction so the status reads a count of 0 before the user types
            // anything.
            UpdateStatus();
        }
        public event EventHandler<bool?> CloseRequested;
        public ICommand CancelCommand { get; private set; }
        public ICommand ConfirmCommand { get; private set; }
        public string SourceSerialNumber { get; private set; }
        public string SerialNumbersText
        {
            get => _serialNumbersText;
            set
            {
                // SetProperty returns true only when the value actually changed. The status and
                // the command's enabled state are refreshed only then, which avoids re-parsing on
                // redundant sets.
                if (SetProperty(ref _serialNumbersText, value))
                {
                    UpdateStatus();
                    ((RelayCommand)ConfirmCommand).RaiseCanExecuteChanged();
                }
            }
        }
        public string StatusText { get => _statusText; private set => SetProperty(ref _statusText, value); }
        public string VerificationSummary { get; private set; }
        public IReadOnlyList<string> GetSerialNumbers() => ParseSerialNumbers(SerialNumbersText);
        private void Cancel(object parameter) => RaiseCloseRequested(false);
        /// <summary>
        /// Re-parses the whole text on every CanExecute query rather than caching a count.
        /// </summary>
        private bool CanConfirm(object parameter) => ParseSerialNumbers(SerialNumbersText).Count > 0;
        private void Confirm(object parameter) => RaiseCloseRequested(true);
        /// <summary>
        /// Splits on CR, LF, tab, comma and semicolon, trims each piece, and drops empty pieces and
        /// case-insensitive repeats. The first spelling and the input order are kept. For example,
        /// "A1, a1;B2\n\n" yields ["A1", "B2"]. Null or whitespace-only input yields an empty list.
        /// </summary>
        private static List<string> ParseSerialNumbers(string value)
        {
            List<string> result = new List<string>();
            HashSet<string> seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            if (string.IsNullOrWhiteSpace(value)) return result;
            foreach (string rawValue in value.Split(new[] { '\r', '\n', '\t', ',', ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string serialNumber = rawValue.Trim();
                // A piece such as "  " between two commas survives the split but trims to length
                // 0, so it is skipped here. The Add call both tests for a duplicate and records
                // the value.
                if (serialNumber.Length == 0 || !seen.Add(serialNumber)) continue;
                result.Add(serialNumber);
            }
            return result;
        }
        private void RaiseCloseRequested(bool? dialogResult) => CloseRequested?.Invoke(this, dialogResult);
        /// <summary>
        /// Counts the same parsed list that GetSerialNumbers returns, so the status shown matches
        /// what confirmation will hand back.
        /// </summary>
        private void UpdateStatus() => StatusText = $"Уникальных заводских номеров: {ParseSerialNumbers(SerialNumbersText).Count}.";
    }
}

namespace ZALNOREL
{
    /// <summary>
    /// Opens each dialog modally over one owner window and converts a confirmed dialog into a
    /// result object or list, and anything else into null.
    /// </summary>
    internal sealed class DialogService : IDialogService
    {
        private readonly Window _owner;
        public DialogService(Window owner) => _owner = owner;
        public DocumentEditorResult ShowCreateDocumentDialog(DocumentEditorResult seed)
        {
            CreateDocumentWindowViewModel viewModel = new CreateDocumentWindowViewModel(seed);
            CreateDocumentWindow dialog = new CreateDocumentWindow(viewModel) { Owner = _owner };
            // ShowDialog returns bool?. False from Cancel and null from closing the window by
            // other means both give null, so callers need only a null check.
            return dialog.ShowDialog() == true ? viewModel.ToResult() : null;
        }
        public IReadOnlyList<AvailableInstrumentItem> ShowInstrumentPickerDialog(string customerName, IReadOnlyList<AvailableInstrumentItem> instruments)
        {
            SelectInstrumentsWindowViewModel viewModel = new SelectInstrumentsWindowViewModel(customerName, instruments);
            SelectInstrumentsWindow dialog = new SelectInstrumentsWindow(viewModel) { Owner = _owner };
            return dialog.ShowDialog() == true ? viewModel.GetSelectedItems() : null;
        }
        public InstrumentTypeSelectionResult ShowInstrumentTypeDialog(string customerName, IReadOnlyList<AvailableInstrumentItem> instrumentTypes)
        {
            SelectInstrumentTypeWindowViewModel viewModel = new SelectInstrumentTypeWindowViewModel(customerName, instrumentTypes);
            SelectInstrumentTypeWindow dialog = new SelectInstrumentTypeWindow(viewModel) { Owner = _owner };
            return dialog.ShowDialog() == true ? viewModel.GetResult() : null;
        }
        public IReadOnlyList<string> ShowCloneVerificationDialog(CloneVerificationSeed seed)
        {
            CloneVerificationWindowViewModel viewModel = new CloneVerificationWindowViewModel(seed);
            CloneVerificationWindow dialog = new CloneVerificationWindow(viewModel) { Owner = _owner };
            return dialog.ShowDialog() == true ? viewModel.GetSerialNumbers() : null;
        }
        public SpoiDirectoryItem ShowSpoiEditDialog(SpoiDirectoryItem seed, bool isNew, IReadOnlyList<SpoiDirectoryItem> existingItems)
        {
            SpoiEditWindowViewModel viewModel = new SpoiEditWindowViewModel(seed, isNew, existingItems);
            SpoiEditWindow dialog = new SpoiEditWindow(viewModel) { Owner = _owner };
            return dialog.ShowDialog() == true ? viewModel.ToResult() : null;
        }
        public SpnmtpDirectoryItem ShowSpnmtpEditDialog(SpnmtpDirectoryItem seed, bool isNew, IReadOnlyList<SpnmtpDirectoryItem> existingItems)
        {
            SpnmtpEditWindowViewModel viewModel = new SpnmtpEditWindowViewModel(seed, isNew, existingItems);
            SpnmtpEditWindow dialog = new SpnmtpEditWindow(viewModel) { Owner = _owner };
            return dialog.ShowDialog() == true ? viewModel.ToResult() : null;
        }
        public VerificationEditResult ShowVerificationDialog(VerificationEditSeed seed, IReadOnlyList<PersonReference> verifiers, IReadOnlyList<DocumentFormReference> documentForms)
        {
            VerificationEditWindowViewModel viewModel = new VerificationEditWindowViewModel(seed, verifiers, documentForms);
            VerificationEditWindow dialog = new VerificationEditWindow(viewModel) { Owner = _owner };
            return dialog.ShowDialog() == true ? viewModel.ToResult() : null;
        }
        /// <summary>
        /// Returns true only when the user presses Yes. Closing the box counts as No.
        /// </summary>
        public bool Confirm(string message) => System.Windows.MessageBox.Show(_owner, message, "ПСВ", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes;
        public void ShowError(string message) => System.Windows.MessageBox.Show(_owner, message, "ПСВ", MessageBoxButton.OK, MessageBoxImage.Error);
        public void ShowInfo(string message) => System.Windows.MessageBox.Show(_owner, message, "ПСВ", MessageBoxButton.OK, MessageBoxImage.Information);
        public void ShowWarning(string message) => System.Windows.MessageBox.Show(_owner, message, "ПСВ", MessageBoxButton.OK, MessageBoxImage.Warning);
    }
}

namespace ZALNOREL
{
    /// <summary>
    /// Provides the same owner-bound modal pattern for the Frpd and Frpdvd edit dialogs. The
    /// caller's FrpdDirectoryService is passed through to each edit view model.
    /// </summary>
    internal sealed class FrpdDirectoryDialogService : IFrpdDirectoryDialogService
    {
        private readonly Window _owner;
        public FrpdDirectoryDialogService(Window owner) => _owner = owner;
        public bool Confirm(string message) => System.Windows.MessageBox.Show(_owner, message, "ПСВ", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes;
        public FrpdDirectoryItem ShowFrpdEditDialog(FrpdDirectoryItem seed, bool isNew, IReadOnlyList<FrpdDirectoryItem> existingItems, FrpdDirectoryService service)
        {
            FrpdEditWindowViewModel viewModel = new FrpdEditWindowViewModel(seed, isNew, existingItems, service);
            FrpdEditWindow dialog = new FrpdEditWindow(viewModel) { Owner = _owner };
            // The edited item comes from the view model only on a true dialog result. Otherwise
            // null signals that nothing was saved.
            return dialog.ShowDialog() == true ? viewModel.ToResult() : null;
        }
        public FrpdvdDirectoryItem ShowFrpdvdEditDialog(FrpdvdDirectoryItem seed, bool isNew, IReadOnlyList<FrpdvdDirectoryItem> existingItems, FrpdDirectoryService service)
        {
            FrpdvdEditWindowViewModel viewModel = new FrpdvdEditWindowViewModel(seed, isNew, existingItems, service);
            FrpdvdEditWindow dialog = new FrpdvdEditWindow(viewModel) { Owner = _owner };
            return dialog.ShowDialog() == true ? viewModel.ToResult() : null;
        }
        public void ShowError(string message) => System.Windows.MessageBox.Show(_owner, message, "ПСВ", MessageBoxButton.OK, MessageBoxImage.Error);
        public void ShowInfo(string message) => System.Windows.MessageBox.Show(_owner, message, "ПСВ", MessageBoxButton.OK, MessageBoxImage.Information);
        public void ShowWarning(string message) => System.Windows.MessageBox.Show(_owner, message, "ПСВ", MessageBoxButton.OK, MessageBoxImage.Warning);
    }
}

namespace ZALNOREL
{
    /// <summary>
    /// Plain settable data for one directory row. ParentId is nullable, so a row may carry no
    /// parent reference, and ParentName is stored alongside it as text.
    /// </summary>
    public sealed class FrpdDirectoryItem
    {
        public string ActivityNames { get; set; }
        public DateTime? CreatedOn { get; set; }
        public string Guid { get; set; }
        public int Id { get; set; }
        public DateTime? LiquidatedOn { get; set; }
        public string LocalCode { get; set; }
        public string Name { get; set; }
        public int? ParentId { get; set; }
        public string ParentName { get; set; }
    }
}

namespace ZALNOREL
{
    /// <summary>
    /// Plain settable data that holds the integer ids FrpdId and ActivityId together with the row's
    /// own Id and an ActivityName text.
    /// </summary>
    public sealed class FrpdvdDirectoryItem
    {
        public string ActivityName { get; set; }
        public int ActivityId { get; set; }
        public int FrpdId { get; set; }
        public int Id { get; set; }
    }
}
