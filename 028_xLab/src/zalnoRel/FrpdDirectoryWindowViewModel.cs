/*
 * Backs a two-level directory window: a text-filtered list of FRPD items and, for the selected
 * one, its FRPDVD items, with add, edit, delete and refresh. Service calls run on a pool thread
 * through Task.Run. Edits go through dialogs from the dialog service, and each successful change
 * reloads both lists through RefreshFrpdCoreAsync, which restores the selection by id. IsBusy is
 * the shared guard. The busy and mutation wrappers set it around each operation, it disables the
 * commands, and it stops the selection and search setters from starting a second load while a
 * refresh is rewriting the collections. InitializeAsync has to be awaited once after construction,
 * because the constructor loads nothing.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace ZALNOREL
{
    internal sealed class FrpdDirectoryWindowViewModel : ObservableObject
    {
        private readonly IFrpdDirectoryDialogService _dialogService;
        private readonly FrpdDirectoryService _service;
        /// <summary>
        /// Full unfiltered result of the last LoadFrpdItems call; FrpdItems holds only the rows of
        /// it that match the search, and the status line shows both counts.
        /// </summary>
        private List<FrpdDirectoryItem> _frpdCache;
        private bool _isBusy;
        private string _searchText;
        private FrpdDirectoryItem _selectedFrpd;
        private FrpdvdDirectoryItem _selectedFrpdvd;
        private string _statusText;

        public FrpdDirectoryWindowViewModel(
            FrpdDirectoryService service,
            IFrpdDirectoryDialogService dialogService)
        {
            _service = service;
            _dialogService = dialogService;
            _frpdCache = new List<FrpdDirectoryItem>();
            FrpdItems = new ObservableCollection<FrpdDirectoryItem>();
            FrpdvdItems = new ObservableCollection<FrpdvdDirectoryItem>();

            // Each CanExecute predicate reads IsBusy and the current selections, so the buttons
            // only update when RaiseCommandStates is called from those setters.
            AddFrpdCommand = new RelayCommand(_ => AddFrpdAsync(), _ => !IsBusy);
            EditFrpdCommand = new RelayCommand(_ => EditFrpdAsync(), _ => !IsBusy && SelectedFrpd != null);
            DeleteFrpdCommand = new RelayCommand(_ => DeleteFrpdAsync(), _ => !IsBusy && SelectedFrpd != null);
            AddFrpdvdCommand = new RelayCommand(_ => AddFrpdvdAsync(), _ => !IsBusy && SelectedFrpd != null);
            EditFrpdvdCommand = new RelayCommand(_ => EditFrpdvdAsync(), _ => !IsBusy && SelectedFrpdvd != null);
            DeleteFrpdvdCommand = new RelayCommand(_ => DeleteFrpdvdAsync(), _ => !IsBusy && SelectedFrpdvd != null);
            RefreshCommand = new RelayCommand(_ => RefreshAsync(), _ => !IsBusy);

            // Sets the status line to zero counts before any data is loaded, so it is never null
            // while bound.
            UpdateStatus();
        }

        public ICommand AddFrpdCommand { get; private set; }

        public ICommand AddFrpdvdCommand { get; private set; }

        public ICommand DeleteFrpdCommand { get; private set; }

        public ICommand DeleteFrpdvdCommand { get; private set; }

        public ICommand EditFrpdCommand { get; private set; }

        public ICommand EditFrpdvdCommand { get; private set; }

        public ObservableCollection<FrpdDirectoryItem> FrpdItems { get; private set; }

        public ObservableCollection<FrpdvdDirectoryItem> FrpdvdItems { get; private set; }

        public ICommand RefreshCommand { get; private set; }

        public bool IsBusy
        {
            get { return _isBusy; }
            private set
            {
                // SetProperty returns false when the value is unchanged, so command states are
                // re-queried only on a real transition.
                if (SetProperty(ref _isBusy, value, "IsBusy"))
                {
                    RaiseCommandStates();
                }
            }
        }

        public string SearchText
        {
            get { return _searchText; }
            set
            {
                if (SetProperty(ref _searchText, value, "SearchText"))
                {
                    // While a refresh is running, ApplySearchFilter returns early and only the
                    // status text changes; the new filter is applied by the next refresh or edit
                    // to the text.
                    ApplySearchFilter();
                    UpdateStatus();
                }
            }
        }

        public FrpdDirectoryItem SelectedFrpd
        {
            get { return _selectedFrpd; }
            set
            {
                if (SetProperty(ref _selectedFrpd, value, "SelectedFrpd"))
                {
                    RaiseCommandStates();
                    // When the selection is changed by ApplyFrpdFilter during a refresh, IsBusy is
                    // true, so this load is skipped and RefreshFrpdCoreAsync loads the FRPDVD list
                    // itself with the id it wants selected.
                    LoadFrpdvdForSelection();
                    UpdateStatus();
                }
            }
        }

        public FrpdvdDirectoryItem SelectedFrpdvd
        {
            get { return _selectedFrpdvd; }
            set
            {
                if (SetProperty(ref _selectedFrpdvd, value, "SelectedFrpdvd"))
                {
                    RaiseCommandStates();
                    UpdateStatus();
                }
            }
        }

        public string StatusText
        {
            get { return _statusText; }
            private set { SetProperty(ref _statusText, value, "StatusText"); }
        }

        /// <summary>
        /// Errors from the first load are shown through ShowError rather than thrown to the caller,
        /// because ExecuteBusyOperationAsync catches them.
        /// </summary>
        public async Task InitializeAsync()
        {
            await ExecuteBusyOperationAsync(async delegate
            {
                await RefreshFrpdCoreAsync(null, null);
            });
        }

        private void AddFrpdAsync()
        {
            // The dialog receives a copy of the whole unfiltered cache, not just the rows visible
            // under the current search.
            FrpdDirectoryItem item = _dialogService.ShowFrpdEditDialog(
                new FrpdDirectoryItem(),
                true,
                _frpdCache.ToList(),
                _service);

            if (item == null)
            {
                return;
            }

            RunMutationOperation(async delegate
            {
                int createdId = await Task.Run(() => _service.AddFrpdItem(item));
                // Passing the new id makes the refresh select the created row, provided it also
                // matches the current search text.
                await RefreshFrpdCoreAsync(createdId, null);
                _dialogService.ShowInfo("Запись FRPD добавлена.");
            });
        }

        private void AddFrpdvdAsync()
        {
            if (SelectedFrpd == null)
            {
                return;
            }

            // The new FRPDVD record is tied to the FRPD selected at the moment the dialog opens.
            FrpdvdDirectoryItem item = _dialogService.ShowFrpdvdEditDialog(
                new FrpdvdDirectoryItem
                {
                    FrpdId = SelectedFrpd.Id
                },
                true,
                FrpdvdItems.ToList(),
                _service);

            if (item == null)
            {
                return;
            }

            RunMutationOperation(async delegate
            {
                int createdId = await Task.Run(() => _service.AddFrpdvdItem(item));
                await RefreshFrpdCoreAsync(item.FrpdId, createdId);
                _dialogService.ShowInfo("Запись FRPDVD добавлена.");
            });
        }

        private void ApplyFrpdFilter(int? preferredId)
        {
            // Every token of the search text must match, so an empty or whitespace-only search
            // keeps all cached items.
            var filtered = _frpdCache.Where(item => MatchesSearch(item)).ToList();

            FrpdItems.Clear();
            foreach (FrpdDirectoryItem item in filtered)
            {
                FrpdItems.Add(item);
            }

            // If a preferred id is given but filtered out, nothing is selected rather than the
            // first row; for example, preferring id 7 while the search hides it leaves
            // SelectedFrpd null and clears the FRPDVD list.
            SelectedFrpd = preferredId.HasValue
                ? FrpdItems.FirstOrDefault(item => item.Id == preferredId.Value)
                : FrpdItems.FirstOrDefault();
        }

        private void ApplySearchFilter()
        {
            if (IsBusy)
            {
                return;
            }

            // Keeps the current row selected when it still matches the new search text.
            ApplyFrpdFilter(SelectedFrpd == null ? (int?)null : SelectedFrpd.Id);
        }

        private static FrpdDirectoryItem CloneFrpd(FrpdDirectoryItem source)
        {
            // The edit dialog gets this copy, so nothing the dialog does to its argument reaches
            // the item shown in FrpdItems before the refresh reloads it.
            return new FrpdDirectoryItem
            {
                CreatedOn = source.CreatedOn,
                Guid = source.Guid,
                Id = source.Id,
                LiquidatedOn = source.LiquidatedOn,
                LocalCode = source.LocalCode,
                Name = source.Name,
                ParentId = source.ParentId,
                ParentName = source.ParentName
            };
        }

        private static FrpdvdDirectoryItem CloneFrpdvd(FrpdvdDirectoryItem source)
        {
            return new FrpdvdDirectoryItem
            {
                ActivityId = source.ActivityId,
                ActivityName = source.ActivityName,
                FrpdId = source.FrpdId,
                Id = source.Id
            };
        }

        private void DeleteFrpdAsync()
        {
            if (SelectedFrpd == null)
            {
                return;
            }

            // Captured before the confirmation and the background call, so later selection changes
            // cannot alter which record is deleted.
            FrpdDirectoryItem selected = SelectedFrpd;

            if (!_dialogService.Confirm(
                    string.Format("Удалить организацию/подразделение \"{0}\"?", selected.Name)))
            {
                return;
            }

            RunMutationOperation(async delegate
            {
                DirectoryDeleteResult result = await Task.Run(() => _service.DeleteFrpdItem(selected.Id));
                // A refused delete shows the service's warning and skips the refresh, so the lists
                // and the selection stay as they were.
                if (!result.IsDeleted)
                {
                    _dialogService.ShowWarning(result.WarningMessage);
                    return;
                }

                // With no ids passed, the refresh falls back to the current selection, which is
                // the deleted id. That id is no longer loaded, so no FRPD row ends up selected and
                // the FRPDVD list is cleared.
                await RefreshFrpdCoreAsync(null, null);
                _dialogService.ShowInfo("Запись FRPD удалена.");
            });
        }

        private void DeleteFrpdvdAsync()
        {
            if (SelectedFrpdvd == null)
            {
                return;
            }

            FrpdvdDirectoryItem selected = SelectedFrpdvd;

            if (!_dialogService.Confirm(
                    string.Format("Удалить вид деятельности \"{0}\"?", selected.ActivityName)))
            {
                return;
            }

            RunMutationOperation(async delegate
            {
                DirectoryDeleteResult result = await Task.Run(() => _service.DeleteFrpdvdItem(selected.Id));
                if (!result.IsDeleted)
                {
                    _dialogService.ShowWarning(result.WarningMessage);
                    return;
                }

                // Keeps the parent FRPD selected; because no FRPDVD id is passed, the first
                // remaining FRPDVD row becomes selected.
                await RefreshFrpdCoreAsync(selected.FrpdId, null);
                _dialogService.ShowInfo("Запись FRPDVD удалена.");
            });
        }

        /// <summary>
        /// Shows any exception through ShowError and always clears IsBusy in finally, so the
        /// commands are enabled again after a failure.
        /// </summary>
        private async Task ExecuteBusyOperationAsync(Func<Task> operation)
        {
            try
            {
                IsBusy = true;
                await operation();
            }
            catch (Exception exception)
            {
                _dialogService.ShowError(exception.Message);
            }
            finally
            {
                IsBusy = false;
            }
        }

        private async Task ExecuteMutationOperationAsync(Func<Task> operation)
        {
            try
            {
                IsBusy = true;
                await operation();
            }
            catch (InvalidOperationException exception)
            {
                _dialogService.ShowWarning(exception.Message);
            }
            catch (Exception exception)
            {
                _dialogService.ShowError(exception.Message);
            }
            finally
            {
                IsBusy = false;
            }
        }

        private void EditFrpdAsync()
        {
            if (SelectedFrpd == null)
            {
                return;
            }

            FrpdDirectoryItem item = _dialogService.ShowFrpdEditDialog(
                CloneFrpd(SelectedFrpd),
                false,
                _frpdCache.ToList(),
                _service);

            if (item == null)
            {
                return;
            }

            RunMutationOperation(async delegate
            {
                await Task.Run(() => _service.UpdateFrpdItem(item));
                // Read after the update and before the refresh, so the FRPDVD row that was
                // selected stays selected once both lists reload.
                int? frpdvdId = SelectedFrpdvd == null ? (int?)null : SelectedFrpdvd.Id;
                await RefreshFrpdCoreAsync(item.Id, frpdvdId);
                _dialogService.ShowInfo("Запись FRPD обновлена.");
            });
        }

        private void EditFrpdvdAsync()
        {
            if (SelectedFrpdvd == null)
            {
                return;
            }

            FrpdvdDirectoryItem item = _dialogService.ShowFrpdvdEditDialog(
                CloneFrpdvd(SelectedFrpdvd),
                false,
                FrpdvdItems.ToList(),
                _service);

            if (item == null)
            {
                return;
            }

            RunMutationOperation(async delegate
            {
                await Task.Run(() => _service.UpdateFrpdvdItem(item));
                await RefreshFrpdCoreAsync(item.FrpdId, item.Id);
                _dialogService.ShowInfo("Запись FRPDVD обновлена.");
            });
        }

        private string[] GetSearchTokens()
        {
            // Splits on spaces, tabs and line breaks and upper-cases each piece invariantly; for
            // example, "roo  15" gives ROO and 15.
            return (SearchText ?? string.Empty)
                .Split(new[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(token => token.Trim().ToUpperInvariant())
                .Where(token => token.Length > 0)
                .ToArray();
        }

        private void LoadFrpdvdForSelection()
        {
            if (IsBusy)
            {
                return;
            }

            // Goes through the busy wrapper so the commands are disabled while the FRPDVD list for
            // the newly selected FRPD is loading.
            RunBusyOperation(async delegate
            {
                if (SelectedFrpd == null)
                {
                    FrpdvdItems.Clear();
                    SelectedFrpdvd = null;
                    UpdateStatus();
                    return;
                }

                await RefreshFrpdvdCoreAsync(SelectedFrpd.Id, null);
            });
        }

        private bool MatchesSearch(FrpdDirectoryItem item)
        {
            if (item == null)
            {
                return false;
            }

            string[] tokens = GetSearchTokens();

            if (tokens.Length == 0)
            {
                return true;
            }

            // Joins the non-blank fields with single spaces and upper-cases them. Tokens never
            // contain whitespace, so a token cannot match across two fields.
            string haystack = string.Join(
                " ",
                new[]
                {
                    item.Id.ToString(),
                    item.Name,
                    item.ParentName,
                    item.LocalCode,
                    item.Guid,
                    item.ActivityNames
                }.Where(value => !string.IsNullOrWhiteSpace(value)))
                .ToUpperInvariant();

            // Case-insensitive substring AND match; for example, item Id 15 named Root matches the
            // tokens ROO and 15, but not ROO and 16.
            return tokens.All(token => haystack.IndexOf(token, StringComparison.Ordinal) >= 0);
        }

        private async Task RefreshFrpdCoreAsync(int? frpdIdToSelect, int? frpdvdIdToSelect)
        {
            // Captured before the reload, so a refresh called without an explicit id keeps the row
            // that was selected.
            int? currentFrpdId = SelectedFrpd == null ? (int?)null : SelectedFrpd.Id;

            // The load runs on a pool thread, and the await returns to the caller's context before
            // the observable collections are changed.
            _frpdCache = (await Task.Run(() => _service.LoadFrpdItems())).ToList();
            ApplyFrpdFilter(frpdIdToSelect ?? currentFrpdId);

            if (SelectedFrpd == null)
            {
                FrpdvdItems.Clear();
                SelectedFrpdvd = null;
                UpdateStatus();
                return;
            }

            // The FRPDVD list is always reloaded for whichever FRPD the filter selected, which may
            // not be the one that was requested.
            await RefreshFrpdvdCoreAsync(SelectedFrpd.Id, frpdvdIdToSelect);
            UpdateStatus();
        }

        private async Task RefreshFrpdvdCoreAsync(int frpdId, int? frpdvdIdToSelect)
        {
            IReadOnlyList<FrpdvdDirectoryItem> items = await Task.Run(() => _service.LoadFrpdvdItems(frpdId));

            FrpdvdItems.Clear();
            foreach (FrpdvdDirectoryItem item in items)
            {
                FrpdvdItems.Add(item);
            }

            // As with ApplyFrpdFilter, a requested id that is not in the list leaves no FRPDVD row
            // selected, while no request selects the first row.
            SelectedFrpdvd = frpdvdIdToSelect.HasValue
                ? FrpdvdItems.FirstOrDefault(item => item.Id == frpdvdIdToSelect.Value)
                : FrpdvdItems.FirstOrDefault();

            UpdateStatus();
        }

        /// <summary>
        /// Each command must be a RelayCommand for these casts to succeed, as the constructor
        /// ensures.
        /// </summary>
        private void RaiseCommandStates()
        {
            ((RelayCommand)AddFrpdCommand).RaiseCanExecuteChanged();
            ((RelayCommand)EditFrpdCommand).RaiseCanExecuteChanged();
            ((RelayCommand)DeleteFrpdCommand).RaiseCanExecuteChanged();
            ((RelayCommand)AddFrpdvdCommand).RaiseCanExecuteChanged();
            ((RelayCommand)EditFrpdvdCommand).RaiseCanExecuteChanged();
            ((RelayCommand)DeleteFrpdvdCommand).RaiseCanExecuteChanged();
            ((RelayCommand)RefreshCommand).RaiseCanExecuteChanged();
        }

        private void RefreshAsync()
        {
            RunBusyOperation(async delegate
            {
                // Reloads both lists and keeps both current selections where the ids still exist.
                await RefreshFrpdCoreAsync(
                    SelectedFrpd == null ? (int?)null : SelectedFrpd.Id,
                    SelectedFrpdvd == null ? (int?)null : SelectedFrpdvd.Id);
            });
        }

        /// <summary>
        /// Runs an operation without awaiting it, for use from commands and setters. The catch also
        /// handles anything thrown by the wrapper itself, such as ShowError, so no exception leaves
        /// this async void method.
        /// </summary>
        private async void RunBusyOperation(Func<Task> operation)
        {
            try
            {
                await ExecuteBusyOperationAsync(operation);
            }
            catch (Exception exception)
            {
                IsBusy = false;
                _dialogService.ShowError(exception.Message);
            }
        }

        /// <summary>
        /// Same fire-and-forget pattern as RunBusyOperation, but uses the mutation wrapper, which
        /// reports InvalidOperationException as a warning.
        /// </summary>
        private async void RunMutationOperation(Func<Task> operation)
        {
            try
            {
                await ExecuteMutationOperationAsync(operation);
            }
            catch (Exception exception)
            {
                IsBusy = false;
                _dialogService.ShowError(exception.Message);
            }
        }

        private void UpdateStatus()
        {
            // The prefix only appears for a non-blank search; for example, search " abc " with 3
            // of 10 items shown and 2 FRPDVD rows gives the quoted abc prefix, then FRPD: 3/10.
            // FRPDVD: 2.
            string normalizedSearch = string.IsNullOrWhiteSpace(SearchText)
                ? null
                : SearchText.Trim();

            StatusText = string.Format(
                "{0}FRPD: {1}/{2}. FRPDVD: {3}.",
                string.IsNullOrWhiteSpace(normalizedSearch)
                    ? string.Empty
                    : string.Format("Поиск: \"{0}\". ", normalizedSearch),
                FrpdItems.Count,
                _frpdCache.Count,
                FrpdvdItems.Count);
        }
    }
}
