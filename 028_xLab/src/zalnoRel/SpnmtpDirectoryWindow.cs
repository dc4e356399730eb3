/*
 * Provides a WPF directory window over a list of entries, each with an id, a name and a special
 * name, together with the modal edit dialog for one entry. The window builds its view model with a
 * data service and a dialog service, and starts the first load when Loaded fires. The list view
 * model keeps an observable collection behind a filtered default view. Its commands open the edit
 * dialog, run the service call on a background thread, reload the whole list and reselect the
 * affected row, and IsBusy disables every command while that work runs. The edit view model trims
 * and validates input, checks the name against the list snapshot it was given, and closes its
 * window through an event that sets DialogResult.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;

namespace ZALNOREL
{
    public partial class SpnmtpDirectoryWindow : Window
    {
        private readonly SpnmtpDirectoryWindowViewModel _viewModel;

        public SpnmtpDirectoryWindow()
        {
            InitializeComponent();
            // The dialog service is handed this window, and the view model routes every
            // confirmation, message and edit dialog through it.
            _viewModel = new SpnmtpDirectoryWindowViewModel(new PsvDataService(), new DialogService(this));
            DataContext = _viewModel;
        }

        /// <summary>
        /// The handler is async void because event handlers cannot return a Task. Any load failure
        /// is caught and shown by ExecuteBusyOperationAsync, so it does not escape here.
        /// </summary>
        private async void Window_Loaded(object sender, RoutedEventArgs e)
        {
            await _viewModel.InitializeAsync();
        }
    }

    /// <summary>
    /// Holds the list state: the items, the filtered view, the selection, the search text, the
    /// status line and the busy flag. Every change follows the same sequence: dialog, background
    /// service call, full reload, then reselection.
    /// </summary>
    internal sealed class SpnmtpDirectoryWindowViewModel : ObservableObject
    {
        private readonly IDialogService _dialogService;
        private readonly PsvDataService _service;
        /// <summary>
        /// True while a load or a change is running, and every command's CanExecute tests it.
        /// </summary>
        private bool _isBusy;
        private string? _searchText;
        private SpnmtpDirectoryItem? _selectedItem;
        private string? _statusText;

        public SpnmtpDirectoryWindowViewModel(PsvDataService service, IDialogService dialogService)
        {
            _service = service;
            _dialogService = dialogService;
            Items = new System.Collections.ObjectModel.ObservableCollection<SpnmtpDirectoryItem>();
            // The default view wraps Items, so the filter applies without copying the list.
            // UpdateStatus counts this view, not Items, to get the filtered count.
            ItemsView = CollectionViewSource.GetDefaultView(Items);
            ItemsView.Filter = FilterItems;
            // Each command body starts its own fire-and-forget work. Add and Refresh need only
            // !IsBusy, while Edit and Delete also need a selection.
            AddCommand = new RelayCommand(delegate
            {
                AddItemAsync();
            }, (object? _) => !IsBusy);
            DeleteCommand = new RelayCommand(delegate
            {
                DeleteSelectedItemAsync();
            }, (object? _) => !IsBusy && SelectedItem != null);
            EditCommand = new RelayCommand(delegate
            {
                EditSelectedItemAsync();
            }, (object? _) => !IsBusy && SelectedItem != null);
            RefreshCommand = new RelayCommand(delegate
            {
                RefreshAsync();
            }, (object? _) => !IsBusy);
            // Sets an initial status line, with zero totals, before the first load.
            UpdateStatus();
        }

        public ICommand AddCommand { get; }

        public ICommand DeleteCommand { get; }

        public ICommand EditCommand { get; }

        public System.Collections.ObjectModel.ObservableCollection<SpnmtpDirectoryItem> Items { get; }

        public ICollectionView ItemsView { get; }

        public bool IsBusy
        {
            get
            {
                return _isBusy;
            }
            private set
            {
                // Raising CanExecuteChanged on each change greys the buttons out during work and
                // enables them again once it finishes.
                if (SetProperty(ref _isBusy, value))
                {
                    RaiseCommandStates();
                }
            }
        }

        public ICommand RefreshCommand { get; }

        public string? SearchText
        {
            get
            {
                return _searchText;
            }
            set
            {
                // Any change to the search text re-runs the filter and recomputes the filtered
                // count shown in the status line.
                if (SetProperty(ref _searchText, value))
                {
                    ItemsView.Refresh();
                    UpdateStatus();
                }
            }
        }

        public SpnmtpDirectoryItem? SelectedItem
        {
            get
            {
                return _selectedItem;
            }
            set
            {
                // Edit and Delete depend on the selection, so their enabled state must be
                // refreshed whenever it changes.
                if (SetProperty(ref _selectedItem, value))
                {
                    RaiseCommandStates();
                }
            }
        }

        public string? StatusText
        {
            get
            {
                return _statusText;
            }
            private set
            {
                SetProperty(ref _statusText, value);
            }
        }

        public async Task InitializeAsync()
        {
            // A null id means no preferred row, so on a first load with nothing selected the first
            // item is selected, or none if the list is empty.
            await ExecuteBusyOperationAsync(() => RefreshCoreAsync(null));
        }

        private void AddItemAsync()
        {
            // The dialog gets a blank item and a snapshot of the current rows for its duplicate
            // check. A cancelled dialog returns null and nothing else happens.
            SpnmtpDirectoryItem? spnmtpDirectoryItem = _dialogService.ShowSpnmtpEditDialog(new SpnmtpDirectoryItem(), isNew: true, Items.ToList());
            if (spnmtpDirectoryItem != null)
            {
                RunMutationOperation(async delegate
                {
                    // The id returned by the add call is passed to the reload, so the new row ends
                    // up selected.
                    int createdId = await Task.Run(() => _service.AddSpnmtpItem(spnmtpDirectoryItem));
                    await RefreshCoreAsync(createdId);
                    _dialogService.ShowInfo("Запись справочника добавлена.");
                });
            }
        }

        /// <summary>
        /// A null or blank source never matches; otherwise the method does a case-insensitive
        /// substring test, so "Gauge" matches "aug". FilterItems handles blank search text before
        /// it calls this.
        /// </summary>
        private bool Contains(string? source, string? searchText)
        {
            if (!string.IsNullOrWhiteSpace(source))
            {
                return source!.IndexOf(searchText!, StringComparison.OrdinalIgnoreCase) >= 0;
            }
            return false;
        }

        private void DeleteSelectedItemAsync()
        {
            if (SelectedItem != null)
            {
                // The selection is copied to a local before the prompt, so the background delete
                // and the prompt use the same item even if SelectedItem changes meanwhile.
                SpnmtpDirectoryItem selectedItem = SelectedItem;
                if (_dialogService.Confirm($"Удалить запись \"{selectedItem.Name}\"?"))
                {
                    RunMutationOperation(async delegate
                    {
                        SpnmtpDeleteResult deleteResult = await Task.Run(() => _service.DeleteSpnmtpItem(selectedItem.Id));
                        // A refused delete arrives as a result, not as an exception. Its warning
                        // is shown and the list is not reloaded.
                        if (!deleteResult.IsDeleted)
                        {
                            _dialogService.ShowWarning(deleteResult.WarningMessage);
                        }
                        else
                        {
                            // With a null id, the reload looks for the previous selection's id.
                            // That row is gone, so the selection usually ends up empty rather than
                            // on the first item.
                            await RefreshCoreAsync(null);
                            _dialogService.ShowInfo("Запись справочника удалена.");
                        }
                    });
                }
            }
        }

        private void EditSelectedItemAsync()
        {
            if (SelectedItem != null)
            {
                // The dialog edits a copy holding only Id, Name and SpecialName, so the row in
                // Items stays untouched if the user cancels.
                SpnmtpDirectoryItem spnmtpDirectoryItem = new SpnmtpDirectoryItem
                {
                    Id = SelectedItem.Id,
                    Name = SelectedItem.Name,
                    SpecialName = SelectedItem.SpecialName
                };
                SpnmtpDirectoryItem? spnmtpDirectoryItem2 = _dialogService.ShowSpnmtpEditDialog(spnmtpDirectoryItem, isNew: false, Items.ToList());
                if (spnmtpDirectoryItem2 != null)
                {
                    RunMutationOperation(async delegate
                    {
                        await Task.Run(delegate
                        {
                            _service.UpdateSpnmtpItem(spnmtpDirectoryItem2!);
                        });
                        // The update call returns nothing, so the edited item's own Id is used to
                        // reselect it after the reload.
                        await RefreshCoreAsync(spnmtpDirectoryItem2.Id);
                        _dialogService.ShowInfo("Запись справочника обновлена.");
                    });
                }
            }
        }

        /// <summary>
        /// Keeps IsBusy set while the operation runs and shows any exception in an error box. The
        /// finally block clears the flag on both success and failure.
        /// </summary>
        private async Task ExecuteBusyOperationAsync(Func<Task> operation)
        {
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
        /// Works like ExecuteBusyOperationAsync, except that an InvalidOperationException from the
        /// operation is shown as a warning; any other exception is shown as an error.
        /// </summary>
        private async Task ExecuteMutationOperationAsync(Func<Task> operation)
        {
            try
            {
                IsBusy = true;
                await operation();
            }
            catch (InvalidOperationException ex)
            {
                _dialogService.ShowWarning(ex.Message);
            }
            catch (Exception ex2)
            {
                _dialogService.ShowError(ex2.Message);
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Hides objects that are not entries and shows everything when the search is blank.
        /// Otherwise a row is kept if Name, SpecialName or the decimal text of Id contains the
        /// search text; for example, "12" keeps the row with Id 312 even when neither name contains
        /// it.
        /// </summary>
        private bool FilterItems(object item)
        {
            if (!(item is SpnmtpDirectoryItem spnmtpDirectoryItem))
            {
                return false;
            }
            if (string.IsNullOrWhiteSpace(SearchText))
            {
                return true;
            }
            if (!Contains(spnmtpDirectoryItem.Name, SearchText) && !Contains(spnmtpDirectoryItem.SpecialName, SearchText))
            {
                return spnmtpDirectoryItem.Id.ToString().IndexOf(SearchText!, StringComparison.OrdinalIgnoreCase) >= 0;
            }
            return true;
        }

        private async Task RefreshCoreAsync(int? idToSelect)
        {
            // The load runs on a thread-pool thread. The collection is then refilled after the
            // await, on the calling context.
            IReadOnlyList<SpnmtpDirectoryItem> items = await Task.Run(() => _service.LoadSpnmtpItems());
            // The preferred id comes first, then the current selection's id. It is read before
            // Items.Clear so that it reflects the selection before the list is emptied.
            int? currentId = idToSelect ?? SelectedItem?.Id;
            Items.Clear();
            foreach (SpnmtpDirectoryItem item in items)
            {
                Items.Add(item);
            }
            ItemsView.Refresh();
            // If an id is known but no reloaded row has it, the selection becomes null. The first
            // item is chosen only when there is no id at all.
            SelectedItem = (currentId.HasValue ? Items.FirstOrDefault((SpnmtpDirectoryItem item) => item.Id == currentId.Value) : Items.FirstOrDefault());
            UpdateStatus();
        }

        private void RefreshAsync()
        {
            RunBusyOperation(() => RefreshCoreAsync(null));
        }

        /// <summary>
        /// The casts hold because the constructor creates all four commands as RelayCommand
        /// instances.
        /// </summary>
        private void RaiseCommandStates()
        {
            ((RelayCommand)AddCommand).RaiseCanExecuteChanged();
            ((RelayCommand)DeleteCommand).RaiseCanExecuteChanged();
            ((RelayCommand)EditCommand).RaiseCanExecuteChanged();
            ((RelayCommand)RefreshCommand).RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Entry point for the command handlers, declared async void. The outer catch is a second
        /// safety net that clears IsBusy and reports the error if anything escapes the inner
        /// handler, such as an exception thrown while the error box is being shown.
        /// </summary>
        private async void RunBusyOperation(Func<Task> operation)
        {
            try
            {
                await ExecuteBusyOperationAsync(operation);
            }
            catch (Exception ex)
            {
                IsBusy = false;
                _dialogService.ShowError(ex.Message);
            }
        }

        /// <summary>
        /// The same second safety net as RunBusyOperation, wrapped around the mutation handler.
        /// </summary>
        private async void RunMutationOperation(Func<Task> operation)
        {
            try
            {
                await ExecuteMutationOperationAsync(operation);
            }
            catch (Exception ex)
            {
                IsBusy = false;
                _dialogService.ShowError(ex.Message);
            }
        }

        private void UpdateStatus()
        {
            // Counts the filtered view by enumerating it, while the total comes from Items. With
            // 40 rows of which 3 pass the filter, the status reports 40 and 3.
            int num = ItemsView.Cast<object>().Count();
            StatusText = $"Всего записей: {Items.Count}. По фильтру: {num}.";
        }
    }

    public partial class SpnmtpEditWindow : Window
    {
        /// <summary>
        /// Subscribes to CloseRequested, which lets the view model end the modal dialog without
        /// holding a reference to this window.
        /// </summary>
        internal SpnmtpEditWindow(SpnmtpEditWindowViewModel viewModel)
        {
            this.InitializeComponent();

            this.DataContext = viewModel;
            viewModel.CloseRequested += this.ViewModelOnCloseRequested;
        }

        private void ViewModelOnCloseRequested(object? sender, bool? dialogResult)
        {
            // The value becomes the result of ShowDialog, so true leads the caller to read
            // ToResult and false makes it discard the edit.
            this.DialogResult = dialogResult;
            this.Close();
        }
    }

    /// <summary>
    /// Holds the editable fields of one entry, with Id and IsNew fixed at construction.
    /// ValidationMessage shows the first rule that fails.
    /// </summary>
    internal sealed class SpnmtpEditWindowViewModel : ObservableObject
    {
        private readonly IReadOnlyList<SpnmtpDirectoryItem> _existingItems;
        private string _name;
        private string _specialName;
        private string _validationMessage;

        /// <summary>
        /// A null seed yields a blank item and a null list an empty one. Null names become empty
        /// strings, so validation and trimming never see null.
        /// </summary>
        public SpnmtpEditWindowViewModel(SpnmtpDirectoryItem? seed, bool isNew, IReadOnlyList<SpnmtpDirectoryItem>? existingItems)
        {
            SpnmtpDirectoryItem spnmtpDirectoryItem = seed ?? new SpnmtpDirectoryItem();
            _existingItems = existingItems ?? Array.Empty<SpnmtpDirectoryItem>();
            Id = spnmtpDirectoryItem.Id;
            IsNew = isNew;
            Name = spnmtpDirectoryItem.Name ?? string.Empty;
            SpecialName = spnmtpDirectoryItem.SpecialName ?? string.Empty;
            ConfirmCommand = new RelayCommand(Confirm);
            CancelCommand = new RelayCommand(Cancel);
        }

        public event EventHandler<bool?>? CloseRequested;

        public ICommand CancelCommand { get; }

        public ICommand ConfirmCommand { get; }

        public int Id { get; }

        public bool IsNew { get; }

        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                SetProperty(ref _name, value);
            }
        }

        public string SpecialName
        {
            get
            {
                return _specialName;
            }
            set
            {
                SetProperty(ref _specialName, value);
            }
        }

        public string Title
        {
            get
            {
                // The title depends only on IsNew, which cannot change after construction.
                if (!IsNew)
                {
                    return "Редактирование наименования типа СИ";
                }
                return "Новое наименование типа СИ";
            }
        }

        public string ValidationMessage
        {
            get
            {
                return _validationMessage;
            }
            private set
            {
                SetProperty(ref _validationMessage, value);
            }
        }

        /// <summary>
        /// Trims the same way Confirm does, so the returned name is the value that was validated;
        /// for example, "  Gauge " comes back as "Gauge".
        /// </summary>
        public SpnmtpDirectoryItem ToResult()
        {
            return new SpnmtpDirectoryItem
            {
                Id = Id,
                Name = (string.IsNullOrWhiteSpace(Name) ? string.Empty : Name.Trim()),
                SpecialName = (string.IsNullOrWhiteSpace(SpecialName) ? string.Empty : SpecialName.Trim())
            };
        }

        private void Cancel(object? parameter)
        {
            RaiseCloseRequested(false);
        }

        /// <summary>
        /// Checks in order: the name is present, the name is at most 150 characters, the special
        /// name is at most 150 characters, then the name is unique. The first failure sets the
        /// message and leaves the dialog open. Lengths are measured after trimming, so 150
        /// characters padded with spaces still pass.
        /// </summary>
        private void Confirm(object? parameter)
        {
            string normalizedName = (string.IsNullOrWhiteSpace(Name) ? string.Empty : Name.Trim());
            string text = (string.IsNullOrWhiteSpace(SpecialName) ? string.Empty : SpecialName.Trim());
            if (normalizedName.Length == 0)
            {
                ValidationMessage = "Укажите наименование типа СИ.";
                return;
            }
            if (normalizedName.Length > 150)
            {
                ValidationMessage = $"Наименование типа СИ не должно превышать {150} символов.";
                return;
            }
            if (text.Length > 150)
            {
                ValidationMessage = $"Специальное наименование типа не должно превышать {150} символов.";
                return;
            }
            string normalizedNameForCompare = normalizedName;
            // Compares trimmed names case-insensitively against the snapshot and skips the row
            // with the same Id, so an edited entry never clashes with itself. For example, "gauge"
            // is rejected when another row holds " Gauge ".
            SpnmtpDirectoryItem? spnmtpDirectoryItem = _existingItems.FirstOrDefault((SpnmtpDirectoryItem item) => item != null && item.Id != Id && string.Equals(string.IsNullOrWhiteSpace(item.Name) ? string.Empty : item.Name.Trim(), normalizedNameForCompare, StringComparison.OrdinalIgnoreCase));
            if (spnmtpDirectoryItem != null)
            {
                ValidationMessage = $"Наименование типа СИ \"{normalizedName}\" уже существует в справочнике.";
            }
            else
            {
                // On success the method clears any earlier message, then closes the dialog with
                // true.
                ValidationMessage = string.Empty;
                RaiseCloseRequested(true);
            }
        }

        private void RaiseCloseRequested(bool? dialogResult)
        {
            // Nothing happens if no window has subscribed to the event.
            this.CloseRequested?.Invoke(this, dialogResult);
        }
    }
}
