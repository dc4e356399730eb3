/*
 * Manages the main window for PSV documents. It keeps a filtered list of documents, the lines of
 * the selected document grouped by instrument type, range and registry number, and commands that
 * add, verify, delete, save and print them. Unsaved work stays in memory: _draftDocuments holds
 * documents not yet written, and _pendingLinesByDocumentKey holds lines waiting to be inserted.
 * Both are merged with rows from PsvDataService whenever the list or the selected document is
 * reloaded. Service calls run on worker threads inside ExecuteBusyOperationAsync, whose IsBusy
 * flag disables command guards. Changes to selection, checkboxes or busy state end in
 * RaiseCommandStates so bound buttons re-query those guards.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Data;
using System.Windows.Input;

namespace ZALNOREL
{
    /// <summary>
    /// ObservableObject supplies SetProperty and OnPropertyChanged. The setters here use the bool
    /// that SetProperty returns to skip their follow-up work, such as view refreshes, reloads or
    /// command re-evaluation.
    /// </summary>
    internal sealed class MainWindowViewModel : ObservableObject
    {
        /// <summary>
        /// Documents created in this session and not yet saved. It also holds saved documents that
        /// turned back into drafts after all their stored lines were deleted.
        /// RefreshDocumentsCoreAsync lists these ahead of database rows in the open list and hides
        /// any database row with the same number.
        /// </summary>
        private readonly List<PsvDocumentSummary> _draftDocuments;
        private readonly IDialogService _dialogService;
        /// <summary>
        /// Unsaved lines for each document, keyed case-insensitively by DocumentKey. A list is
        /// created by the add methods on first use and removed when the document is saved or
        /// deleted. GetPendingLines hands out the stored list itself, so removing items from its
        /// result changes this map.
        /// </summary>
        private readonly Dictionary<string, List<PsvDocumentLine>> _pendingLinesByDocumentKey;
        private readonly PsvPrintService _printService;
        private readonly PsvDataService _service;
        private string _documentFilterText;
        private string _documentNumberEditor;
        private string _documentStatusText;
        private string _detailTableCountText;
        private string _groupDetailFilterText;
        private string _headerDepartmentName;
        private int _headerInstrumentCount;
        private DateTime? _headerIssuedOn;
        private DateTime? _headerReceivedOn;
        private bool _isBusy;
        private string _lineStatusText;
        /// <summary>
        /// Last line selected that met CanUseLineAsCloneSource. It lets the clone command still
        /// find its source after the selection moves to another line. SelectedDocument clears it,
        /// so a source never carries over to a different document.
        /// </summary>
        private PsvDocumentLine _lastCloneSourceLine;
        private int? _selectedCustomerId;
        private PsvDocumentSummary _selectedDocument;
        private PsvDocumentGroupSummary _selectedDocumentGroup;
        private PsvDocumentLine _selectedDocumentLine;
        private bool _showClosedDocuments;

        /// <summary>
        /// Both collection views are the WPF default views of their collections, so every control
        /// bound to Documents or DocumentLines shares the filters set here. Each command pairs an
        /// action with a guard, and the guards are only re-read when RaiseCommandStates raises
        /// CanExecuteChanged.
        /// </summary>
        public MainWindowViewModel(PsvDataService service, IDialogService dialogService)
        {
            _service = service;
            _dialogService = dialogService;
            _printService = new PsvPrintService();

            _draftDocuments = new List<PsvDocumentSummary>();
            // Case-insensitive to match the OrdinalIgnoreCase comparisons of DocumentKey used
            // throughout the class.
            _pendingLinesByDocumentKey = new Dictionary<string, List<PsvDocumentLine>>(StringComparer.OrdinalIgnoreCase);

            Customers = new ObservableCollection<CustomerReference>();
            Documents = new ObservableCollection<PsvDocumentSummary>();
            DocumentLines = new ObservableCollection<PsvDocumentLine>();
            DocumentGroupSummaries = new ObservableCollection<PsvDocumentGroupSummary>();

            DocumentsView = CollectionViewSource.GetDefaultView(Documents);
            // FilterDocuments keeps documents whose number or customer name contains
            // DocumentFilterText. Changing the filter text re-runs it through
            // DocumentsView.Refresh.
            DocumentsView.Filter = FilterDocuments;

            DocumentLinesView = CollectionViewSource.GetDefaultView(DocumentLines);
            // FilterDocumentLines shows only lines of SelectedDocumentGroup, further narrowed by
            // the serial number filter. With no group selected the detail view is empty.
            DocumentLinesView.Filter = FilterDocumentLines;
            // Adding is blocked while the closed list is shown, because RefreshDocumentsCoreAsync
            // adds drafts to Documents only for the open list.
            AddDocumentCommand = new RelayCommand(
                delegate { AddDocument(); },
                delegate { return !IsBusy && !ShowClosedDocuments; });
            // Many actions below return void and start their own async work. The command's Execute
            // therefore returns before the operation finishes, and the IsBusy guard keeps a second
            // click from starting another busy operation meanwhile.
            CloneLineVerificationCommand = new RelayCommand(
                delegate { CloneSelectedLineVerificationAsync(); },
                delegate { return CanCloneSelectedLineVerification(); });
            DeleteDocumentCommand = new RelayCommand(
                delegate { DeleteDocumentAsync(); },
                delegate { return !IsBusy && SelectedDocument != null; });
            DeleteSelectedLinesCommand = new RelayCommand(
                delegate { DeleteSelectedLinesAsync(); },
                delegate { return CanDeleteSelectedLines(); });
            DeleteSelectedGroupsCommand = new RelayCommand(
                delegate { DeleteSelectedGroupsAsync(); },
                delegate { return CanDeleteSelectedGroups(); });
            MarkLinePassedCommand = new RelayCommand(
                delegate { EditLineVerificationAsync(true); },
                delegate { return CanEditSelectedLineVerification(); });
            MarkLineRejectedCommand = new RelayCommand(
                delegate { EditLineVerificationAsync(false); },
                delegate { return CanEditSelectedLineVerification(); });
            OpenInstrumentPickerCommand = new RelayCommand(
                delegate { OpenInstrumentPickerAsync(); },
                delegate { return CanAddInstrumentsToSelectedDocument(); });
            OpenInstrumentTypePickerCommand = new RelayCommand(
                delegate { OpenInstrumentTypePickerAsync(); },
                delegate { return CanAddInstrumentsToSelectedDocument(); });
            PrintDocumentCommand = new RelayCommand(
                delegate { PrintSelectedDocumentAsync(); },
                delegate { return CanPrintSelectedDocument(); });
            PrintVerificationDocumentCommand = new RelayCommand(
                delegate { PrintSelectedVerificationDocumentAsync(); },
                delegate { return CanPrintSelectedVerificationDocument(); });
            RefreshDocumentsCommand = new RelayCommand(
                delegate { RefreshDocumentsAsync(); },
                delegate { return !IsBusy; });
            ResetLineVerificationCommand = new RelayCommand(
                delegate { ResetSelectedLineVerificationAsync(); },
                delegate { return CanResetSelectedLineVerification(); });
            SaveDocumentHeaderCommand = new RelayCommand(
                delegate { SaveDocumentAsync(); },
                delegate { return CanSaveDocument(); });

            // Starting texts for the status bar and detail table. They are replaced by
            // BuildDocumentStatusText and UpdateLineStatus once data loads.
            DocumentStatusText = "Готово.";
            DetailTableCountText = "Приборов в таблице: 0.";
            LineStatusText = "Документ не выбран.";
        }

        public ICommand AddDocumentCommand { get; private set; }
        public ICommand CloneLineVerificationCommand { get; private set; }
        public ObservableCollection<CustomerReference> Customers { get; private set; }

        public string DocumentFilterText
        {
            get { return _documentFilterText; }
            set
            {
                if (SetProperty(ref _documentFilterText, value))
                {
                    // Re-runs FilterDocuments over the existing items; nothing is reloaded from
                    // the service.
                    DocumentsView.Refresh();
                }
            }
        }

        public bool ShowClosedDocuments
        {
            get { return _showClosedDocuments; }
            set
            {
                // When the value is unchanged nothing is raised or reloaded, so binding the same
                // value twice does not hit the database.
                if (!SetProperty(ref _showClosedDocuments, value))
                {
                    return;
                }

                // ShowOpenDocuments is computed as the inverse of this flag, so it needs its own
                // change notification for bindings to update.
                OnPropertyChanged("ShowOpenDocuments");
                OnPropertyChanged("IsDocumentHeaderEditable");
                RaiseCommandStates();
                // Reloads the list for the new mode through RunBusyOperation, which returns at
                // once. If an operation is already running, ExecuteBusyOperationAsync drops this
                // reload.
                RefreshDocumentsAsync();
            }
        }

        public bool ShowOpenDocuments
        {
            get { return !ShowClosedDocuments; }
            // Only true is acted on; setting false does nothing, so leaving the open list happens
            // only by setting ShowClosedDocuments to true.
            set
            {
                if (value)
                {
                    ShowClosedDocuments = false;
                }
            }
        }
        public ObservableCollection<PsvDocumentLine> DocumentLines { get; private set; }
        public ICollectionView DocumentLinesView { get; private set; }

        /// <summary>
        /// Edited copy of the document number. It is copied from SelectedDocument by
        /// FillHeaderFromSelection and only written back through SaveDocumentAsync.
        /// </summary>
        public string DocumentNumberEditor
        {
            get { return _documentNumberEditor; }
            set { SetProperty(ref _documentNumberEditor, value); }
        }

        public ObservableCollection<PsvDocumentGroupSummary> DocumentGroupSummaries { get; private set; }
        public string DocumentStatusText
        {
            get { return _documentStatusText; }
            private set { SetProperty(ref _documentStatusText, value); }
        }

        public string DetailTableCountText
        {
            get { return _detailTableCountText; }
            private set { SetProperty(ref _detailTableCountText, value); }
        }
        public ObservableCollection<PsvDocumentSummary> Documents { get; private set; }
        public ICollectionView DocumentsView { get; private set; }
        public ICommand DeleteDocumentCommand { get; private set; }
        public ICommand DeleteSelectedLinesCommand { get; private set; }
        public ICommand DeleteSelectedGroupsCommand { get; private set; }

        /// <summary>
        /// Substring filter on serial numbers inside the selected group. It is applied both by
        /// FilterDocumentLines and by the counts in UpdateLineStatus.
        /// </summary>
        public string GroupDetailFilterText
        {
            get { return _groupDetailFilterText; }
            set
            {
                if (SetProperty(ref _groupDetailFilterText, value))
                {
                    RefreshDocumentLinesView();
                }
            }
        }

        public string HeaderDepartmentName
        {
            get { return _headerDepartmentName; }
            private set { SetProperty(ref _headerDepartmentName, value); }
        }

        public int HeaderInstrumentCount
        {
            get { return _headerInstrumentCount; }
            private set { SetProperty(ref _headerInstrumentCount, value); }
        }

        /// <summary>
        /// Computed and never stored, so the setters of IsBusy, SelectedDocument and
        /// ShowClosedDocuments raise its change notification by hand. A document counts as closed
        /// once it has an IssuedOn date.
        /// </summary>
        public bool IsDocumentHeaderEditable
        {
            get { return !IsBusy && SelectedDocument != null && !IsDocumentClosed(SelectedDocument); }
        }

        /// <summary>
        /// When an open document gets a value here and is then saved, SaveDocumentAsync treats the
        /// save as closing the document and offers to print it.
        /// </summary>
        public DateTime? HeaderIssuedOn
        {
            get { return _headerIssuedOn; }
            set { SetProperty(ref _headerIssuedOn, value); }
        }

        public DateTime? HeaderReceivedOn
        {
            get { return _headerReceivedOn; }
            set { SetProperty(ref _headerReceivedOn, value); }
        }

        public bool IsBusy
        {
            get { return _isBusy; }
            private set
            {
                // A busy change re-evaluates every command guard and both computed editability
                // properties, since each of them tests IsBusy.
                if (SetProperty(ref _isBusy, value))
                {
                    RaiseCommandStates();
                    OnPropertyChanged("IsCustomerEditable");
                    OnPropertyChanged("IsDocumentHeaderEditable");
                }
            }
        }

        public bool IsCustomerEditable
        {
            // The customer can change only on a draft with no pending lines. Pending lines come
            // from the current customer's instruments and were conflict-checked against that
            // customer's open documents.
            get { return !IsBusy && SelectedDocument != null && SelectedDocument.IsDraft && GetPendingLines(SelectedDocument).Count == 0; }
        }

        public string LineStatusText
        {
            get { return _lineStatusText; }
            private set { SetProperty(ref _lineStatusText, value); }
        }

        public ICommand MarkLinePassedCommand { get; private set; }
        public ICommand MarkLineRejectedCommand { get; private set; }
        public ICommand OpenInstrumentPickerCommand { get; private set; }
        public ICommand OpenInstrumentTypePickerCommand { get; private set; }
        public ICommand PrintDocumentCommand { get; private set; }
        public ICommand PrintVerificationDocumentCommand { get; private set; }
        public ICommand RefreshDocumentsCommand { get; private set; }
        public ICommand ResetLineVerificationCommand { get; private set; }
        public ICommand SaveDocumentHeaderCommand { get; private set; }

        public int? SelectedCustomerId
        {
            get { return _selectedCustomerId; }
            set
            {
                // FillHeaderFromSelection also sets this property. ApplySelectedCustomer then
                // writes the id back only when the selected document is a draft, so filling the
                // header of a saved document does not modify it.
                if (!SetProperty(ref _selectedCustomerId, value))
                {
                    return;
                }

                ApplySelectedCustomer();
            }
        }

        public PsvDocumentSummary SelectedDocument
        {
            get { return _selectedDocument; }
            set
            {
                // Order matters: the old clone source is dropped first, then the header is filled,
                // so SelectedCustomerId echoes into the same document. LoadSelectedDocumentAsync
                // is async void and returns at its first await, so lines appear after this setter
                // completes.
                if (SetProperty(ref _selectedDocument, value))
                {
                    _lastCloneSourceLine = null;
                    FillHeaderFromSelection();
                    RaiseCommandStates();
                    OnPropertyChanged("IsCustomerEditable");
                    OnPropertyChanged("IsDocumentHeaderEditable");
                    LoadSelectedDocumentAsync();
                }
            }
        }

        public PsvDocumentGroupSummary SelectedDocumentGroup
        {
            get { return _selectedDocumentGroup; }
            set
            {
                // Re-filters the detail view to the new group and updates the status texts and
                // command guards.
                if (SetProperty(ref _selectedDocumentGroup, value))
                {
                    RefreshDocumentLinesView();
                }
            }
        }

        public PsvDocumentLine SelectedDocumentLine
        {
            get { return _selectedDocumentLine; }
            set
            {
                if (SetProperty(ref _selectedDocumentLine, value))
                {
                    // Only lines that qualify as clone sources are remembered. Selecting an
                    // unverified line keeps the previously remembered source.
                    if (CanUseLineAsCloneSource(value))
                    {
                        _lastCloneSourceLine = value;
                    }

                    RaiseCommandStates();
                }
            }
        }

        public Task InitializeAsync()
        {
            // Customers load before documents inside one busy scope. If the customer load throws,
            // the document load is skipped and the error is shown. If the view model is already
            // busy, nothing loads at all.
            return ExecuteBusyOperationAsync(async delegate { await LoadCustomersCoreAsync(); await RefreshDocumentsCoreAsync(null, null); });
        }

        /// <summary>
        /// Creates a draft in memory only; nothing reaches the database until SaveDocumentAsync.
        /// The number is checked for blanks and, case-insensitively, against the documents
        /// currently in Documents. A number that exists only in database rows not currently listed
        /// is caught later by the save.
        /// </summary>
        private void AddDocument()
        {
            var request = _dialogService.ShowCreateDocumentDialog(new DocumentEditorResult
            {
                AcceptedOn = DateTime.Today,
                IssuedOn = null,
                DocumentNumber = string.Empty
            });

            if (request == null)
            {
                return;
            }

            if (string.IsNullOrWhiteSpace(request.DocumentNumber))
            {
                _dialogService.ShowWarning("Введите номер ПСВ.");
                return;
            }

            if (DocumentExistsInCollections(request.DocumentNumber, null))
            {
                _dialogService.ShowWarning("ПСВ с таким номером уже есть в списке.");
                return;
            }

            var draft = new PsvDocumentSummary
            {
                DocumentKey = Guid.NewGuid().ToString("N"),
                DocumentNumber = request.DocumentNumber.Trim(),
                AcceptedOn = request.AcceptedOn,
                IssuedOn = null,
                CustomerName = string.Empty,
                CustomerId = null,
                DepartmentName = string.Empty,
                ItemCount = 0,
                IssuedCount = 0,
                PassedCount = 0,
                FailedCount = 0,
                IsDraft = true
            };

            _draftDocuments.Add(draft);
            // The draft is placed by acceptance date rather than appended, so it lands among
            // documents of its date.
            InsertDraftIntoCollection(draft);
            DocumentsView.Refresh();
            // Selecting the draft loads its lines, which for a draft are just its pending list,
            // currently empty.
            SelectedDocument = draft;
            DocumentStatusText = BuildDocumentStatusText(Documents.Count);
        }

        private void ApplySelectedCustomer()
        {
            // Saved documents keep the customer they were saved with. Only a draft takes the
            // picked customer.
            if (SelectedDocument == null || !SelectedDocument.IsDraft)
            {
                return;
            }

            SelectedDocument.CustomerId = SelectedCustomerId;
            // The name is looked up in the loaded Customers. A null id or an id not in the list
            // leaves the name empty.
            var selectedCustomer = Customers.FirstOrDefault(delegate (CustomerReference item) { return item.CustomerId == SelectedCustomerId; });
            SelectedDocument.CustomerName = selectedCustomer == null ? string.Empty : selectedCustomer.CustomerName;

            // The refresh lets the filter see the new customer name. The command re-check enables
            // the instrument pickers, which depend on CustomerId.
            DocumentsView.Refresh();
            RaiseCommandStates();
        }

        /// <summary>
        /// Decides whether the save command is enabled. Closed documents can never be saved. A
        /// saved open document is always savable for header edits. A draft needs at least one
        /// pending line, matching the check inside SaveDocumentAsync.
        /// </summary>
        private bool CanSaveDocument()
        {
            if (IsBusy || SelectedDocument == null)
            {
                return false;
            }

            if (IsDocumentClosed(SelectedDocument))
            {
                return false;
            }

            if (!SelectedDocument.IsDraft)
            {
                return true;
            }

            return GetPendingLines(SelectedDocument).Count > 0;
        }

        private bool CanDeleteSelectedGroups()
        {
            // Deleting groups needs a modifiable document plus either checked groups or a selected
            // group.
            return CanModifySelectedDocument() && GetDeleteTargetGroups().Count > 0;
        }

        private bool CanDeleteSelectedLines()
        {
            // Deleting lines needs a modifiable document plus either checked visible lines or a
            // selected line.
            return CanModifySelectedDocument() && GetDeleteTargetLines().Count > 0;
        }

        private bool CanPrintSelectedDocument()
        {
            // Only saved documents can be printed, since printing reloads lines by document number
            // from the service.
            return !IsBusy && SelectedDocument != null && !SelectedDocument.IsDraft;
        }

        /// <summary>
        /// Pass and reject are offered only when every target line is still unverified. Lines that
        /// already hold any verification field must be reset first, or edited by double click.
        /// </summary>
        private bool CanEditSelectedLineVerification()
        {
            var targetLines = GetVerificationTargetLines();
            return CanModifySelectedDocument()
                && targetLines.Count > 0
                && targetLines.All(delegate (PsvDocumentLine line) { return !HasVerificationData(line); });
        }

        /// <summary>
        /// Cloning needs a resolvable qualified source and at least one other checked line in the
        /// source's group.
        /// </summary>
        private bool CanCloneSelectedLineVerification()
        {
            var sourceLine = ResolveCloneSourceLine();
            return CanModifySelectedDocument()
                && CanUseLineAsCloneSource(sourceLine)
                && GetCheckedCloneTargetLines(sourceLine).Count > 0;
        }

        private bool CanPrintSelectedVerificationDocument()
        {
            // Printing the verification document depends only on the selected line, not on
            // checkboxes.
            return !IsBusy && HasPrintableVerificationDocument(SelectedDocumentLine);
        }

        /// <summary>
        /// Reset is offered only when every target line holds some verification data. This is the
        /// exact opposite of the pass and reject guard, so for a given target set at most one side
        /// is enabled.
        /// </summary>
        private bool CanResetSelectedLineVerification()
        {
            var targetLines = GetVerificationTargetLines();
            return CanModifySelectedDocument()
                && targetLines.Count > 0
                && targetLines.All(HasVerificationData);
        }

        /// <summary>
        /// Shared base guard for every edit. A document with an issue date is read-only here.
        /// </summary>
        private bool CanModifySelectedDocument()
        {
            return !IsBusy && SelectedDocument != null && !IsDocumentClosed(SelectedDocument);
        }
        private bool CanAddInstrumentsToSelectedDocument()
        {
            return CanModifySelectedDocument() && SelectedDocument.CustomerId.HasValue;
        }

        /// <summary>
        /// A document is closed exactly when it has an IssuedOn date. A null document is treated as
        /// not closed; callers check for null themselves.
        /// </summary>
        private static bool IsDocumentClosed(PsvDocumentSummary document)
        {
            return document != null && document.IssuedOn.HasValue;
        }

        /// <summary>
        /// Any single field counts as verification data. A line with only a sticker number, or only
        /// a rejection reason, is therefore treated as verified by the guards and skipped as a
        /// clone target.
        /// </summary>
        private static bool HasVerificationData(PsvDocumentLine line)
        {
            return line != null
                && (line.IsPassed.HasValue
                    || line.VerificationPerformedOn.HasValue
                    || line.VerifierId.HasValue
                    || !string.IsNullOrWhiteSpace(line.StickerNumber)
                    || line.VerificationDocumentFormId.HasValue
                    || line.VerificationDocumentLinkTypeId.HasValue
                    || !string.IsNullOrWhiteSpace(line.VerificationDocumentNumber)
                    || line.VerificationDocumentDate.HasValue
                    || !string.IsNullOrWhiteSpace(line.RejectionReason));
        }

        /// <summary>
        /// A clone source needs a result, a verifier and a date (performed or document date). A
        /// rejected line also needs a reason and a document number. Any document number must come
        /// with a form and a link type. Example: a passed line with verifier 7, a performed date
        /// and no document number qualifies. A rejected line with a reason but a blank document
        /// number does not.
        /// </summary>
        private static bool CanUseLineAsCloneSource(PsvDocumentLine line)
        {
            if (line == null || !line.IsPassed.HasValue || !line.VerifierId.HasValue)
            {
                return false;
            }

            if (!line.VerificationPerformedOn.HasValue && !line.VerificationDocumentDate.HasValue)
            {
                return false;
            }

            if (!line.IsPassed.Value && (string.IsNullOrWhiteSpace(line.RejectionReason) || string.IsNullOrWhiteSpace(line.VerificationDocumentNumber)))
            {
                return false;
            }

            if (!string.IsNullOrWhiteSpace(line.VerificationDocumentNumber)
                && (!line.VerificationDocumentFormId.HasValue || !line.VerificationDocumentLinkTypeId.HasValue))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Printing needs a result, a document number and a date, plus a reason when rejected.
        /// Unlike CanUseLineAsCloneSource, no verifier and no form or link type are required.
        /// </summary>
        private static bool HasPrintableVerificationDocument(PsvDocumentLine line)
        {
            if (line == null || !line.IsPassed.HasValue)
            {
                return false;
            }

            if (string.IsNullOrWhiteSpace(line.VerificationDocumentNumber))
            {
                return false;
            }

            if (!line.VerificationPerformedOn.HasValue && !line.VerificationDocumentDate.HasValue)
            {
                return false;
            }

            if (!line.IsPassed.Value && string.IsNullOrWhiteSpace(line.RejectionReason))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Double click edits only lines that already have a result.
        /// TryEditVerificationFromDoubleClick reopens the dialog with that same pass or fail state.
        /// </summary>
        private bool CanEditVerificationFromDoubleClick(PsvDocumentLine line)
        {
            return CanModifySelectedDocument()
                && line != null
                && line.IsPassed.HasValue
                && HasVerificationData(line);
        }

        /// <summary>
        /// Reads through DocumentLinesView, so only lines visible under the current group and
        /// serial filter count. Checked lines hidden by the filter are ignored by every batch
        /// command.
        /// </summary>
        private List<PsvDocumentLine> GetCheckedDocumentLines()
        {
            return DocumentLinesView.Cast<object>()
                .OfType<PsvDocumentLine>()
                .Where(delegate (PsvDocumentLine line) { return line.IsBatchSelected; })
                .ToList();
        }

        /// <summary>
        /// Groups are not filtered, so every checked group counts.
        /// </summary>
        private List<PsvDocumentGroupSummary> GetCheckedDocumentGroups()
        {
            return DocumentGroupSummaries
                .Where(delegate (PsvDocumentGroupSummary group) { return group.IsBatchSelected; })
                .ToList();
        }

        /// <summary>
        /// Checked groups take precedence; the selected group is used only when none are checked.
        /// </summary>
        private List<PsvDocumentGroupSummary> GetDeleteTargetGroups()
        {
            var checkedGroups = GetCheckedDocumentGroups();
            if (checkedGroups.Count > 0)
            {
                return checkedGroups;
            }

            return SelectedDocumentGroup == null ? new List<PsvDocumentGroupSummary>() : new List<PsvDocumentGroupSummary> { SelectedDocumentGroup };
        }

        /// <summary>
        /// Checked visible lines win over the selected line. The result is never null, and is empty
        /// when nothing is checked or selected.
        /// </summary>
        private List<PsvDocumentLine> GetVerificationTargetLines()
        {
            var checkedLines = GetCheckedDocumentLines();
            if (checkedLines.Count > 0)
            {
                return checkedLines;
            }

            return SelectedDocumentLine == null ? new List<PsvDocumentLine>() : new List<PsvDocumentLine> { SelectedDocumentLine };
        }

        /// <summary>
        /// Same precedence as GetVerificationTargetLines: checked visible lines first, otherwise
        /// the selected line.
        /// </summary>
        private List<PsvDocumentLine> GetDeleteTargetLines()
        {
            var checkedLines = GetCheckedDocumentLines();
            if (checkedLines.Count > 0)
            {
                return checkedLines;
            }

            return SelectedDocumentLine == null ? new List<PsvDocumentLine>() : new List<PsvDocumentLine> { SelectedDocumentLine };
        }

        /// <summary>
        /// Targets are the checked visible lines, excluding the source by reference and keeping
        /// only lines with the same type, range and registry number. A remembered source from
        /// another group thus yields no targets, because the view shows only the selected group.
        /// </summary>
        private List<PsvDocumentLine> GetCheckedCloneTargetLines(PsvDocumentLine sourceLine)
        {
            if (sourceLine == null)
            {
                return new List<PsvDocumentLine>();
            }

            return GetCheckedDocumentLines()
                .Where(delegate (PsvDocumentLine line) { return line != null && !ReferenceEquals(line, sourceLine) && BelongsToSameGroup(line, sourceLine); })
                .ToList();
        }

        /// <summary>
        /// Source resolution order is: the selected line if it qualifies, then the remembered line
        /// if it is still in DocumentLines and still qualifies, then the one qualifying checked
        /// line. Two or more qualifying checked lines give null. Example: with checked lines A
        /// (verified), B and C (empty) and no qualifying selection, A becomes the source and B and
        /// C the targets.
        /// </summary>
        private PsvDocumentLine ResolveCloneSourceLine()
        {
            if (CanUseLineAsCloneSource(SelectedDocumentLine))
            {
                return SelectedDocumentLine;
            }

            if (_lastCloneSourceLine != null && DocumentLines.Contains(_lastCloneSourceLine) && CanUseLineAsCloneSource(_lastCloneSourceLine))
            {
                return _lastCloneSourceLine;
            }

            var checkedSources = GetCheckedDocumentLines()
                .Where(CanUseLineAsCloneSource)
                .ToList();

            return checkedSources.Count == 1 ? checkedSources[0] : null;
        }

        private void ClearCollections<T>(ObservableCollection<T> collection)
        {
            collection.Clear();
        }

        private void ClearDocumentLines()
        {
            // Unsubscribes before clearing. Pending lines live on in _pendingLinesByDocumentKey
            // and would otherwise keep calling back into this view model. ToList iterates over a
            // snapshot.
            foreach (var line in DocumentLines.ToList())
            {
                UnsubscribeFromDocumentLine(line);
            }

            ClearCollections(DocumentLines);
            // HeaderInstrumentCount is reset here and set again by ApplyDocumentLines after
            // refilling.
            HeaderInstrumentCount = 0;
        }

        private void ClearDocumentGroups()
        {
            foreach (var group in DocumentGroupSummaries.ToList())
            {
                UnsubscribeFromDocumentGroup(group);
            }

            ClearCollections(DocumentGroupSummaries);
        }

        private void SubscribeToDocumentLine(PsvDocumentLine line)
        {
            if (line == null)
            {
                return;
            }

            // Removing before adding keeps at most one handler per line, even though the same
            // pending line instance is added again on every reload.
            line.PropertyChanged -= DocumentLine_PropertyChanged;
            line.PropertyChanged += DocumentLine_PropertyChanged;
        }

        private void SubscribeToDocumentGroup(PsvDocumentGroupSummary group)
        {
            if (group == null)
            {
                return;
            }

            // Same remove-then-add pattern as for lines, so a group is never subscribed twice.
            group.PropertyChanged -= DocumentGroup_PropertyChanged;
            group.PropertyChanged += DocumentGroup_PropertyChanged;
        }

        private void UnsubscribeFromDocumentLine(PsvDocumentLine line)
        {
            if (line == null)
            {
                return;
            }

            line.PropertyChanged -= DocumentLine_PropertyChanged;
        }

        private void UnsubscribeFromDocumentGroup(PsvDocumentGroupSummary group)
        {
            if (group == null)
            {
                return;
            }

            group.PropertyChanged -= DocumentGroup_PropertyChanged;
        }

        private void DocumentLine_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only checkbox changes matter here. They alter which lines the batch commands target,
            // so the status and command guards are recomputed.
            if (string.Equals(e.PropertyName, "IsBatchSelected", StringComparison.Ordinal))
            {
                UpdateLineStatus();
                RaiseCommandStates();
            }
        }

        private void DocumentGroup_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A checked group changes the delete-groups target, so only the command guards need
            // updating.
            if (string.Equals(e.PropertyName, "IsBatchSelected", StringComparison.Ordinal))
            {
                RaiseCommandStates();
            }
        }

        private void ClearHeader()
        {
            DocumentNumberEditor = string.Empty;
            HeaderReceivedOn = null;
            HeaderIssuedOn = null;
            HeaderDepartmentName = string.Empty;
            // Clearing the customer runs ApplySelectedCustomer, which returns immediately because
            // SelectedDocument is already null when this runs.
            SelectedCustomerId = null;
        }

        /// <summary>
        /// Seeds the verification dialog from one line. The form is matched by id among the forms
        /// loaded for the chosen pass or fail kind, or left null. The rejection reason is kept only
        /// when rejecting, and the sticker only when passing. The date falls back from performed
        /// date to document date to today.
        /// </summary>
        private VerificationEditSeed CreateVerificationSeed(PsvDocumentLine line, bool isPassed, IReadOnlyList<DocumentFormReference> documentForms)
        {
            var selectedForm = documentForms == null
                ? null
                : documentForms.FirstOrDefault(delegate (DocumentFormReference item)
                {
                    return line.VerificationDocumentFormId.HasValue && item.DocumentFormId == line.VerificationDocumentFormId.Value;
                });

            return new VerificationEditSeed
            {
                DocumentForm = selectedForm,
                IsPassed = isPassed,
                RejectionReason = isPassed ? string.Empty : line.RejectionReason,
                StickerNumber = isPassed ? line.StickerNumber : string.Empty,
                VerificationDate = line.VerificationPerformedOn ?? line.VerificationDocumentDate ?? DateTime.Today,
                VerificationDocumentNumber = line.VerificationDocumentNumber,
                VerifierId = line.VerifierId
            };
        }

        /// <summary>
        /// Builds a one-line summary of the source line's verification. {1:d} formats the date as a
        /// short date in the current culture. Missing verifier and document fall back to a
        /// placeholder, and a reason is appended only for rejected lines that have one.
        /// </summary>
        private CloneVerificationSeed CreateCloneVerificationSeed(PsvDocumentLine sourceLine)
        {
            var documentText = string.IsNullOrWhiteSpace(sourceLine.VerificationDocumentDisplay) ? "не указан" : sourceLine.VerificationDocumentDisplay;
            var rejectionReasonText = sourceLine.IsPassed == false && !string.IsNullOrWhiteSpace(sourceLine.RejectionReason)
                ? string.Format(" Причина: {0}.", sourceLine.RejectionReason.Trim())
                : string.Empty;

            return new CloneVerificationSeed
            {
                SourceSerialNumber = sourceLine.SerialNumber,
                VerificationSummary = string.Format(
                    "Результат: {0}. Дата поверки: {1:d}. Поверитель: {2}. Документ: {3}.{4}",
                    sourceLine.ResultText,
                    sourceLine.VerificationPerformedOn ?? sourceLine.VerificationDocumentDate ?? DateTime.Today,
                    string.IsNullOrWhiteSpace(sourceLine.VerifierName) ? "не указан" : sourceLine.VerifierName,
                    documentText,
                    rejectionReasonText)
            };
        }

        /// <summary>
        /// Turns a verified line into the same result type the dialog returns, so cloning reuses
        /// SaveLineVerification and ApplyVerificationResultCore. Form and link ids become 0 when
        /// there is no document number, and missing nullable ids and results become 0 and false.
        /// </summary>
        private VerificationEditResult CreateVerificationResultFromLine(PsvDocumentLine sourceLine)
        {
            return new VerificationEditResult
            {
                DocumentFormId = string.IsNullOrWhiteSpace(sourceLine.VerificationDocumentNumber) ? 0 : sourceLine.VerificationDocumentFormId.GetValueOrDefault(),
                DocumentLinkTypeId = string.IsNullOrWhiteSpace(sourceLine.VerificationDocumentNumber) ? 0 : sourceLine.VerificationDocumentLinkTypeId.GetValueOrDefault(),
                IsPassed = sourceLine.IsPassed.GetValueOrDefault(),
                RejectionReason = string.IsNullOrWhiteSpace(sourceLine.RejectionReason) ? string.Empty : sourceLine.RejectionReason.Trim(),
                StickerNumber = string.IsNullOrWhiteSpace(sourceLine.StickerNumber) ? string.Empty : sourceLine.StickerNumber.Trim(),
                VerificationDate = sourceLine.VerificationPerformedOn ?? sourceLine.VerificationDocumentDate ?? DateTime.Today,
                VerificationDocumentNumber = string.IsNullOrWhiteSpace(sourceLine.VerificationDocumentNumber) ? string.Empty : sourceLine.VerificationDocumentNumber.Trim(),
                VerifierId = sourceLine.VerifierId.GetValueOrDefault(),
                VerifierName = string.IsNullOrWhiteSpace(sourceLine.VerifierName) ? string.Empty : sourceLine.VerifierName
            };
        }

        /// <summary>
        /// A blank source never matches. Callers pass a filter only after checking it is not blank,
        /// so IndexOf never sees a null filter.
        /// </summary>
        private bool Contains(string source, string filter)
        {
            return !string.IsNullOrWhiteSpace(source)
                && source.IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>
        /// Uses the same three-part key as the group summaries, treating null as empty and
        /// comparing case-insensitively.
        /// </summary>
        private static bool BelongsToSameGroup(PsvDocumentLine candidate, PsvDocumentLine sourceLine)
        {
            return candidate != null
                && sourceLine != null
                && string.Equals(candidate.InstrumentType ?? string.Empty, sourceLine.InstrumentType ?? string.Empty, StringComparison.OrdinalIgnoreCase)
                && string.Equals(candidate.RangeText ?? string.Empty, sourceLine.RangeText ?? string.Empty, StringComparison.OrdinalIgnoreCase)
                && string.Equals(candidate.RegistryNumber ?? string.Empty, sourceLine.RegistryNumber ?? string.Empty, StringComparison.OrdinalIgnoreCase);
        }

        private static string NormalizeSerialNumber(string serialNumber)
        {
            return string.IsNullOrWhiteSpace(serialNumber) ? string.Empty : serialNumber.Trim();
        }

        /// <summary>
        /// Keeps up to five non-blank serial numbers and appends ", ..." when more exist. Example:
        /// seven serials give the first five followed by ", ...". Null or all-blank input gives an
        /// empty string.
        /// </summary>
        private static string BuildSerialNumberPreview(IEnumerable<string> serialNumbers)
        {
            var values = serialNumbers == null
                ? new List<string>()
                : serialNumbers.Where(delegate (string serialNumber) { return !string.IsNullOrWhiteSpace(serialNumber); }).ToList();
            var taken = values.Take(5).ToList();
            if (taken.Count == 0)
            {
                return string.Empty;
            }

            var result = string.Join(", ", taken);
            if (values.Count > taken.Count)
            {
                result += ", ...";
            }

            return result;
        }

        /// <summary>
        /// Lists up to five conflicts as serial and document number pairs, then reports how many
        /// more there are. Example: eight distinct conflicts give five examples and a suffix
        /// counting 3. An empty list falls back to a generic single-instrument message.
        /// </summary>
        private string BuildOpenDocumentConflictMessage(IEnumerable<OpenDocumentConflictInfo> conflicts)
        {
            var normalizedConflicts = NormalizeOpenDocumentConflicts(conflicts);
            if (normalizedConflicts.Count == 0)
            {
                return "Прибор уже находится в другой открытой ПСВ этого заказчика.";
            }

            var examples = normalizedConflicts
                .Take(5)
                .Select(delegate (OpenDocumentConflictInfo conflict)
                {
                    return string.Format("зав. № {0} -> {1}", conflict.SerialNumber, conflict.DocumentNumber);
                })
                .ToList();

            var suffix = normalizedConflicts.Count > examples.Count
                ? string.Format(" Еще конфликтов: {0}.", normalizedConflicts.Count - examples.Count)
                : string.Empty;

            return string.Format(
                "Приборы уже находятся в других открытых ПСВ этого заказчика: {0}.{1}",
                string.Join("; ", examples.ToArray()),
                suffix);
        }

        /// <summary>
        /// Combines conflicts with other documents' in-memory pending lines and conflicts reported
        /// by the service for the same customer. The service receives the document's own number, or
        /// null for a draft. This service call runs on the calling thread, and its exceptions reach
        /// the callers, which catch and show them.
        /// </summary>
        private List<OpenDocumentConflictInfo> FindOpenDocumentConflicts(IEnumerable<PsvDocumentLine> candidateLines)
        {
            if (SelectedDocument == null || !SelectedDocument.CustomerId.HasValue || candidateLines == null)
            {
                return new List<OpenDocumentConflictInfo>();
            }

            var conflicts = FindPendingOpenDocumentConflicts(SelectedDocument, candidateLines);
            conflicts.AddRange(_service.FindOpenDocumentConflicts(
                SelectedDocument.CustomerId.Value,
                SelectedDocument.IsDraft ? null : SelectedDocument.DocumentNumber,
                candidateLines));

            // Normalizing removes entries reported by both sources and sorts them for the message.
            return NormalizeOpenDocumentConflicts(conflicts);
        }

        /// <summary>
        /// Compares conflict keys of candidate lines with pending lines of other documents for the
        /// same customer. Only lines with a positive TypeSizeId and a serial number take part on
        /// either side. Other documents must be present in Documents to be checked, so drafts
        /// hidden while the closed list is shown are not compared.
        /// </summary>
        private List<OpenDocumentConflictInfo> FindPendingOpenDocumentConflicts(PsvDocumentSummary currentDocument, IEnumerable<PsvDocumentLine> candidateLines)
        {
            if (currentDocument == null || !currentDocument.CustomerId.HasValue || candidateLines == null)
            {
                return new List<OpenDocumentConflictInfo>();
            }

            var candidateKeys = new HashSet<string>(
                candidateLines
                    .Where(delegate (PsvDocumentLine line)
                    {
                        return line != null && line.TypeSizeId > 0 && !string.IsNullOrWhiteSpace(line.SerialNumber);
                    })
                    .Select(delegate (PsvDocumentLine line) { return line.OpenDocumentConflictKey; }),
                StringComparer.OrdinalIgnoreCase);

            if (candidateKeys.Count == 0)
            {
                return new List<OpenDocumentConflictInfo>();
            }

            var conflicts = new List<OpenDocumentConflictInfo>();
            foreach (var pendingLinesByDocument in _pendingLinesByDocumentKey)
            {
                // The current document's own pending lines are not conflicts with itself.
                if (string.Equals(pendingLinesByDocument.Key, currentDocument.DocumentKey, StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }

                var otherDocument = Documents.FirstOrDefault(delegate (PsvDocumentSummary document)
                {
                    return string.Equals(document.DocumentKey, pendingLinesByDocument.Key, StringComparison.OrdinalIgnoreCase);
                });
                if (otherDocument == null
                    || !otherDocument.CustomerId.HasValue
                    || otherDocument.CustomerId.Value != currentDocument.CustomerId.Value)
                {
                    continue;
                }

                foreach (var line in pendingLinesByDocument.Value.Where(delegate (PsvDocumentLine item)
                {
                    return item != null && item.TypeSizeId > 0 && !string.IsNullOrWhiteSpace(item.SerialNumber);
                }))
                {
                    // Only pending lines whose key matches a candidate are reported. The report
                    // names the other document's number and the pending line's serial.
                    if (!candidateKeys.Contains(line.OpenDocumentConflictKey))
                    {
                        continue;
                    }

                    conflicts.Add(new OpenDocumentConflictInfo
                    {
                        DocumentNumber = otherDocument.DocumentNumber,
                        TypeSizeId = line.TypeSizeId,
                        SerialNumber = line.SerialNumber
                    });
                }
            }

            return NormalizeOpenDocumentConflicts(conflicts);
        }

        /// <summary>
        /// Drops nulls and keeps the first entry for each document number, TypeSizeId and serial,
        /// compared case-insensitively. The result is sorted by serial, then by document number.
        /// Example: entries keyed N1|12|A7 and n1|12|a7 collapse into one.
        /// </summary>
        private static List<OpenDocumentConflictInfo> NormalizeOpenDocumentConflicts(IEnumerable<OpenDocumentConflictInfo> conflicts)
        {
            return (conflicts ?? Enumerable.Empty<OpenDocumentConflictInfo>())
                .Where(delegate (OpenDocumentConflictInfo conflict) { return conflict != null; })
                .GroupBy(
                    delegate (OpenDocumentConflictInfo conflict)
                    {
                        return string.Format(
                            "{0}|{1}|{2}",
                            conflict.DocumentNumber ?? string.Empty,
                            conflict.TypeSizeId,
                            conflict.SerialNumber ?? string.Empty);
                    },
                    StringComparer.OrdinalIgnoreCase)
                .Select(delegate (IGrouping<string, OpenDocumentConflictInfo> group)
                {
                    return group.First();
                })
                .OrderBy(delegate (OpenDocumentConflictInfo conflict) { return conflict.SerialNumber ?? string.Empty; })
                .ThenBy(delegate (OpenDocumentConflictInfo conflict) { return conflict.DocumentNumber ?? string.Empty; })
                .ToList();
        }

        /// <summary>
        /// Builds an unsaved line from a picked instrument. CardId 0 together with IsPendingInsert
        /// marks it as not stored. AcceptedOn takes the header's received date at the moment of
        /// adding, and all verification fields start empty.
        /// </summary>
        private PsvDocumentLine CreatePendingLine(AvailableInstrumentItem item)
        {
            return new PsvDocumentLine
            {
                CardId = 0,
                InstrumentId = item.InstrumentId,
                TypeSizeId = item.TypeSizeId,
                SerialNumber = item.SerialNumber,
                InventoryNumber = item.InventoryNumber,
                CustomerName = item.CustomerName,
                InstrumentType = item.InstrumentType,
                InstrumentName = item.InstrumentName,
                MeasurementArea = item.MeasurementArea,
                RangeText = item.RangeText,
                RegistryNumber = item.RegistryNumber,
                AccuracyText = item.AccuracyText,
                VerificationType = string.Empty,
                PeriodMonths = 0,
                AcceptedOn = HeaderReceivedOn,
                IssuedOn = null,
                IsPassed = null,
                VerificationPerformedOn = null,
                VerifierId = null,
                VerifierName = string.Empty,
                StickerNumber = string.Empty,
                VerificationDocumentFormId = null,
                VerificationDocumentLinkTypeId = null,
                VerificationDocumentNumber = string.Empty,
                VerificationDocumentDate = null,
                RejectionReason = string.Empty,
                Notes = string.Empty,
                IsPendingInsert = true
            };
        }

        /// <summary>
        /// Builds an unsaved line identified only by type size and a typed serial number;
        /// InstrumentId stays 0. SaveDocumentAsync accepts such a line because it has a positive
        /// TypeSizeId and a serial. The customer name comes from the selected document.
        /// </summary>
        private PsvDocumentLine CreatePendingTypeLine(AvailableInstrumentItem item, string serialNumber)
        {
            return new PsvDocumentLine
            {
                CardId = 0,
                InstrumentId = 0,
                TypeSizeId = item.TypeSizeId,
                SerialNumber = string.IsNullOrWhiteSpace(serialNumber) ? string.Empty : serialNumber.Trim(),
                InventoryNumber = string.Empty,
                CustomerName = SelectedDocument == null ? string.Empty : SelectedDocument.CustomerName,
                InstrumentType = item.InstrumentType,
                InstrumentName = item.InstrumentName,
                MeasurementArea = item.MeasurementArea,
                RangeText = item.RangeText,
                RegistryNumber = item.RegistryNumber,
                AccuracyText = item.AccuracyText,
                VerificationType = string.Empty,
                PeriodMonths = 0,
                AcceptedOn = HeaderReceivedOn,
                IssuedOn = null,
                IsPassed = null,
                VerificationPerformedOn = null,
                VerifierId = null,
                VerifierName = string.Empty,
                StickerNumber = string.Empty,
                VerificationDocumentFormId = null,
                VerificationDocumentLinkTypeId = null,
                VerificationDocumentNumber = string.Empty,
                VerificationDocumentDate = null,
                RejectionReason = string.Empty,
                Notes = string.Empty,
                IsPendingInsert = true
            };
        }
        /// <summary>
        /// Writes a result into one line without any UI refresh, so batch loops can apply it many
        /// times and refresh once. The single verification date fills both the performed date and
        /// the document date. The sticker is kept only on pass and the reason only on reject. Form
        /// and link ids are cleared when there is no document number.
        /// </summary>
        private static void ApplyVerificationResultCore(PsvDocumentLine line, VerificationEditResult result)
        {
            if (line == null || result == null)
            {
                return;
            }

            line.IsPassed = result.IsPassed;
            line.VerificationPerformedOn = result.VerificationDate;
            line.VerifierId = result.VerifierId;
            line.VerifierName = result.VerifierName;
            line.StickerNumber = result.IsPassed ? result.StickerNumber : string.Empty;
            line.VerificationDocumentFormId = string.IsNullOrWhiteSpace(result.VerificationDocumentNumber) ? (int?)null : result.DocumentFormId;
            line.VerificationDocumentLinkTypeId = string.IsNullOrWhiteSpace(result.VerificationDocumentNumber) ? (int?)null : result.DocumentLinkTypeId;
            line.VerificationDocumentNumber = result.VerificationDocumentNumber;
            line.VerificationDocumentDate = result.VerificationDate;
            line.RejectionReason = result.IsPassed ? string.Empty : result.RejectionReason;
        }

        /// <summary>
        /// Single-line variant that also rebuilds the groups and reselects the line.
        /// </summary>
        private void ApplyVerificationResultToLine(PsvDocumentLine line, VerificationEditResult result)
        {
            ApplyVerificationResultCore(line, result);
            RefreshAfterLineVerificationChanged(line);
        }

        /// <summary>
        /// Clears every field that HasVerificationData inspects, so afterwards the line counts as
        /// unverified and is eligible for pass, reject or clone again.
        /// </summary>
        private static void ClearVerificationFromLineCore(PsvDocumentLine line)
        {
            if (line == null)
            {
                return;
            }

            line.IsPassed = null;
            line.VerificationPerformedOn = null;
            line.VerifierId = null;
            line.VerifierName = string.Empty;
            line.StickerNumber = string.Empty;
            line.VerificationDocumentFormId = null;
            line.VerificationDocumentLinkTypeId = null;
            line.VerificationDocumentNumber = string.Empty;
            line.VerificationDocumentDate = null;
            line.RejectionReason = string.Empty;
        }

        private void ClearVerificationFromLine(PsvDocumentLine line)
        {
            ClearVerificationFromLineCore(line);
            RefreshAfterLineVerificationChanged(line);
        }

        /// <summary>
        /// Copies the source's verification into unverified checked lines of its group. Pending
        /// targets change only in memory. When any target is saved, their distinct card ids go to
        /// SaveLineVerification on a worker thread, then the pending targets are updated and the
        /// lines are reloaded. Example: checked source, two empty lines and one verified line give
        /// two cloned, one skipped, and a note about the source.
        /// </summary>
        private void CloneSelectedLineVerificationAsync()
        {
            var sourceLine = ResolveCloneSourceLine();
            if (!CanUseLineAsCloneSource(sourceLine))
            {
                _dialogService.ShowWarning("Выберите строку-источник с заполненной поверкой. Источник можно выделить строкой или отметить единственную подходящую строку чекбоксом.");
                return;
            }

            var checkedLines = GetCheckedDocumentLines();
            if (checkedLines.Count == 0)
            {
                _dialogService.ShowWarning("Отметьте чекбоксами строки, в которые нужно склонировать поверочные данные.");
                return;
            }

            // Records whether the user also ticked the source line, only to mention in the result
            // that it was left out.
            var includedSourceSerialNumber = checkedLines.Any(delegate (PsvDocumentLine line) { return ReferenceEquals(line, sourceLine); });
            var matchingGroupLines = GetCheckedCloneTargetLines(sourceLine);
            var targetLines = matchingGroupLines
                .Where(delegate (PsvDocumentLine line) { return !HasVerificationData(line); })
                .ToList();

            var skippedWithExistingVerificationCount = matchingGroupLines.Count - targetLines.Count;

            // Nothing eligible: the outcome is reported as a warning and no service call is made.
            if (targetLines.Count == 0)
            {
                ShowCloneVerificationResult(0, skippedWithExistingVerificationCount, includedSourceSerialNumber, true);
                return;
            }

            var result = CreateVerificationResultFromLine(sourceLine);
            var pendingLines = targetLines.Where(delegate (PsvDocumentLine line) { return line.IsPendingInsert; }).ToList();
            var persistedCardIds = targetLines
                .Where(delegate (PsvDocumentLine line) { return !line.IsPendingInsert; })
                .Select(delegate (PsvDocumentLine line) { return line.CardId; })
                .Distinct()
                .ToList();

            // With only pending targets nothing is stored, so the lines are updated in place and
            // the groups rebuilt directly.
            if (persistedCardIds.Count == 0)
            {
                foreach (var pendingLine in pendingLines)
                {
                    ApplyVerificationResultCore(pendingLine, result);
                }

                RefreshAfterLineVerificationChanged(sourceLine);
                ShowCloneVerificationResult(targetLines.Count, skippedWithExistingVerificationCount, includedSourceSerialNumber, false);
                return;
            }

            // Pending lines change only after the service save succeeds. If SaveLineVerification
            // throws, ExecuteBusyOperationAsync shows the error and the pending lines keep their
            // old data.
            RunBusyOperation(async delegate
            {
                await System.Threading.Tasks.Task.Run(delegate
                {
                    _service.SaveLineVerification(persistedCardIds, result);
                });

                foreach (var pendingLine in pendingLines)
                {
                    ApplyVerificationResultCore(pendingLine, result);
                }

                // The reload takes stored values from the service and re-appends the pending lines
                // just updated.
                await ReloadSelectedDocumentLinesAsync();
                ShowCloneVerificationResult(targetLines.Count, skippedWithExistingVerificationCount, includedSourceSerialNumber, false);
            });
        }

        /// <summary>
        /// Joins the parts into one message. It is shown as a warning when the caller asks for one
        /// or nothing was cloned, and as information otherwise. Example: 0 cloned and 2 skipped
        /// gives a warning naming the 2 skipped lines.
        /// </summary>
        private void ShowCloneVerificationResult(int clonedCount, int skippedWithExistingVerificationCount, bool includedSourceSerialNumber, bool showWarning)
        {
            var messages = new List<string>();
            if (clonedCount > 0)
            {
                messages.Add(string.Format("Клонировано поверок: {0}.", clonedCount));
            }

            if (skippedWithExistingVerificationCount > 0)
            {
                messages.Add(string.Format("Пропущено строк с уже заполненной поверкой: {0}.", skippedWithExistingVerificationCount));
            }

            if (includedSourceSerialNumber)
            {
                messages.Add("Номер строки-источника пропущен.");
            }

            if (messages.Count == 0)
            {
                messages.Add("Подходящих отмеченных строк для клонирования не найдено.");
            }

            var messageText = string.Join(" ", messages.ToArray());
            if (showWarning || clonedCount == 0)
            {
                _dialogService.ShowWarning(messageText);
                return;
            }

            _dialogService.ShowInfo(messageText);
        }

        /// <summary>
        /// Entry for the pass and reject commands: it targets checked visible lines or the selected
        /// line, and the dialog opens already set to the chosen result.
        /// </summary>
        private void EditLineVerificationAsync(bool isPassed)
        {
            var targetLines = GetVerificationTargetLines();
            if (targetLines.Count == 0)
            {
                return;
            }

            EditLineVerificationCoreAsync(targetLines, isPassed);
        }

        /// <summary>
        /// Called from the view on double click. The line is selected first, even when the edit is
        /// not allowed, so the click still moves the selection.
        /// </summary>
        public void TryEditVerificationFromDoubleClick(PsvDocumentLine line)
        {
            if (line == null)
            {
                return;
            }

            SelectedDocumentLine = line;
            if (!CanEditVerificationFromDoubleClick(line))
            {
                return;
            }

            EditLineVerificationCoreAsync(new List<PsvDocumentLine> { line }, line.IsPassed.Value);
        }

        /// <summary>
        /// Loads verifiers and the document forms for the chosen result, then releases IsBusy
        /// before showing the modal dialog. The dialog is seeded from the first target line only,
        /// but its result is applied to all target lines. A load failure shows the error and opens
        /// no dialog.
        /// </summary>
        private async void EditLineVerificationCoreAsync(IReadOnlyList<PsvDocumentLine> targetLines, bool isPassed)
        {
            IReadOnlyList<DocumentFormReference> documentForms;
            IReadOnlyList<PersonReference> verifiers;

            try
            {
                IsBusy = true;
                verifiers = await Task.Run(delegate { return _service.LoadVerifiers(); });
                documentForms = await Task.Run(delegate { return _service.LoadVerificationDocumentForms(isPassed); });
            }
            catch (Exception ex)
            {
                _dialogService.ShowError(ex.Message);
                return;
            }
            finally
            {
                // IsBusy is released here in all cases, even on failure, so the commands come back
                // before the dialog opens.
                IsBusy = false;
            }

            var seed = CreateVerificationSeed(targetLines[0], isPassed, documentForms);
            var result = _dialogService.ShowVerificationDialog(seed, verifiers, documentForms);
            if (result == null)
            {
                return;
            }

            // Pending lines are updated in memory; saved lines are stored by distinct card id.
            // Each pending line's checkbox is cleared after it is updated.
            var pendingLines = targetLines.Where(delegate (PsvDocumentLine line) { return line.IsPendingInsert; }).ToList();
            var persistedCardIds = targetLines
                .Where(delegate (PsvDocumentLine line) { return !line.IsPendingInsert; })
                .Select(delegate (PsvDocumentLine line) { return line.CardId; })
                .Distinct()
                .ToList();

            if (persistedCardIds.Count == 0)
            {
                foreach (var pendingLine in pendingLines)
                {
                    ApplyVerificationResultCore(pendingLine, result);
                    pendingLine.IsBatchSelected = false;
                }

                // Only pending lines changed, so the groups are rebuilt locally and the first
                // target is reselected.
                RefreshAfterLineVerificationChanged(targetLines[0]);
                return;
            }

            RunBusyOperation(async delegate
            {
                await Task.Run(delegate
                {
                    _service.SaveLineVerification(persistedCardIds, result);
                });

                foreach (var pendingLine in pendingLines)
                {
                    ApplyVerificationResultCore(pendingLine, result);
                    pendingLine.IsBatchSelected = false;
                }

                await ReloadSelectedDocumentLinesAsync();
            });
        }

        /// <summary>
        /// Group counts depend on results, so the summaries are rebuilt. The previously selected
        /// group is found again by its key, or the first group is used. Then the view is
        /// re-filtered and the given line reselected.
        /// </summary>
        private void RefreshAfterLineVerificationChanged(PsvDocumentLine line)
        {
            var previousGroup = SelectedDocumentGroup;

            RebuildDocumentGroupSummaries(DocumentLines);
            SelectedDocumentGroup = FindMatchingGroup(previousGroup) ?? DocumentGroupSummaries.FirstOrDefault();
            RefreshDocumentLinesView();
            SelectedDocumentLine = line;
            RaiseCommandStates();
        }

        /// <summary>
        /// Clears verification on the target lines. Pending lines are cleared in memory; saved
        /// lines are reset through ResetLineVerification by distinct card id, after which the lines
        /// are reloaded.
        /// </summary>
        private void ResetSelectedLineVerificationAsync()
        {
            var targetLines = GetVerificationTargetLines();
            if (targetLines.Count == 0)
            {
                return;
            }

            var pendingLines = targetLines.Where(delegate (PsvDocumentLine line) { return line.IsPendingInsert; }).ToList();
            var persistedCardIds = targetLines
                .Where(delegate (PsvDocumentLine line) { return !line.IsPendingInsert; })
                .Select(delegate (PsvDocumentLine line) { return line.CardId; })
                .Distinct()
                .ToList();

            if (persistedCardIds.Count == 0)
            {
                foreach (var pendingLine in pendingLines)
                {
                    ClearVerificationFromLineCore(pendingLine);
                    pendingLine.IsBatchSelected = false;
                }

                RefreshAfterLineVerificationChanged(targetLines[0]);
                return;
            }

            RunBusyOperation(async delegate
            {
                await Task.Run(delegate
                {
                    _service.ResetLineVerification(persistedCardIds);
                });

                foreach (var pendingLine in pendingLines)
                {
                    ClearVerificationFromLineCore(pendingLine);
                    pendingLine.IsBatchSelected = false;
                }

                await ReloadSelectedDocumentLinesAsync();
            });
        }

        /// <summary>
        /// Asks for confirmation, then removes the selected document. A draft is removed locally
        /// without any service call. A saved document is deleted by number, its pending lines are
        /// dropped, the list reloads, and the counts of deleted EKZMKFCTVL, EKZMK and DMS rows are
        /// shown.
        /// </summary>
        private void DeleteDocumentAsync()
        {
            if (SelectedDocument == null)
            {
                return;
            }

            // The document is captured before the confirmation dialog, so the busy lambda works on
            // the document the user confirmed even if the selection later changes.
            var selectedDocument = SelectedDocument;
            if (!_dialogService.Confirm(string.Format("Удалить ПСВ \"{0}\"?", selectedDocument.DocumentNumber)))
            {
                return;
            }

            if (selectedDocument.IsDraft)
            {
                DeleteDraftDocument(selectedDocument);
                return;
            }

            RunBusyOperation(async delegate
            {
                var result = await Task.Run(delegate
                {
                    return _service.DeleteDocument(selectedDocument.DocumentNumber);
                });

                // The pending lines are dropped only after the service delete returns. A failing
                // delete keeps them.
                _pendingLinesByDocumentKey.Remove(selectedDocument.DocumentKey);
                await RefreshDocumentsCoreAsync(null, null);
                _dialogService.ShowInfo(string.Format(
                    "Удалено строк EKZMKFCTVL: {0}. Удалено строк EKZMK: {1}. Удалено связанных DMS: {2}.",
                    result.DeletedEkzMkFctvlCount,
                    result.DeletedEkzMkCount,
                    result.DeletedDmsCount));
            });
        }

        /// <summary>
        /// Removes the draft by key from the draft list and pending map, and by reference from
        /// Documents. Selecting the first remaining document then triggers its load; with none
        /// left, selection becomes null and the detail panes are cleared.
        /// </summary>
        private void DeleteDraftDocument(PsvDocumentSummary draft)
        {
            _draftDocuments.RemoveAll(delegate (PsvDocumentSummary item) { return item.DocumentKey == draft.DocumentKey; });
            _pendingLinesByDocumentKey.Remove(draft.DocumentKey);
            Documents.Remove(draft);
            DocumentsView.Refresh();
            SelectedDocument = Documents.Count > 0 ? Documents[0] : null;
            DocumentStatusText = BuildDocumentStatusText(Documents.Count);
        }

        /// <summary>
        /// Prints the selected saved document. Stored lines are reloaded from the service by number
        /// at print time, and this document's pending lines are appended after them.
        /// </summary>
        private void PrintSelectedDocumentAsync()
        {
            if (SelectedDocument == null)
            {
                return;
            }

            var selectedDocument = SelectedDocument;
            if (selectedDocument.IsDraft)
            {
                _dialogService.ShowWarning("Черновик нельзя распечатать. Сначала сохраните ПСВ.");
                return;
            }

            if (string.IsNullOrWhiteSpace(selectedDocument.DocumentNumber))
            {
                _dialogService.ShowWarning("Для печати не указан номер ПСВ.");
                return;
            }

            RunBusyOperation(async delegate
            {
                var persistedLines = await Task.Run(delegate
                {
                    return _service.LoadDocumentLines(selectedDocument.DocumentNumber);
                });

                var linesToPrint = MergeDocumentLinesForPrint(selectedDocument, persistedLines);
                if (linesToPrint.Count == 0)
                {
                    _dialogService.ShowWarning("В выбранном ПСВ нет строк для печати.");
                    return;
                }

                _printService.PrintDocument(selectedDocument, linesToPrint);
            });
        }

        /// <summary>
        /// Deletes all lines, visible or not, that belong to any checked group, or to the selected
        /// group when none is checked. Matching pending lines are removed from the shared pending
        /// list and saved ones are deleted by card id. The view is then rebuilt in one of three
        /// ways, depending on what remains.
        /// </summary>
        private void DeleteSelectedGroupsAsync()
        {
            if (SelectedDocument == null)
            {
                return;
            }

            var targetGroups = GetDeleteTargetGroups();
            if (targetGroups.Count == 0)
            {
                return;
            }

            // Targets come from DocumentLines, not from the filtered view, so a serial filter does
            // not limit a group delete.
            var targetLines = DocumentLines
                .Where(delegate (PsvDocumentLine line)
                {
                    return targetGroups.Any(delegate (PsvDocumentGroupSummary group) { return group.Matches(line); });
                })
                .ToList();

            if (targetLines.Count == 0)
            {
                _dialogService.ShowWarning("Для удаления не найдено строк выбранных групп.");
                return;
            }

            if (!_dialogService.Confirm(string.Format(
                "Удалить из ПСВ \"{0}\" групп: {1}, строк приборов: {2}?",
                SelectedDocument.DocumentNumber,
                targetGroups.Count,
                targetLines.Count)))
            {
                return;
            }

            var selectedDocument = SelectedDocument;
            var selectedDocumentKey = selectedDocument.DocumentKey;
            var selectedDocumentNumber = selectedDocument.DocumentNumber;

            RunBusyOperation(async delegate
            {
                // GetPendingLines returns the list stored in the map, so the Remove calls below
                // change the document's saved pending state directly.
                var pendingLines = GetPendingLines(selectedDocument);
                var pendingLinesToRemove = pendingLines
                    .Where(delegate (PsvDocumentLine line)
                    {
                        return line.IsPendingInsert
                            && targetGroups.Any(delegate (PsvDocumentGroupSummary group) { return group.Matches(line); });
                    })
                    .ToList();

                var persistedCardIds = targetLines
                    .Where(delegate (PsvDocumentLine line) { return !line.IsPendingInsert; })
                    .Select(delegate (PsvDocumentLine line) { return line.CardId; })
                    .Distinct()
                    .ToList();

                foreach (var pendingLine in pendingLinesToRemove)
                {
                    pendingLines.Remove(pendingLine);
                }

                var deletedPendingCount = pendingLinesToRemove.Count;
                var deletedResult = new DocumentGroupDeleteResult();
                // The service is called only when saved lines are among the targets. Otherwise the
                // default result reports zero deleted rows.
                if (persistedCardIds.Count > 0)
                {
                    deletedResult = await Task.Run(delegate
                    {
                        return _service.DeleteDocumentGroups(selectedDocumentNumber, persistedCardIds);
                    });
                }

                var remainingPendingCount = pendingLines.Count;
                // Counts saved lines before the delete minus the distinct card ids deleted.
                // Example: six saved lines all targeted gives 6 - 6 = 0, and if pending lines
                // remain the document turns back into a draft below.
                var remainingPersistedCount = DocumentLines.Count(delegate (PsvDocumentLine line) { return !line.IsPendingInsert; }) - persistedCardIds.Count;

                // A draft has no stored lines, so its summary and table are rebuilt straight from
                // the remaining pending lines without a reload.
                if (selectedDocument.IsDraft)
                {
                    UpdateDocumentSummaryFromLines(selectedDocument, pendingLines);
                    ApplyDocumentLines(pendingLines, SelectedDocumentGroup);
                    DocumentsView.Refresh();
                    DocumentStatusText = BuildDocumentStatusText(Documents.Count);
                }
                else if (remainingPersistedCount == 0 && remainingPendingCount > 0)
                {
                    if (!_draftDocuments.Any(delegate (PsvDocumentSummary draft) { return draft.DocumentKey == selectedDocumentKey; }))
                    {
                        _draftDocuments.Add(selectedDocument);
                    }

                    // From here the document behaves as a draft: it is listed from
                    // _draftDocuments, its database row with the same number is hidden, and saving
                    // passes no current number and requires a customer.
                    selectedDocument.IsDraft = true;
                    UpdateDocumentSummaryFromLines(selectedDocument, pendingLines);
                    await RefreshDocumentsCoreAsync(selectedDocumentKey, selectedDocumentNumber);
                }
                else
                {
                    await RefreshDocumentsCoreAsync(selectedDocumentKey, selectedDocumentNumber);
                }

                // Only non-zero counts are reported; when nothing was deleted at all, no message
                // appears.
                var messages = new List<string>();
                if (deletedPendingCount > 0)
                {
                    messages.Add(string.Format("Удалено черновых строк: {0}.", deletedPendingCount));
                }

                if (deletedResult.DeletedEkzMkFctvlCount > 0)
                {
                    messages.Add(string.Format("Удалено строк EKZMKFCTVL: {0}.", deletedResult.DeletedEkzMkFctvlCount));
                }

                if (deletedResult.DeletedEkzMkCount > 0)
                {
                    messages.Add(string.Format("Удалено строк EKZMK: {0}.", deletedResult.DeletedEkzMkCount));
                }

                if (deletedResult.DeletedDmsCount > 0)
                {
                    messages.Add(string.Format("Удалено связанных DMS: {0}.", deletedResult.DeletedDmsCount));
                }

                if (messages.Count > 0)
                {
                    _dialogService.ShowInfo(string.Join(" ", messages.ToArray()));
                }
            });
        }

        /// <summary>
        /// Deletes the checked visible lines, or the selected line when none is checked. The same
        /// three follow-up cases as DeleteSelectedGroupsAsync apply. Pending lines are matched by
        /// reference to the targets.
        /// </summary>
        private void DeleteSelectedLinesAsync()
        {
            if (SelectedDocument == null)
            {
                return;
            }

            var targetLines = GetDeleteTargetLines();
            if (targetLines.Count == 0)
            {
                return;
            }

            if (!_dialogService.Confirm(string.Format(
                "Удалить из ПСВ \"{0}\" строк приборов: {1}?",
                SelectedDocument.DocumentNumber,
                targetLines.Count)))
            {
                return;
            }

            var selectedDocument = SelectedDocument;
            var selectedDocumentKey = selectedDocument.DocumentKey;
            var selectedDocumentNumber = selectedDocument.DocumentNumber;

            RunBusyOperation(async delegate
            {
                var pendingLines = GetPendingLines(selectedDocument);
                // Reference equality is used because a pending line has CardId 0 and cannot be
                // told apart from other pending lines by id.
                var pendingLinesToRemove = pendingLines
                    .Where(delegate (PsvDocumentLine line)
                    {
                        return targetLines.Any(delegate (PsvDocumentLine targetLine) { return ReferenceEquals(line, targetLine); });
                    })
                    .ToList();

                var persistedCardIds = targetLines
                    .Where(delegate (PsvDocumentLine line) { return !line.IsPendingInsert; })
                    .Select(delegate (PsvDocumentLine line) { return line.CardId; })
                    .Distinct()
                    .ToList();

                foreach (var pendingLine in pendingLinesToRemove)
                {
                    pendingLines.Remove(pendingLine);
                }

                var deletedPendingCount = pendingLinesToRemove.Count;
                var deletedResult = new DocumentGroupDeleteResult();
                if (persistedCardIds.Count > 0)
                {
                    deletedResult = await Task.Run(delegate
                    {
                        return _service.DeleteDocumentGroups(selectedDocumentNumber, persistedCardIds);
                    });
                }

                var remainingPendingCount = pendingLines.Count;
                // Same arithmetic as in the group delete: saved lines before the delete minus the
                // distinct card ids removed.
                var remainingPersistedCount = DocumentLines.Count(delegate (PsvDocumentLine line) { return !line.IsPendingInsert; }) - persistedCardIds.Count;

                if (selectedDocument.IsDraft)
                {
                    UpdateDocumentSummaryFromLines(selectedDocument, pendingLines);
                    ApplyDocumentLines(pendingLines, SelectedDocumentGroup);
                    DocumentsView.Refresh();
                    DocumentStatusText = BuildDocumentStatusText(Documents.Count);
                }
                else if (remainingPersistedCount == 0 && remainingPendingCount > 0)
                {
                    if (!_draftDocuments.Any(delegate (PsvDocumentSummary draft) { return draft.DocumentKey == selectedDocumentKey; }))
                    {
                        _draftDocuments.Add(selectedDocument);
                    }

                    selectedDocument.IsDraft = true;
                    UpdateDocumentSummaryFromLines(selectedDocument, pendingLines);
                    await RefreshDocumentsCoreAsync(selectedDocumentKey, selectedDocumentNumber);
                }
                else
                {
                    await RefreshDocumentsCoreAsync(selectedDocumentKey, selectedDocumentNumber);
                }

                var messages = new List<string>();
                if (deletedPendingCount > 0)
                {
                    messages.Add(string.Format("Удалено черновых строк: {0}.", deletedPendingCount));
                }

                if (deletedResult.DeletedEkzMkFctvlCount > 0)
                {
                    messages.Add(string.Format("Удалено строк EKZMKFCTVL: {0}.", deletedResult.DeletedEkzMkFctvlCount));
                }

                if (deletedResult.DeletedEkzMkCount > 0)
                {
                    messages.Add(string.Format("Удалено строк EKZMK: {0}.", deletedResult.DeletedEkzMkCount));
                }

                if (deletedResult.DeletedDmsCount > 0)
                {
                    messages.Add(string.Format("Удалено связанных DMS: {0}.", deletedResult.DeletedDmsCount));
                }

                if (messages.Count > 0)
                {
                    _dialogService.ShowInfo(string.Join(" ", messages.ToArray()));
                }
            });
        }

        /// <summary>
        /// Case-insensitive number match among the documents currently in Documents, skipping the
        /// document whose key equals excludeDocumentKey. Database rows not loaded into the list are
        /// not seen here.
        /// </summary>
        private bool DocumentExistsInCollections(string documentNumber, string excludeDocumentKey)
        {
            return Documents.Any(delegate (PsvDocumentSummary document)
            {
                return !string.Equals(document.DocumentKey, excludeDocumentKey, StringComparison.OrdinalIgnoreCase)
                       && string.Equals(document.DocumentNumber, documentNumber, StringComparison.OrdinalIgnoreCase);
            });
        }

        /// <summary>
        /// Prints the verification document of the selected line after checking it has one. The
        /// print runs inside a busy operation so its exceptions are shown as errors, and
        /// Task.FromResult adapts the synchronous call to Func&lt;Task&gt;.
        /// </summary>
        private void PrintSelectedVerificationDocumentAsync()
        {
            var selectedLine = SelectedDocumentLine;
            if (selectedLine == null)
            {
                _dialogService.ShowWarning("Сначала выберите строку прибора.");
                return;
            }

            if (!HasPrintableVerificationDocument(selectedLine))
            {
                _dialogService.ShowWarning("Для выбранной строки не указан печатаемый документ по поверке.");
                return;
            }

            RunBusyOperation(delegate
            {
                _printService.PrintVerificationDocument(selectedLine);
                return Task.FromResult(0);
            });
        }

        /// <summary>
        /// Recounts a document's totals from its lines. Example: lines with results true, true,
        /// false and null give ItemCount 4, PassedCount 2, FailedCount 1. IssuedCount counts lines
        /// with an IssuedOn date.
        /// </summary>
        private static void UpdateDocumentSummaryFromLines(PsvDocumentSummary document, IEnumerable<PsvDocumentLine> lines)
        {
            if (document == null)
            {
                return;
            }

            var itemList = lines == null ? new List<PsvDocumentLine>() : lines.ToList();
            document.ItemCount = itemList.Count;
            document.PassedCount = itemList.Count(delegate (PsvDocumentLine line) { return line.IsPassed == true; });
            document.FailedCount = itemList.Count(delegate (PsvDocumentLine line) { return line.IsPassed == false; });
            document.IssuedCount = itemList.Count(delegate (PsvDocumentLine line) { return line.IssuedOn.HasValue; });
        }

        /// <summary>
        /// Runs one operation at a time. If another is already running, this one is dropped, not
        /// queued. Any exception is reported through ShowError with its message, and finally always
        /// clears IsBusy, even after an early return inside the operation.
        /// </summary>
        private async Task ExecuteBusyOperationAsync(Func<Task> operation)
        {
            if (IsBusy)
            {
                return;
            }

            try
            {
                IsBusy = true;
                await operation();
            }
            catch (Exception ex)
            {
                _dialogService.ShowError(ex.Message);
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Fire-and-forget wrapper for command actions. Exceptions are already handled inside
        /// ExecuteBusyOperationAsync, so nothing escapes this async void method.
        /// </summary>
        private async void RunBusyOperation(Func<Task> operation)
        {
            await ExecuteBusyOperationAsync(operation);
        }

        private bool FilterDocuments(object item)
        {
            var document = item as PsvDocumentSummary;
            if (document == null)
            {
                return false;
            }

            // A blank filter shows every document; otherwise either the number or the customer
            // name must contain the text.
            if (!string.IsNullOrWhiteSpace(DocumentFilterText))
            {
                var contains = Contains(document.DocumentNumber, DocumentFilterText) || Contains(document.CustomerName, DocumentFilterText);
                if (!contains)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// The closed list's text carries the current year from DateTime.Today. The open list shows
        /// only the count.
        /// </summary>
        private string BuildDocumentStatusText(int count)
        {
            if (ShowClosedDocuments)
            {
                return string.Format("Закрытых ПСВ за {0:yyyy}: {1}.", DateTime.Today, count);
            }

            return string.Format("Открытых ПСВ: {0}.", count);
        }

        /// <summary>
        /// A line is shown only when a group is selected, the line belongs to it, and the serial
        /// number contains any non-blank filter text.
        /// </summary>
        private bool FilterDocumentLines(object item)
        {
            var line = item as PsvDocumentLine;
            if (line == null || SelectedDocumentGroup == null)
            {
                return false;
            }

            if (!SelectedDocumentGroup.Matches(line))
            {
                return false;
            }

            if (string.IsNullOrWhiteSpace(GroupDetailFilterText))
            {
                return true;
            }

            return Contains(line.SerialNumber, GroupDetailFilterText);
        }

        /// <summary>
        /// Group summaries are recreated on every rebuild, so a previous group is found again by
        /// its type, range and registry key rather than by reference.
        /// </summary>
        private PsvDocumentGroupSummary FindMatchingGroup(PsvDocumentGroupSummary group)
        {
            if (group == null)
            {
                return null;
            }

            return DocumentGroupSummaries.FirstOrDefault(delegate (PsvDocumentGroupSummary current)
            {
                return AreSameGroup(current, group);
            });
        }

        private static bool AreSameGroup(PsvDocumentGroupSummary left, PsvDocumentGroupSummary right)
        {
            return left != null
                   && right != null
                   && string.Equals(left.InstrumentType ?? string.Empty, right.InstrumentType ?? string.Empty, StringComparison.OrdinalIgnoreCase)
                   && string.Equals(left.RangeText ?? string.Empty, right.RangeText ?? string.Empty, StringComparison.OrdinalIgnoreCase)
                   && string.Equals(left.RegistryNumber ?? string.Empty, right.RegistryNumber ?? string.Empty, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Copies the selected document into the header fields, or clears them. Setting
        /// SelectedCustomerId here runs ApplySelectedCustomer, which changes only drafts.
        /// </summary>
        private void FillHeaderFromSelection()
        {
            if (SelectedDocument == null)
            {
                ClearHeader();
                return;
            }

            DocumentNumberEditor = SelectedDocument.DocumentNumber;
            HeaderReceivedOn = SelectedDocument.AcceptedOn;
            HeaderIssuedOn = SelectedDocument.IssuedOn;
            HeaderDepartmentName = SelectedDocument.DepartmentName;
            SelectedCustomerId = SelectedDocument.CustomerId;
        }

        /// <summary>
        /// Returns the stored list when one exists, so callers that add or remove items change the
        /// map. Otherwise it returns a new empty list that is not stored, and changes to it are
        /// lost.
        /// </summary>
        private List<PsvDocumentLine> GetPendingLines(PsvDocumentSummary document)
        {
            if (document == null)
            {
                return new List<PsvDocumentLine>();
            }

            List<PsvDocumentLine> lines;
            return _pendingLinesByDocumentKey.TryGetValue(document.DocumentKey, out lines) ? lines : new List<PsvDocumentLine>();
        }

        /// <summary>
        /// Stored lines come first, then pending ones, the same order as
        /// ReloadSelectedDocumentLinesAsync.
        /// </summary>
        private List<PsvDocumentLine> MergeDocumentLinesForPrint(PsvDocumentSummary document, IEnumerable<PsvDocumentLine> persistedLines)
        {
            var mergedLines = new List<PsvDocumentLine>();
            if (persistedLines != null)
            {
                mergedLines.AddRange(persistedLines);
            }

            mergedLines.AddRange(GetPendingLines(document));
            return mergedLines;
        }

        /// <summary>
        /// Captures the header values for printing before the save runs. SaveDocumentAsync later
        /// replaces DocumentNumber with the number the service returns. IsDraft is false because
        /// the copy stands for the saved document.
        /// </summary>
        private PsvDocumentSummary CreateSavedDocumentSummaryForPrint(PsvDocumentSummary source, DocumentEditorResult request)
        {
            return new PsvDocumentSummary
            {
                DocumentKey = source == null ? null : source.DocumentKey,
                DocumentNumber = request == null ? string.Empty : request.DocumentNumber,
                AcceptedOn = request == null ? (DateTime?)null : request.AcceptedOn,
                IssuedOn = request == null ? (DateTime?)null : request.IssuedOn,
                CustomerId = request == null ? (int?)null : request.CustomerId,
                CustomerName = ResolveCustomerNameForPrint(source, request),
                DepartmentName = source == null ? string.Empty : source.DepartmentName,
                IsDraft = false
            };
        }

        /// <summary>
        /// Prefers the name already on the document, then the name of the requested customer from
        /// Customers, then empty.
        /// </summary>
        private string ResolveCustomerNameForPrint(PsvDocumentSummary source, DocumentEditorResult request)
        {
            if (source != null && !string.IsNullOrWhiteSpace(source.CustomerName))
            {
                return source.CustomerName;
            }

            if (request != null && request.CustomerId.HasValue)
            {
                var selectedCustomer = Customers.FirstOrDefault(delegate (CustomerReference item)
                {
                    return item.CustomerId == request.CustomerId.Value;
                });

                if (selectedCustomer != null)
                {
                    return selectedCustomer.CustomerName;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Advances past every document whose acceptance date is the same or later, with null
        /// treated as DateTime.MinValue. In a list ordered newest first the draft lands after its
        /// same-day documents. Example: dates 10, 10, 8 and a draft dated 10 give index 2.
        /// </summary>
        private void InsertDraftIntoCollection(PsvDocumentSummary draft)
        {
            var index = 0;
            while (index < Documents.Count
                   && (Documents[index].AcceptedOn ?? DateTime.MinValue) >= (draft.AcceptedOn ?? DateTime.MinValue))
            {
                index++;
            }

            Documents.Insert(index, draft);
        }

        /// <summary>
        /// Loads customers on a worker thread, then replaces the collection on the calling context
        /// so bound lists update.
        /// </summary>
        private async Task LoadCustomersCoreAsync()
        {
            var customers = await Task.Run(delegate { return _service.LoadCustomers(); });
            ClearCollections(Customers);
            foreach (var customer in customers)
            {
                Customers.Add(customer);
            }
        }

        /// <summary>
        /// Async void entry used by setters and after additions. It handles its own errors because
        /// it does not run inside ExecuteBusyOperationAsync and does not set IsBusy.
        /// </summary>
        private async void LoadSelectedDocumentAsync()
        {
            if (SelectedDocument == null)
            {
                ClearDocumentLines();
                ClearDocumentGroups();
                SelectedDocumentGroup = null;
                SelectedDocumentLine = null;
                LineStatusText = "Документ не выбран.";
                return;
            }

            try
            {
                await ReloadSelectedDocumentLinesAsync();
            }
            catch (Exception ex)
            {
                _dialogService.ShowError(ex.Message);
            }
        }

        /// <summary>
        /// A draft shows only its pending lines. A saved document loads its stored lines from the
        /// service on a worker thread and appends its pending lines. The selected group and line
        /// are restored afterwards by ApplyDocumentLines.
        /// </summary>
        private async Task ReloadSelectedDocumentLinesAsync()
        {
            if (SelectedDocument == null)
            {
                ClearDocumentLines();
                ClearDocumentGroups();
                SelectedDocumentGroup = null;
                SelectedDocumentLine = null;
                return;
            }

            if (SelectedDocument.IsDraft)
            {
                // Drafts have nothing stored, so no service call is made and the pending list is
                // shown directly.
                ApplyDocumentLines(GetPendingLines(SelectedDocument), SelectedDocumentGroup);
                return;
            }

            LineStatusText = "Загрузка строк документа...";
            var previousGroup = SelectedDocumentGroup;
            var loadingDocument = SelectedDocument;
            var documentNumber = SelectedDocument.DocumentNumber;
            var persistedLines = await Task.Run(delegate
            {
                return _service.LoadDocumentLines(documentNumber);
            });

            // A selection change during the load starts its own load, so this result is dropped.
            if (!ReferenceEquals(loadingDocument, SelectedDocument))
            {
                return;
            }

            // Pending lines are appended after stored ones, so unsaved additions appear at the end
            // of their group.
            var mergedLines = persistedLines.Concat(GetPendingLines(loadingDocument)).ToList();
            ApplyDocumentLines(mergedLines, previousGroup);
        }

        /// <summary>
        /// Opens the picker for the customer's instruments. A customer is required because the
        /// service loads instruments by customer id.
        /// </summary>
        private void OpenInstrumentPickerAsync()
        {
            if (SelectedDocument == null)
            {
                return;
            }

            if (!SelectedDocument.CustomerId.HasValue)
            {
                _dialogService.ShowWarning("Сначала выберите заказчика в ПСВ.");
                return;
            }

            OpenInstrumentPickerCoreAsync(SelectedDocument.CustomerId.Value, SelectedDocument.CustomerName);
        }

        /// <summary>
        /// Loads instruments under IsBusy and releases busy before the modal picker opens. An empty
        /// or cancelled selection adds nothing.
        /// </summary>
        private async void OpenInstrumentPickerCoreAsync(int customerId, string customerName)
        {
            IReadOnlyList<AvailableInstrumentItem> instruments;

            try
            {
                IsBusy = true;
                instruments = await Task.Run(delegate { return _service.LoadCustomerInstruments(customerId); });
            }
            catch (Exception ex)
            {
                _dialogService.ShowError(ex.Message);
                return;
            }
            finally
            {
                IsBusy = false;
            }

            var selectedItems = _dialogService.ShowInstrumentPickerDialog(customerName, instruments);
            if (selectedItems == null || selectedItems.Count == 0)
            {
                return;
            }

            AddSelectedInstruments(selectedItems);
        }

        /// <summary>
        /// Opens the type picker, which adds one line identified by type size and a typed serial
        /// number. A customer is required here too.
        /// </summary>
        private void OpenInstrumentTypePickerAsync()
        {
            if (SelectedDocument == null)
            {
                return;
            }

            if (!SelectedDocument.CustomerId.HasValue)
            {
                _dialogService.ShowWarning("Сначала выберите заказчика в ПСВ.");
                return;
            }

            OpenInstrumentTypePickerCoreAsync(SelectedDocument.CustomerName);
        }

        /// <summary>
        /// Loads all instrument types on a worker thread. A result without a type item is treated
        /// as cancelled.
        /// </summary>
        private async void OpenInstrumentTypePickerCoreAsync(string customerName)
        {
            IReadOnlyList<AvailableInstrumentItem> instrumentTypes;

            try
            {
                IsBusy = true;
                instrumentTypes = await Task.Run(delegate { return _service.LoadInstrumentTypes(); });
            }
            catch (Exception ex)
            {
                _dialogService.ShowError(ex.Message);
                return;
            }
            finally
            {
                IsBusy = false;
            }

            var result = _dialogService.ShowInstrumentTypeDialog(customerName, instrumentTypes);
            if (result == null || result.TypeItem == null)
            {
                return;
            }

            AddSelectedTypeInstrument(result);
        }

        /// <summary>
        /// Adds picked instruments as pending lines of the selected document. Each item is skipped
        /// for a conflict with another open document, for having no template, or for a duplicate
        /// key, checked in that order. Example: five items with one conflict, one without template,
        /// one already present and two new add 2. The message is informational because something
        /// was added.
        /// </summary>
        private void AddSelectedInstruments(IReadOnlyList<AvailableInstrumentItem> selectedItems)
        {
            if (SelectedDocument == null)
            {
                return;
            }

            List<PsvDocumentLine> pendingLines;
            // The pending list is created and stored on first use, so later adds and saves find it
            // under the same key.
            if (!_pendingLinesByDocumentKey.TryGetValue(SelectedDocument.DocumentKey, out pendingLines))
            {
                pendingLines = new List<PsvDocumentLine>();
                _pendingLinesByDocumentKey[SelectedDocument.DocumentKey] = pendingLines;
            }

            var candidateLines = (selectedItems ?? Enumerable.Empty<AvailableInstrumentItem>())
                .Where(delegate (AvailableInstrumentItem item) { return item != null; })
                .Select(CreatePendingLine)
                .ToList();

            List<OpenDocumentConflictInfo> openDocumentConflicts;
            try
            {
                // Conflicts are checked for the whole batch at once. A service error stops the
                // addition before anything is added.
                openDocumentConflicts = FindOpenDocumentConflicts(candidateLines);
            }
            catch (Exception ex)
            {
                _dialogService.ShowError(ex.Message);
                return;
            }

            var conflictKeys = new HashSet<string>(
                openDocumentConflicts.Select(delegate (OpenDocumentConflictInfo conflict) { return conflict.OpenDocumentConflictKey; }),
                StringComparer.OrdinalIgnoreCase);

            // Starts from every line already shown, saved or pending. Keys are added as items are
            // accepted, so two identical picks in one batch add only one line.
            var existingKeys = new HashSet<string>(
                DocumentLines.Select(delegate (PsvDocumentLine line) { return line.DuplicateKey; }),
                StringComparer.OrdinalIgnoreCase);

            var addedCount = 0;
            var skippedDuplicateCount = 0;
            var skippedOpenDocumentCount = 0;
            var skippedWithoutTemplateCount = 0;
            foreach (var item in selectedItems)
            {
                if (item == null)
                {
                    continue;
                }

                // The conflict test comes before the template test, so an item failing both counts
                // as a conflict.
                if (conflictKeys.Contains(PsvDocumentLine.BuildOpenDocumentConflictKey(item.TypeSizeId, item.SerialNumber)))
                {
                    skippedOpenDocumentCount++;
                    continue;
                }

                if (!item.HasTemplate)
                {
                    skippedWithoutTemplateCount++;
                    continue;
                }

                var duplicateKey = PsvDocumentLine.BuildDuplicateKey(item.InstrumentType, item.RangeText, item.RegistryNumber, item.SerialNumber);

                if (existingKeys.Contains(duplicateKey))
                {
                    skippedDuplicateCount++;
                    continue;
                }

                pendingLines.Add(CreatePendingLine(item));
                existingKeys.Add(duplicateKey);
                addedCount++;
            }

            // A draft's count is kept in step here; a saved document's summary is refreshed with
            // the list on its next reload.
            if (SelectedDocument.IsDraft)
            {
                SelectedDocument.ItemCount = pendingLines.Count;
            }

            // Reloads the table: a draft shows the updated pending list, and a saved document is
            // reloaded from the service with the pending lines appended.
            LoadSelectedDocumentAsync();

            var messages = new List<string>();
            if (addedCount > 0)
            {
                messages.Add(string.Format("Добавлено приборов: {0}.", addedCount));
            }

            if (skippedDuplicateCount > 0)
            {
                messages.Add(string.Format("Исключено дублей: {0}.", skippedDuplicateCount));
            }

            if (skippedWithoutTemplateCount > 0)
            {
                messages.Add(string.Format("Пропущено без источника данных для EKZMK: {0}.", skippedWithoutTemplateCount));
            }

            if (skippedOpenDocumentCount > 0)
            {
                messages.Add(string.Format("Пропущено из-за других открытых ПСВ: {0}.", skippedOpenDocumentCount));
                messages.Add(BuildOpenDocumentConflictMessage(openDocumentConflicts));
            }

            if (messages.Count > 0)
            {
                var messageText = string.Join(" ", messages.ToArray());
                // A warning is used only when nothing was added and conflicts were among the
                // reasons; every other outcome is shown as information.
                if (addedCount == 0 && skippedOpenDocumentCount > 0)
                {
                    _dialogService.ShowWarning(messageText);
                }
                else
                {
                    _dialogService.ShowInfo(messageText);
                }
            }

            RaiseCommandStates();
            // The customer becomes locked once pending lines exist, so its editability is
            // re-announced.
            OnPropertyChanged("IsCustomerEditable");
        }

        /// <summary>
        /// Adds one line by type and serial number. It requires a serial number and a template,
        /// rejects any open-document conflict, and rejects a duplicate of a line already in the
        /// table. Every check that fails shows a warning and adds nothing.
        /// </summary>
        private void AddSelectedTypeInstrument(InstrumentTypeSelectionResult result)
        {
            if (SelectedDocument == null || result == null || result.TypeItem == null)
            {
                return;
            }

            List<PsvDocumentLine> pendingLines;
            if (!_pendingLinesByDocumentKey.TryGetValue(SelectedDocument.DocumentKey, out pendingLines))
            {
                pendingLines = new List<PsvDocumentLine>();
                _pendingLinesByDocumentKey[SelectedDocument.DocumentKey] = pendingLines;
            }

            var serialNumber = string.IsNullOrWhiteSpace(result.SerialNumber) ? string.Empty : result.SerialNumber.Trim();
            if (string.IsNullOrWhiteSpace(serialNumber))
            {
                _dialogService.ShowWarning("Введите заводской номер.");
                return;
            }

            if (!result.TypeItem.HasTemplate)
            {
                _dialogService.ShowWarning("Выбранный тип нельзя добавить: для него не найден шаблон EKZMK, период из TPRMCP или регистрационный период TIPS.");
                return;
            }

            var candidateLine = CreatePendingTypeLine(result.TypeItem, serialNumber);
            List<OpenDocumentConflictInfo> openDocumentConflicts;
            try
            {
                openDocumentConflicts = FindOpenDocumentConflicts(new List<PsvDocumentLine> { candidateLine });
            }
            catch (Exception ex)
            {
                _dialogService.ShowError(ex.Message);
                return;
            }

            // Unlike the batch picker, any conflict blocks the single addition outright and shows
            // the conflict details.
            if (openDocumentConflicts.Count > 0)
            {
                _dialogService.ShowWarning(BuildOpenDocumentConflictMessage(openDocumentConflicts));
                return;
            }

            var duplicateKey = PsvDocumentLine.BuildDuplicateKey(
                result.TypeItem.InstrumentType,
                result.TypeItem.RangeText,
                result.TypeItem.RegistryNumber,
                serialNumber);

            var alreadyExists = DocumentLines.Any(delegate (PsvDocumentLine line)
            {
                return string.Equals(line.DuplicateKey, duplicateKey, StringComparison.OrdinalIgnoreCase);
            });

            if (alreadyExists)
            {
                _dialogService.ShowWarning("Такой прибор уже есть в ПСВ.");
                return;
            }

            pendingLines.Add(candidateLine);
            if (SelectedDocument.IsDraft)
            {
                SelectedDocument.ItemCount = pendingLines.Count;
            }

            LoadSelectedDocumentAsync();
            _dialogService.ShowInfo("Прибор по типу добавлен в ПСВ.");
            RaiseCommandStates();
            OnPropertyChanged("IsCustomerEditable");
        }

        /// <summary>
        /// Replaces the table contents and restores selection. Each line is subscribed before it is
        /// added, the groups are rebuilt, and the previous group is found again by key or the first
        /// group is taken. The previous line is found again by card id for saved lines or by
        /// duplicate key for pending ones. Then the count, view and command guards are updated.
        /// </summary>
        private void ApplyDocumentLines(IEnumerable<PsvDocumentLine> lines, PsvDocumentGroupSummary previousGroup)
        {
            // The line is captured before clearing, because clearing and the group change would
            // otherwise make the old selection unrecoverable.
            var previousLine = SelectedDocumentLine;

            ClearDocumentLines();

            foreach (var line in lines)
            {
                SubscribeToDocumentLine(line);
                DocumentLines.Add(line);
            }

            RebuildDocumentGroupSummaries(DocumentLines);
            SelectedDocumentGroup = FindMatchingGroup(previousGroup) ?? DocumentGroupSummaries.FirstOrDefault();
            SelectedDocumentLine = previousLine == null
                ? null
                : DocumentLines.FirstOrDefault(delegate (PsvDocumentLine line)
                {
                    // Example: a previously selected line with CardId 42 reselects the reloaded
                    // line with CardId 42. A pending line has CardId 0 and is matched to a pending
                    // line with the same duplicate key instead.
                    if (previousLine.CardId > 0 && line.CardId > 0)
                    {
                        return line.CardId == previousLine.CardId;
                    }

                    return line.IsPendingInsert
                           && previousLine.IsPendingInsert
                           && string.Equals(line.DuplicateKey, previousLine.DuplicateKey, StringComparison.OrdinalIgnoreCase);
                });
            HeaderInstrumentCount = DocumentLines.Count;
            RefreshDocumentLinesView();
            RaiseCommandStates();
        }

        /// <summary>
        /// Every command is created as a RelayCommand in the constructor, so these casts hold. Each
        /// call makes the bound controls re-query that command's guard.
        /// </summary>
        private void RaiseCommandStates()
        {
            ((RelayCommand)AddDocumentCommand).RaiseCanExecuteChanged();
            ((RelayCommand)CloneLineVerificationCommand).RaiseCanExecuteChanged();
            ((RelayCommand)DeleteDocumentCommand).RaiseCanExecuteChanged();
            ((RelayCommand)DeleteSelectedLinesCommand).RaiseCanExecuteChanged();
            ((RelayCommand)DeleteSelectedGroupsCommand).RaiseCanExecuteChanged();
            ((RelayCommand)MarkLinePassedCommand).RaiseCanExecuteChanged();
            ((RelayCommand)MarkLineRejectedCommand).RaiseCanExecuteChanged();
            ((RelayCommand)OpenInstrumentPickerCommand).RaiseCanExecuteChanged();
            ((RelayCommand)OpenInstrumentTypePickerCommand).RaiseCanExecuteChanged();
            ((RelayCommand)PrintDocumentCommand).RaiseCanExecuteChanged();
            ((RelayCommand)PrintVerificationDocumentCommand).RaiseCanExecuteChanged();
            ((RelayCommand)RefreshDocumentsCommand).RaiseCanExecuteChanged();
            ((RelayCommand)ResetLineVerificationCommand).RaiseCanExecuteChanged();
            ((RelayCommand)SaveDocumentHeaderCommand).RaiseCanExecuteChanged();
        }

        private void RebuildDocumentGroupSummaries(IEnumerable<PsvDocumentLine> lines)
        {
            // Checked groups are copied before ClearDocumentGroups. The new summaries are built
            // lazily in the loop below, after the old list is empty, and take their checkbox state
            // from this copy.
            var checkedGroups = DocumentGroupSummaries
                .Where(delegate (PsvDocumentGroupSummary group) { return group.IsBatchSelected; })
                .ToList();

            ClearDocumentGroups();

            // Groups lines by type, range and registry number with nulls as empty, sorted by type,
            // then registry number, then range. Example: a group with results true, false and null
            // gets InVerificationCount 1, VerifiedCount 2, GoodCount 1 and RejectedCount 1.
            var groupSummaries = lines
                .GroupBy(delegate (PsvDocumentLine line)
                {
                    return new
                    {
                        InstrumentType = line.InstrumentType ?? string.Empty,
                        RangeText = line.RangeText ?? string.Empty,
                        RegistryNumber = line.RegistryNumber ?? string.Empty
                    };
                })
                .OrderBy(group => group.Key.InstrumentType)
                .ThenBy(group => group.Key.RegistryNumber)
                .ThenBy(group => group.Key.RangeText)
                .Select(group =>
                {
                    return new PsvDocumentGroupSummary
                    {
                        InstrumentType = group.Key.InstrumentType,
                        RangeText = group.Key.RangeText,
                        RegistryNumber = group.Key.RegistryNumber,
                        IsBatchSelected = checkedGroups.Any(delegate (PsvDocumentGroupSummary previous)
                        {
                            return string.Equals(previous.InstrumentType ?? string.Empty, group.Key.InstrumentType, StringComparison.OrdinalIgnoreCase)
                                   && string.Equals(previous.RangeText ?? string.Empty, group.Key.RangeText, StringComparison.OrdinalIgnoreCase)
                                   && string.Equals(previous.RegistryNumber ?? string.Empty, group.Key.RegistryNumber, StringComparison.OrdinalIgnoreCase);
                        }),
                        InVerificationCount = group.Count(delegate (PsvDocumentLine line) { return !line.IsPassed.HasValue; }),
                        VerifiedCount = group.Count(delegate (PsvDocumentLine line) { return line.IsPassed.HasValue; }),
                        GoodCount = group.Count(delegate (PsvDocumentLine line) { return line.IsPassed == true; }),
                        RejectedCount = group.Count(delegate (PsvDocumentLine line) { return line.IsPassed == false; })
                    };
                });

            foreach (var groupSummary in groupSummaries)
            {
                SubscribeToDocumentGroup(groupSummary);
                DocumentGroupSummaries.Add(groupSummary);
            }
        }

        /// <summary>
        /// Re-filters the detail view, then updates the counts and command guards that depend on
        /// what is visible.
        /// </summary>
        private void RefreshDocumentLinesView()
        {
            DocumentLinesView.Refresh();
            UpdateLineStatus();
            RaiseCommandStates();
        }

        /// <summary>
        /// Fire-and-forget reload. The optional key and number choose which document to select
        /// afterwards; without them, the current selection is kept.
        /// </summary>
        private void RefreshDocumentsAsync(string documentKeyToSelect = null, string documentNumberToSelect = null)
        {
            RunBusyOperation(delegate { return RefreshDocumentsCoreAsync(documentKeyToSelect, documentNumberToSelect); });
        }

        /// <summary>
        /// Reloads the list for the open or closed mode. Drafts come first in the open list only,
        /// ordered newest first, and database rows whose number matches a draft are skipped.
        /// Selection returns to the requested or current document, matched by key and then by
        /// number, or falls back to the first document.
        /// </summary>
        private async Task RefreshDocumentsCoreAsync(string documentKeyToSelect, string documentNumberToSelect)
        {
            DocumentStatusText = "Загрузка списка ПСВ...";

            var databaseDocuments = await Task.Run(delegate
            {
                return _service.LoadDocuments(ShowClosedDocuments);
            });

            // The key and number are captured before Documents is cleared, because clearing may
            // change SelectedDocument through the bound view.
            var currentDocumentKey = documentKeyToSelect ?? (SelectedDocument == null ? null : SelectedDocument.DocumentKey);
            var currentDocumentNumber = documentNumberToSelect ?? (SelectedDocument == null ? null : SelectedDocument.DocumentNumber);

            ClearCollections(Documents);
            foreach (var draft in _draftDocuments
                .Where(delegate (PsvDocumentSummary item) { return !ShowClosedDocuments; })
                .OrderByDescending(delegate (PsvDocumentSummary item) { return item.AcceptedOn ?? DateTime.MinValue; }))
            {
                Documents.Add(draft);
            }

            foreach (var document in databaseDocuments)
            {
                if (_draftDocuments.Any(delegate (PsvDocumentSummary draft)
                {
                    return string.Equals(draft.DocumentNumber, document.DocumentNumber, StringComparison.OrdinalIgnoreCase);
                }))
                {
                    continue;
                }

                Documents.Add(document);
            }

            DocumentsView.Refresh();
            // A key match wins, otherwise a number match. Saved documents reload as new objects,
            // so the number is what finds them again.
            SelectedDocument = Documents.FirstOrDefault(delegate (PsvDocumentSummary document)
            {
                if (!string.IsNullOrWhiteSpace(currentDocumentKey) && string.Equals(document.DocumentKey, currentDocumentKey, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }

                return !string.IsNullOrWhiteSpace(currentDocumentNumber) && string.Equals(document.DocumentNumber, currentDocumentNumber, StringComparison.OrdinalIgnoreCase);
            });

            if (SelectedDocument == null && Documents.Count > 0)
            {
                SelectedDocument = Documents[0];
            }

            DocumentStatusText = BuildDocumentStatusText(Documents.Count);
        }

        /// <summary>
        /// Validates and saves the selected document in one busy operation. The checks run in
        /// order: selection, received date, number, customer for a draft, number uniqueness, at
        /// least one usable line for a draft, and pending conflicts. Each failed check returns with
        /// a warning and busy is cleared. On success the pending lines and the draft entry are
        /// dropped, the counts are shown, a newly closed document may be printed, and the list
        /// reloads.
        /// </summary>
        private void SaveDocumentAsync()
        {
            RunBusyOperation(async delegate
            {
                if (SelectedDocument == null)
                {
                    _dialogService.ShowWarning("Сначала выберите документ.");
                    return;
                }

                var selectedDocument = SelectedDocument;
                if (!HeaderReceivedOn.HasValue)
                {
                    _dialogService.ShowWarning("Укажите дату приемки.");
                    return;
                }

                if (string.IsNullOrWhiteSpace(DocumentNumberEditor))
                {
                    _dialogService.ShowWarning("Введите номер ПСВ.");
                    return;
                }

                if (selectedDocument.IsDraft && !SelectedCustomerId.HasValue)
                {
                    _dialogService.ShowWarning("Для новой ПСВ сначала выберите заказчика.");
                    return;
                }

                // Uniqueness is checked among the loaded documents, excluding this one by key, and
                // through the service, excluding this document's stored number. This service call
                // runs on the calling thread.
                if (DocumentExistsInCollections(DocumentNumberEditor.Trim(), selectedDocument.DocumentKey)
                    || _service.DocumentNumberExists(DocumentNumberEditor.Trim(), selectedDocument.IsDraft ? null : selectedDocument.DocumentNumber))
                {
                    _dialogService.ShowWarning("ПСВ с таким номером уже существует.");
                    return;
                }

                // A pending line is kept when it has an instrument id, or a type size together
                // with a serial number. Any other pending line is left out of the request.
                var pendingLines = GetPendingLines(selectedDocument)
                    .Where(delegate (PsvDocumentLine line)
                    {
                        return line != null
                               && (line.InstrumentId > 0 || (line.TypeSizeId > 0 && !string.IsNullOrWhiteSpace(line.SerialNumber)));
                    })
                    .ToList();

                if (selectedDocument.IsDraft && pendingLines.Count == 0)
                {
                    _dialogService.ShowWarning("Черновик нельзя сохранить без строк EKZMK.");
                    return;
                }

                // Only other documents' in-memory pending lines are checked here; database
                // conflicts were checked when the lines were added.
                var openDocumentConflicts = FindPendingOpenDocumentConflicts(selectedDocument, pendingLines);
                if (openDocumentConflicts.Count > 0)
                {
                    _dialogService.ShowWarning(BuildOpenDocumentConflictMessage(openDocumentConflicts));
                    return;
                }

                var request = new DocumentEditorResult
                {
                    DocumentNumber = DocumentNumberEditor.Trim(),
                    AcceptedOn = HeaderReceivedOn.Value,
                    IssuedOn = HeaderIssuedOn,
                    CustomerId = selectedDocument.CustomerId ?? SelectedCustomerId
                };

                var currentDocumentNumber = selectedDocument.IsDraft ? null : selectedDocument.DocumentNumber;
                var documentKey = selectedDocument.DocumentKey;
                var wasDraft = selectedDocument.IsDraft;
                // Closing means the document had no issue date before and the header now supplies
                // one. Example: IssuedOn null with HeaderIssuedOn set gives true; re-saving an
                // already closed document is blocked earlier by CanSaveDocument.
                var closingNow = !selectedDocument.IssuedOn.HasValue && request.IssuedOn.HasValue;
                var printDocument = closingNow ? CreateSavedDocumentSummaryForPrint(selectedDocument, request) : null;
                var result = await Task.Run(delegate
                {
                    return _service.SaveDocument(currentDocumentNumber, request, pendingLines);
                });

                // This runs only after SaveDocument returns. If it throws, the pending lines and
                // the draft stay in memory and the error is shown.
                _pendingLinesByDocumentKey.Remove(documentKey);
                if (wasDraft)
                {
                    _draftDocuments.RemoveAll(delegate (PsvDocumentSummary draft) { return draft.DocumentKey == documentKey; });
                }

                var messages = new List<string>();
                messages.Add(string.Format("Обновлено строк EKZMK: {0}.", result.UpdatedEkzMkCount));
                messages.Add(string.Format("Добавлено строк EKZMK: {0}.", result.InsertedEkzMkCount));

                if (result.SkippedDuplicateCount > 0)
                {
                    messages.Add(string.Format("Исключено дублей: {0}.", result.SkippedDuplicateCount));
                }

                if (result.SkippedWithoutTemplateCount > 0)
                {
                    messages.Add(string.Format("Пропущено без источника данных для EKZMK: {0}.", result.SkippedWithoutTemplateCount));
                }

                var messageText = string.Join(" ", messages.ToArray());

                // On closing, the counts are folded into the print prompt instead of a separate
                // information dialog.
                if (closingNow)
                {
                    var prompt = messageText + " ПСВ закрыта. Распечатать приемо-сдаточную ведомость?";
                    if (_dialogService.Confirm(prompt))
                    {
                        var printLines = await Task.Run(delegate
                        {
                            // Print lines are reloaded by the number the service returned, so the
                            // printout holds the stored rows.
                            return _service.LoadDocumentLines(result.DocumentNumber);
                        });

                        if (printDocument != null)
                        {
                            printDocument.DocumentNumber = result.DocumentNumber;
                            _printService.PrintDocument(printDocument, printLines.ToList());
                        }
                    }
                }
                else
                {
                    _dialogService.ShowInfo(messageText);
                }

                // After closing, no number is passed, so selection falls back to the key or number
                // of the document selected before, and then to the first listed document.
                await RefreshDocumentsCoreAsync(null, closingNow ? null : result.DocumentNumber);
            });
        }

        /// <summary>
        /// Sets the detail count and status line. It returns early for no document, no groups or no
        /// selected group. Otherwise it counts lines in the group, lines also passing the serial
        /// filter, and pending lines. Example: eight lines in the group, three matching the filter
        /// and two pending in the document give 8, 3 and 2.
        /// </summary>
        private void UpdateLineStatus()
        {
            if (SelectedDocument == null)
            {
                DetailTableCountText = "Приборов в таблице: 0.";
                LineStatusText = "Документ не выбран.";
                return;
            }

            if (DocumentGroupSummaries.Count == 0)
            {
                DetailTableCountText = "Приборов в таблице: 0.";
                LineStatusText = SelectedDocument.IsDraft
                    ? "Черновик пуст. Добавьте приборы через контекстное меню таблицы групп."
                    : "В документе нет групп приборов.";
                return;
            }

            if (SelectedDocumentGroup == null)
            {
                DetailTableCountText = "Приборов в таблице: 0.";
                LineStatusText = string.Format(
                    "Групп: {0}. Выберите группу.",
                    DocumentGroupSummaries.Count);
                return;
            }

            var detailInGroupCount = DocumentLines.Count(delegate (PsvDocumentLine line)
            {
                return SelectedDocumentGroup.Matches(line);
            });
            var detailFilteredCount = DocumentLines.Count(delegate (PsvDocumentLine line)
            {
                return SelectedDocumentGroup.Matches(line)
                       && (string.IsNullOrWhiteSpace(GroupDetailFilterText) || Contains(line.SerialNumber, GroupDetailFilterText));
            });
            // The pending count covers the whole document, not just the selected group.
            var pendingCount = DocumentLines.Count(delegate (PsvDocumentLine line) { return line.IsPendingInsert; });
            DetailTableCountText = string.Format(
                "Приборов в таблице: {0}.",
                detailFilteredCount);
            LineStatusText = string.Format(
                "Групп: {0}. Приборов в выбранной группе: {1}. Отображено по фильтру: {2}. Не сохранено строк: {3}.",
                DocumentGroupSummaries.Count,
                detailInGroupCount,
                detailFilteredCount,
                pendingCount);
        }
    }
}
