/*
 * Drives a four-level master–detail directory window: TIPS rows, the TPRZ rows of the selected
 * TIPS, and two leaf tables, TPRMK and TPRMCP, that belong to the selected TPRZ. Each level is
 * loaded from TypeSizeDirectoryService on a worker thread and copied into an ObservableCollection.
 * Changing a selection starts a reload of the levels below it, unless IsBusy is set; in that case
 * the running refresh loads those levels explicitly. Add, edit and delete commands open a dialog
 * through the dialog service, call the service, then reload from the affected level while keeping
 * or moving the selection by id. A whitespace-separated search filters TIPS by their own fields or
 * by any of their TPRZ rows, using an index of all TPRZ rows grouped by TIPS id.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace ZALNOREL
{
    /// <summary>
    /// None of the awaits use ConfigureAwait(false), so after each Task.Run the code resumes on the
    /// context that started the operation, and the bound collections and selections are changed
    /// there.
    /// </summary>
    internal sealed class TypeSizeDirectoryWindowViewModel : ObservableObject
    {
        private readonly ITypeSizeDialogService _dialogService;
        private readonly TypeSizeDirectoryService _service;
        /// <summary>
        /// Maps a TIPS id to that TIPS's TPRZ rows, covering every TIPS, so the search can match a
        /// TIPS through its type sizes without a service call per row. RefreshTipsCoreAsync
        /// rebuilds it entirely; RefreshTprzCoreAsync replaces one key.
        /// </summary>
        private readonly Dictionary<int, List<TprzDirectoryItem>> _tprzSearchIndex;
        /// <summary>
        /// Unfiltered TIPS rows from the last load; TipsItems holds the subset that passes the
        /// search.
        /// </summary>
        private List<TipsDirectoryItem> _tipsCache;
        /// <summary>
        /// Unfiltered TPRZ rows of the selected TIPS; TprzItems holds the filtered subset, and
        /// UpdateStatus reports both counts.
        /// </summary>
        private List<TprzDirectoryItem> _currentTprzCache;
        private bool _isBusy;
        private string _searchText;
        private TipsDirectoryItem _selectedTips;
        private TprmcpDirectoryItem _selectedTprmcp;
        private TprmkDirectoryItem _selectedTprmk;
        private TprzDirectoryItem _selectedTprz;
        private string _statusText;

        /// <summary>
        /// The caches and collections start empty, so UpdateStatus at the end of the constructor
        /// can count them; nothing is loaded until InitializeAsync is called.
        /// </summary>
        public TypeSizeDirectoryWindowViewModel(TypeSizeDirectoryService service, ITypeSizeDialogService dialogService)
        {
            _service = service;
            _dialogService = dialogService;
            _tipsCache = new List<TipsDirectoryItem>();
            _currentTprzCache = new List<TprzDirectoryItem>();
            _tprzSearchIndex = new Dictionary<int, List<TprzDirectoryItem>>();

            TipsItems = new ObservableCollection<TipsDirectoryItem>();
            TprzItems = new ObservableCollection<TprzDirectoryItem>();
            TprmcpItems = new ObservableCollection<TprmcpDirectoryItem>();
            TprmkItems = new ObservableCollection<TprmkDirectoryItem>();

            // Every command is a RelayCommand whose CanExecute is false while IsBusy. Edit, delete
            // and child-level add commands also need the owning selection: AddTprz needs a TIPS
            // row, and the TPRMCP/TPRMK adds need a TPRZ row. The handlers are void methods that
            // start their work without awaiting it.
            AddTipsCommand = new RelayCommand(delegate (object e) { AddTipsAsync(); }, delegate (object e) { return !IsBusy; });
            EditTipsCommand = new RelayCommand(delegate (object e) { EditTipsAsync(); }, delegate (object e) { return !IsBusy && SelectedTips != null; });
            DeleteTipsCommand = new RelayCommand(delegate (object e) { DeleteTipsAsync(); }, delegate (object e) { return !IsBusy && SelectedTips != null; });
            ManageTpvdklCommand = new RelayCommand(delegate (object e) { ManageTpvdkl(); }, delegate (object e) { return !IsBusy && SelectedTips != null; });

            AddTprzCommand = new RelayCommand(delegate (object e) { AddTprzAsync(); }, delegate (object e) { return !IsBusy && SelectedTips != null; });
            EditTprzCommand = new RelayCommand(delegate (object e) { EditTprzAsync(); }, delegate (object e) { return !IsBusy && SelectedTprz != null; });
            DeleteTprzCommand = new RelayCommand(delegate (object e) { DeleteTprzAsync(); }, delegate (object e) { return !IsBusy && SelectedTprz != null; });

            AddTprmcpCommand = new RelayCommand(delegate (object e) { AddTprmcpAsync(); }, delegate (object e) { return !IsBusy && SelectedTprz != null; });
            EditTprmcpCommand = new RelayCommand(delegate (object e) { EditTprmcpAsync(); }, delegate (object e) { return !IsBusy && SelectedTprmcp != null; });
            DeleteTprmcpCommand = new RelayCommand(delegate (object e) { DeleteTprmcpAsync(); }, delegate (object e) { return !IsBusy && SelectedTprmcp != null; });

            AddTprmkCommand = new RelayCommand(delegate (object e) { AddTprmkAsync(); }, delegate (object e) { return !IsBusy && SelectedTprz != null; });
            EditTprmkCommand = new RelayCommand(delegate (object e) { EditTprmkAsync(); }, delegate (object e) { return !IsBusy && SelectedTprmk != null; });
            DeleteTprmkCommand = new RelayCommand(delegate (object e) { DeleteTprmkAsync(); }, delegate (object e) { return !IsBusy && SelectedTprmk != null; });

            RefreshCommand = new RelayCommand(delegate (object e) { RefreshAsync(); }, delegate (object e) { return !IsBusy; });
            UpdateStatus();
        }

        public ObservableCollection<TipsDirectoryItem> TipsItems { get; private set; }
        public ObservableCollection<TprzDirectoryItem> TprzItems { get; private set; }
        public ObservableCollection<TprmcpDirectoryItem> TprmcpItems { get; private set; }
        public ObservableCollection<TprmkDirectoryItem> TprmkItems { get; private set; }

        public ICommand AddTipsCommand { get; private set; }
        public ICommand EditTipsCommand { get; private set; }
        public ICommand DeleteTipsCommand { get; private set; }
        public ICommand ManageTpvdklCommand { get; private set; }

        public ICommand AddTprzCommand { get; private set; }
        public ICommand EditTprzCommand { get; private set; }
        public ICommand DeleteTprzCommand { get; private set; }

        public ICommand AddTprmcpCommand { get; private set; }
        public ICommand EditTprmcpCommand { get; private set; }
        public ICommand DeleteTprmcpCommand { get; private set; }

        public ICommand AddTprmkCommand { get; private set; }
        public ICommand EditTprmkCommand { get; private set; }
        public ICommand DeleteTprmkCommand { get; private set; }

        public ICommand RefreshCommand { get; private set; }

        /// <summary>
        /// Every change re-queries all command states, so buttons stay disabled for the whole load
        /// or save. The selection setters and ApplySearchFilter read this flag to skip their own
        /// loads while a refresh is already reloading the lower levels.
        /// </summary>
        public bool IsBusy
        {
            get { return _isBusy; }
            private set
            {
                if (SetProperty(ref _isBusy, value, "IsBusy"))
                {
                    RaiseCommandStates();
                }
            }
        }

        /// <summary>
        /// Assigning a different TIPS row re-evaluates the commands and starts a TPRZ reload
        /// through LoadTprzForSelection. Assigning the same row does nothing, because SetProperty
        /// then reports no change.
        /// </summary>
        public TipsDirectoryItem SelectedTips
        {
            get { return _selectedTips; }
            set
            {
                if (SetProperty(ref _selectedTips, value, "SelectedTips"))
                {
                    RaiseCommandStates();
                    LoadTprzForSelection();
                    UpdateStatus();
                }
            }
        }

        /// <summary>
        /// Same pattern one level down: a different TPRZ row starts a reload of both leaf tables.
        /// </summary>
        public TprzDirectoryItem SelectedTprz
        {
            get { return _selectedTprz; }
            set
            {
                if (SetProperty(ref _selectedTprz, value, "SelectedTprz"))
                {
                    RaiseCommandStates();
                    LoadLeafTablesForSelection();
                    UpdateStatus();
                }
            }
        }

        /// <summary>
        /// Leaf selections load nothing; they only change which edit and delete commands are
        /// enabled and refresh the status line.
        /// </summary>
        public TprmcpDirectoryItem SelectedTprmcp
        {
            get { return _selectedTprmcp; }
            set
            {
                if (SetProperty(ref _selectedTprmcp, value, "SelectedTprmcp"))
                {
                    RaiseCommandStates();
                    UpdateStatus();
                }
            }
        }

        public TprmkDirectoryItem SelectedTprmk
        {
            get { return _selectedTprmk; }
            set
            {
                if (SetProperty(ref _selectedTprmk, value, "SelectedTprmk"))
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
        /// Each change refilters from the cached rows without calling the service. During a busy
        /// operation the refilter is skipped, but the status line still shows the new text.
        /// </summary>
        public string SearchText
        {
            get { return _searchText; }
            set
            {
                if (SetProperty(ref _searchText, value, "SearchText"))
                {
                    ApplySearchFilter();
                    UpdateStatus();
                }
            }
        }

        /// <summary>
        /// The one entry point a caller can await. Passing null makes the load select the first
        /// visible TIPS row. Errors are shown through ShowError and are not propagated.
        /// </summary>
        public async Task InitializeAsync()
        {
            await ExecuteBusyOperationAsync(async delegate ()
            {
                await RefreshTipsCoreAsync(null);
            });
        }

        /// <summary>
        /// The dialog runs before anything is marked busy; a null result means it was canceled. The
        /// id returned by the service is passed to the reload, so the new row becomes the selection
        /// if it passes the current search; otherwise no TIPS row is selected.
        /// </summary>
        private void AddTipsAsync()
        {
            TipsDirectoryItem result = _dialogService.ShowTipsEditDialog(new TipsDirectoryItem(), true, _tipsCache.ToList(), _service);
            if (result == null)
            {
                return;
            }

            RunMutationOperation(async delegate ()
            {
                int createdId = await Task.Run(delegate () { return _service.AddTipsItem(result); });
                await RefreshTipsCoreAsync(createdId);

                _dialogService.ShowInfo("Запись TIPS добавлена.");
            });
        }

        /// <summary>
        /// The dialog edits a copy made by CloneTips, so changes typed into it never touch the
        /// listed row. After saving, the reload reselects the row by its id.
        /// </summary>
        private void EditTipsAsync()
        {
            if (SelectedTips == null)
            {
                return;
            }

            TipsDirectoryItem result = _dialogService.ShowTipsEditDialog(
                CloneTips(SelectedTips),
                false,
                _tipsCache.ToList(),
                _service);

            if (result == null)
            {
                return;
            }

            RunMutationOperation(async delegate ()
            {
                await Task.Run(delegate () { _service.UpdateTipsItem(result); });
                await RefreshTipsCoreAsync(result.Id);

                _dialogService.ShowInfo("Запись TIPS обновлена.");
            });
        }

        /// <summary>
        /// The row is captured before confirmation, so the closure keeps its id even if the
        /// selection moves. When the service reports IsDeleted false, only its warning is shown and
        /// nothing is reloaded. After a successful delete, the reload falls back to the old TIPS
        /// id, no longer finds it, and leaves no TIPS selected.
        /// </summary>
        private void DeleteTipsAsync()
        {
            if (SelectedTips == null)
            {
                return;
            }

            TipsDirectoryItem selected = SelectedTips;
            if (!_dialogService.Confirm(string.Format("Удалить тип СИ \"{0}\"?", selected.TypeName)))
            {
                return;
            }

            RunMutationOperation(async delegate ()
            {
                DirectoryDeleteResult result = await Task.Run(delegate () { return _service.DeleteTipsItem(selected.Id); });
                if (!result.IsDeleted)
                {
                    _dialogService.ShowWarning(result.WarningMessage);
                    return;
                }

                await RefreshTipsCoreAsync(null);

                _dialogService.ShowInfo("Запись TIPS удалена.");
            });
        }

        /// <summary>
        /// Hands a copy of the TIPS row and the service to a separate manager dialog; nothing in
        /// this view model is reloaded afterwards.
        /// </summary>
        private void ManageTpvdkl()
        {
            if (SelectedTips != null)
            {
                _dialogService.ShowTpvdklManagerDialog(CloneTips(SelectedTips), _service);
            }
        }

        /// <summary>
        /// The new row is prefilled with the selected TIPS id, and the dialog receives a separate
        /// list holding the current unfiltered TPRZ rows.
        /// </summary>
        private void AddTprzAsync()
        {
            if (SelectedTips == null)
            {
                return;
            }

            TprzDirectoryItem result = _dialogService.ShowTprzEditDialog(
                new TprzDirectoryItem { TipsId = SelectedTips.Id },
                true,
                _currentTprzCache.ToList(),
                _service);

            if (result == null)
            {
                return;
            }

            RunMutationOperation(async delegate ()
            {
                int createdId = await Task.Run(delegate () { return _service.AddTprzItem(result); });
                // RefreshTipsCoreAsync keeps the TPRZ that was selected before, not the new one.
                // When a different row ended up selected, a second TPRZ reload with createdId
                // moves the selection. Example: TPRZ 40 selected, new id 57; the first reload
                // reselects 40, the check sees 40 ≠ 57, and the TPRZ list is reloaded selecting
                // 57.
                await RefreshTipsCoreAsync(result.TipsId);

                if (SelectedTips != null && SelectedTips.Id == result.TipsId && SelectedTprz != null && SelectedTprz.Id != createdId)
                {
                    await RefreshTprzCoreAsync(result.TipsId, createdId);
                }

                _dialogService.ShowInfo("Запись TPRZ добавлена.");
            });
        }

        /// <summary>
        /// Follows AddTprzAsync: a copy is edited, and a second TPRZ reload moves the selection
        /// onto the edited row if the TIPS reload selected another one.
        /// </summary>
        private void EditTprzAsync()
        {
            if (SelectedTprz == null)
            {
                return;
            }

            TprzDirectoryItem result = _dialogService.ShowTprzEditDialog(
                CloneTprz(SelectedTprz),
                false,
                _currentTprzCache.ToList(),
                _service);

            if (result == null)
            {
                return;
            }

            RunMutationOperation(async delegate ()
            {
                await Task.Run(delegate () { _service.UpdateTprzItem(result); });
                await RefreshTipsCoreAsync(result.TipsId);

                if (SelectedTips != null && SelectedTips.Id == result.TipsId && SelectedTprz != null && SelectedTprz.Id != result.Id)
                {
                    await RefreshTprzCoreAsync(result.TipsId, result.Id);
                }

                _dialogService.ShowInfo("Запись TPRZ обновлена.");
            });
        }

        /// <summary>
        /// After a successful delete, with the same TIPS still selected, the TIPS reload tries to
        /// keep the deleted TPRZ id. That id is gone, so no TPRZ row ends up selected and both leaf
        /// tables are cleared.
        /// </summary>
        private void DeleteTprzAsync()
        {
            if (SelectedTprz == null)
            {
                return;
            }

            TprzDirectoryItem selected = SelectedTprz;
            if (!_dialogService.Confirm(string.Format("Удалить типоразмер \"{0}\"?", selected.RangeText)))
            {
                return;
            }

            RunMutationOperation(async delegate ()
            {
                DirectoryDeleteResult result = await Task.Run(delegate () { return _service.DeleteTprzItem(selected.Id); });
                if (!result.IsDeleted)
                {
                    _dialogService.ShowWarning(result.WarningMessage);
                    return;
                }

                await RefreshTipsCoreAsync(selected.TipsId);

                _dialogService.ShowInfo("Запись TPRZ удалена.");
            });
        }

        /// <summary>
        /// Refuses to open the dialog while the selected TPRZ has no TPRMK rows and shows a warning
        /// instead. TprmkItems is the loaded TPRMK table for that TPRZ.
        /// </summary>
        private void AddTprmcpAsync()
        {
            if (SelectedTprz == null)
            {
                return;
            }

            if (TprmkItems.Count == 0)
            {
                _dialogService.ShowWarning("Сначала заполните таблицу TPRMK для выбранного типоразмера, затем добавляйте цикл и период в TPRMCP.");
                return;
            }

            // The dialog receives a separate list of the TPRMCP rows currently loaded for this
            // TPRZ.
            TprmcpDirectoryItem result = _dialogService.ShowTprmcpEditDialog(
                new TprmcpDirectoryItem { TypeSizeId = SelectedTprz.Id },
                true,
                TprmcpItems.ToList(),
                _service);

            if (result == null)
            {
                return;
            }

            RunMutationOperation(async delegate ()
            {
                int createdId = await Task.Run(delegate () { return _service.AddTprmcpItem(result); });
                // SelectedTprz is read at this point, after the service call. The new id is passed
                // so the new TPRMCP row is selected; TPRMK falls back to its first row because
                // null is passed for it.
                await RefreshLeafTablesCoreAsync(SelectedTprz.Id, createdId, null);

                _dialogService.ShowInfo("Запись TPRMCP добавлена.");
            });
        }

        /// <summary>
        /// Edits a copy, then reloads both leaf tables of the edited row's own TypeSizeId and
        /// reselects the row by id.
        /// </summary>
        private void EditTprmcpAsync()
        {
            if (SelectedTprmcp == null)
            {
                return;
            }

            TprmcpDirectoryItem result = _dialogService.ShowTprmcpEditDialog(
                CloneTprmcp(SelectedTprmcp),
                false,
                TprmcpItems.ToList(),
                _service);

            if (result == null)
            {
                return;
            }

            RunMutationOperation(async delegate ()
            {
                await Task.Run(delegate () { _service.UpdateTprmcpItem(result); });
                await RefreshLeafTablesCoreAsync(result.TypeSizeId, result.Id, null);

                _dialogService.ShowInfo("Запись TPRMCP обновлена.");
            });
        }

        /// <summary>
        /// Passing null for both ids after the delete makes each leaf table select its first
        /// remaining row, or nothing when it is empty.
        /// </summary>
        private void DeleteTprmcpAsync()
        {
            if (SelectedTprmcp == null)
            {
                return;
            }

            TprmcpDirectoryItem selected = SelectedTprmcp;
            if (!_dialogService.Confirm(string.Format("Удалить период МК \"{0}\" мес.?", selected.PeriodMonths)))
            {
                return;
            }

            RunMutationOperation(async delegate ()
            {
                DirectoryDeleteResult result = await Task.Run(delegate () { return _service.DeleteTprmcpItem(selected.Id); });
                if (!result.IsDeleted)
                {
                    _dialogService.ShowWarning(result.WarningMessage);
                    return;
                }

                await RefreshLeafTablesCoreAsync(selected.TypeSizeId, null, null);

                _dialogService.ShowInfo("Запись TPRMCP удалена.");
            });
        }

        /// <summary>
        /// Unlike AddTprmcpAsync, this has no precondition beyond a selected TPRZ, which is the
        /// only way TprmkItems becomes non-empty.
        /// </summary>
        private void AddTprmkAsync()
        {
            if (SelectedTprz == null)
            {
                return;
            }

            TprmkDirectoryItem result = _dialogService.ShowTprmkEditDialog(
                new TprmkDirectoryItem { TypeSizeId = SelectedTprz.Id },
                true,
                TprmkItems.ToList(),
                _service);

            if (result == null)
            {
                return;
            }

            RunMutationOperation(async delegate ()
            {
                int createdId = await Task.Run(delegate () { return _service.AddTprmkItem(result); });
                // Selects the new TPRMK row by id; the TPRMCP selection falls back to its first
                // row.
                await RefreshLeafTablesCoreAsync(SelectedTprz.Id, null, createdId);

                _dialogService.ShowInfo("Запись TPRMK добавлена.");
            });
        }

        /// <summary>
        /// Mirrors EditTprmcpAsync for the TPRMK table.
        /// </summary>
        private void EditTprmkAsync()
        {
            if (SelectedTprmk == null)
            {
                return;
            }

            TprmkDirectoryItem result = _dialogService.ShowTprmkEditDialog(
                CloneTprmk(SelectedTprmk),
                false,
                TprmkItems.ToList(),
                _service);

            if (result == null)
            {
                return;
            }

            RunMutationOperation(async delegate ()
            {
                await Task.Run(delegate () { _service.UpdateTprmkItem(result); });
                await RefreshLeafTablesCoreAsync(result.TypeSizeId, null, result.Id);

                _dialogService.ShowInfo("Запись TPRMK обновлена.");
            });
        }

        /// <summary>
        /// Mirrors DeleteTprmcpAsync: a refused delete shows the service warning, and a successful
        /// one reloads both leaf tables selecting their first rows.
        /// </summary>
        private void DeleteTprmkAsync()
        {
            if (SelectedTprmk == null)
            {
                return;
            }

            TprmkDirectoryItem selected = SelectedTprmk;
            if (!_dialogService.Confirm(string.Format("Удалить регламент МК \"{0}\"?", selected.VerificationTypeName)))
            {
                return;
            }

            RunMutationOperation(async delegate ()
            {
                DirectoryDeleteResult result = await Task.Run(delegate () { return _service.DeleteTprmkItem(selected.Id); });
                if (!result.IsDeleted)
                {
                    _dialogService.ShowWarning(result.WarningMessage);
                    return;
                }

                await RefreshLeafTablesCoreAsync(selected.TypeSizeId, null, null);

                _dialogService.ShowInfo("Запись TPRMK удалена.");
            });
        }

        /// <summary>
        /// Sets IsBusy for the whole operation, including nested reloads, and always clears it in
        /// finally. Any exception from operation is shown through ShowError and not rethrown, so a
        /// caller awaiting this never sees the fault.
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
        /// Same as ExecuteBusyOperationAsync, except that an InvalidOperationException is shown as
        /// a warning rather than an error. The specific catch clause has to precede the general
        /// one.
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
        /// Reloads the TIPS list and the full TPRZ search index in parallel, rebuilds the filtered
        /// view, then cascades down to TPRZ and the leaf tables. The current ids are captured first
        /// because ApplyTipsFilter replaces SelectedTips.
        /// </summary>
        private async Task RefreshTipsCoreAsync(int? tipsIdToSelect)
        {
            int? currentTipsId = SelectedTips != null ? SelectedTips.Id : (int?)null;
            int? currentTprzId = SelectedTprz != null ? SelectedTprz.Id : (int?)null;

            Task<IReadOnlyList<TipsDirectoryItem>> tipsTask = Task.Run(delegate ()
            {
                return (IReadOnlyList<TipsDirectoryItem>)_service.LoadTipsItems();
            });
            Task<IReadOnlyList<TprzDirectoryItem>> tprzSearchTask = Task.Run(delegate ()
            {
                return (IReadOnlyList<TprzDirectoryItem>)_service.LoadTprzSearchItems();
            });

            // If either load throws, the await rethrows before the caches are touched, so the old
            // rows and index stay in place.
            await Task.WhenAll(tipsTask, tprzSearchTask);

            _tipsCache = tipsTask.Result.ToList();
            // The index is rebuilt from scratch, so a TIPS with no TPRZ rows has no key and can
            // match the search only through its own fields.
            _tprzSearchIndex.Clear();
            foreach (IGrouping<int, TprzDirectoryItem> group in tprzSearchTask.Result.GroupBy(delegate (TprzDirectoryItem item) { return item.TipsId; }))
            {
                _tprzSearchIndex[group.Key] = group.ToList();
            }

            // An explicit id takes precedence over the current one; see ApplyTipsFilter for what
            // happens when that id is filtered out.
            ApplyTipsFilter(tipsIdToSelect ?? currentTipsId);

            // With no TIPS selected, every lower level is emptied. The setters fire, but every
            // caller of this method has set IsBusy, so they start no loads.
            if (SelectedTips == null)
            {
                _currentTprzCache = new List<TprzDirectoryItem>();
                TprzItems.Clear();
                TprmcpItems.Clear();
                TprmkItems.Clear();
                SelectedTprz = null;
                SelectedTprmcp = null;
                SelectedTprmk = null;
                UpdateStatus();
                return;
            }

            // The previous TPRZ id is reused only when the same TIPS is still selected. Example:
            // TIPS 5 with TPRZ 40 selected, reload with tipsIdToSelect 7; TIPS 7 is selected,
            // tprzIdToSelect is null, and its first TPRZ row is selected.
            int? tprzIdToSelect = currentTipsId.HasValue && currentTipsId.Value == SelectedTips.Id ? currentTprzId : null;
            await RefreshTprzCoreAsync(SelectedTips.Id, tprzIdToSelect);
            UpdateStatus();
        }

        /// <summary>
        /// Loads the TPRZ rows of one TIPS, replaces that TIPS's entry in the search index,
        /// refilters, and then reloads the leaf tables of the resulting TPRZ selection.
        /// </summary>
        private async Task RefreshTprzCoreAsync(int tipsId, int? tprzIdToSelect)
        {
            // The old TPRZ selection counts only if it belongs to tipsId. After a busy TIPS
            // change, SelectedTprz may still hold a row of the previous TIPS, because the setter
            // skipped its reload.
            int? currentTprzId = SelectedTprz != null && SelectedTprz.TipsId == tipsId ? SelectedTprz.Id : (int?)null;
            int? currentTprmcpId = SelectedTprmcp != null ? SelectedTprmcp.Id : (int?)null;
            int? currentTprmkId = SelectedTprmk != null ? SelectedTprmk.Id : (int?)null;

            IReadOnlyList<TprzDirectoryItem> rows = await Task.Run(delegate ()
            {
                return (IReadOnlyList<TprzDirectoryItem>)_service.LoadTprzItems(tipsId);
            });

            _currentTprzCache = rows.ToList();
            // The index gets its own list, so replacing or clearing _currentTprzCache later leaves
            // the index entry intact.
            _tprzSearchIndex[tipsId] = _currentTprzCache.ToList();

            ApplyTprzFilter(tprzIdToSelect ?? currentTprzId);

            if (SelectedTprz == null)
            {
                TprmcpItems.Clear();
                TprmkItems.Clear();
                SelectedTprmcp = null;
                SelectedTprmk = null;
                UpdateStatus();
                return;
            }

            // Leaf selections are kept only while the same TPRZ stays selected; otherwise null
            // makes each leaf table select its first row.
            int? tprmcpIdToSelect = currentTprzId.HasValue && currentTprzId.Value == SelectedTprz.Id ? currentTprmcpId : null;
            int? tprmkIdToSelect = currentTprzId.HasValue && currentTprzId.Value == SelectedTprz.Id ? currentTprmkId : null;

            await RefreshLeafTablesCoreAsync(SelectedTprz.Id, tprmcpIdToSelect, tprmkIdToSelect);
            UpdateStatus();
        }

        /// <summary>
        /// Loads both leaf tables of one TPRZ in parallel and replaces their contents. Setting the
        /// leaf selections starts no further loads. A given id that is not found leaves that
        /// selection null; a null id selects the first row, or null when the table is empty.
        /// </summary>
        private async Task RefreshLeafTablesCoreAsync(int typeSizeId, int? tprmcpIdToSelect, int? tprmkIdToSelect)
        {
            Task<IReadOnlyList<TprmkDirectoryItem>> tprmkTask = Task.Run(delegate ()
            {
                return (IReadOnlyList<TprmkDirectoryItem>)_service.LoadTprmkItems(typeSizeId);
            });
            Task<IReadOnlyList<TprmcpDirectoryItem>> tprmcpTask = Task.Run(delegate ()
            {
                return (IReadOnlyList<TprmcpDirectoryItem>)_service.LoadTprmcpItems(typeSizeId);
            });

            await Task.WhenAll(tprmcpTask, tprmkTask);

            TprmkItems.Clear();
            foreach (TprmkDirectoryItem item in tprmkTask.Result)
            {
                TprmkItems.Add(item);
            }
            SelectedTprmk = tprmkIdToSelect.HasValue ? TprmkItems.FirstOrDefault(delegate (TprmkDirectoryItem item) { return item.Id == tprmkIdToSelect.Value; }) : TprmkItems.FirstOrDefault();

            TprmcpItems.Clear();
            foreach (TprmcpDirectoryItem item in tprmcpTask.Result)
            {
                TprmcpItems.Add(item);
            }
            SelectedTprmcp = tprmcpIdToSelect.HasValue ? TprmcpItems.FirstOrDefault(delegate (TprmcpDirectoryItem item) { return item.Id == tprmcpIdToSelect.Value; }) : TprmcpItems.FirstOrDefault();

            UpdateStatus();
        }

        /// <summary>
        /// Refilters all levels from the cached rows; the service is called only if the TIPS
        /// selection changes as a result.
        /// </summary>
        private void ApplySearchFilter()
        {
            if (IsBusy)
            {
                return;
            }

            int? currentTipsId = SelectedTips != null ? SelectedTips.Id : (int?)null;
            int? currentTprzId = SelectedTprz != null ? SelectedTprz.Id : (int?)null;

            ApplyTipsFilter(currentTipsId);

            // The search left no TIPS visible or dropped the selected one, so the lower levels are
            // cleared locally.
            if (SelectedTips == null)
            {
                _currentTprzCache = new List<TprzDirectoryItem>();
                TprzItems.Clear();
                TprmcpItems.Clear();
                TprmkItems.Clear();
                SelectedTprz = null;
                SelectedTprmcp = null;
                SelectedTprmk = null;
                return;
            }

            // If filtering changed the TIPS selection, the SelectedTips setter has already started
            // a TPRZ reload for the new row, because IsBusy was false. The local TPRZ refilter is
            // done only when the same TIPS is still selected.
            if (currentTipsId.HasValue && currentTipsId.Value == SelectedTips.Id)
            {
                ApplyTprzFilter(currentTprzId);
            }
        }

        private void ApplyTipsFilter(int? preferredTipsId)
        {
            List<TipsDirectoryItem> rows = _tipsCache.Where(delegate (TipsDirectoryItem item) { return MatchesTipsSearch(item); }).ToList();
            TipsItems.Clear();
            foreach (TipsDirectoryItem item in rows)
            {
                TipsItems.Add(item);
            }

            // The id lookup uses FirstOrDefault with a predicate, so a preferred id that is
            // filtered out yields null, not the first row. Only a null id falls back to the first
            // visible row.
            SelectedTips = preferredTipsId.HasValue
                ? TipsItems.FirstOrDefault(delegate (TipsDirectoryItem item) { return item.Id == preferredTipsId.Value; })
                : TipsItems.FirstOrDefault();
        }

        /// <summary>
        /// When the selected TIPS matches the search by its own fields, all of its TPRZ rows are
        /// shown; otherwise only the TPRZ rows whose own fields match. Example: search "abc" with
        /// TIPS TypeName "ABC-1" shows every TPRZ. A TIPS matched only through a TPRZ with range
        /// "abc 0-10" shows just that row. An empty search matches everything, so all rows show.
        /// </summary>
        private void ApplyTprzFilter(int? preferredTprzId)
        {
            TipsDirectoryItem selectedTips = SelectedTips;
            bool showAllTypeSizes = selectedTips != null && MatchesTipsOwnFields(selectedTips);
            List<TprzDirectoryItem> rows = _currentTprzCache.Where(delegate (TprzDirectoryItem item) { return showAllTypeSizes || MatchesTprzOwnFields(item); }).ToList();
            TprzItems.Clear();
            foreach (TprzDirectoryItem item in rows)
            {
                TprzItems.Add(item);
            }

            SelectedTprz = preferredTprzId.HasValue
                ? TprzItems.FirstOrDefault(delegate (TprzDirectoryItem item) { return item.Id == preferredTprzId.Value; })
                : TprzItems.FirstOrDefault();
        }

        /// <summary>
        /// A TIPS row passes when the search is empty, when its own fields match, or when any of
        /// its indexed TPRZ rows matches. Searching for a TPRZ value therefore still lists the TIPS
        /// that owns it.
        /// </summary>
        private bool MatchesTipsSearch(TipsDirectoryItem item)
        {
            if (item == null)
            {
                return false;
            }

            if (IsSearchEmpty())
            {
                return true;
            }

            if (MatchesTipsOwnFields(item))
            {
                return true;
            }

            List<TprzDirectoryItem> typeSizes;
            return _tprzSearchIndex.TryGetValue(item.Id, out typeSizes) &&
                typeSizes.Any(delegate (TprzDirectoryItem typeSize) { return MatchesTprzOwnFields(typeSize); });
        }

        /// <summary>
        /// Numeric ids and codes are converted to strings so they can be searched as text. A null
        /// item yields only nulls, which MatchesSearchTokens drops, so it matches only an empty
        /// search.
        /// </summary>
        private bool MatchesTipsOwnFields(TipsDirectoryItem item)
        {
            return MatchesSearchTokens(
                item == null ? null : item.Id.ToString(),
                item == null ? null : item.MeasurementAreaName,
                item == null ? null : item.InstrumentName,
                item == null ? null : item.TypeName,
                item == null ? null : item.CategoryName,
                item == null ? null : item.DesignName,
                item == null ? null : item.RegistryTypeNumber,
                item == null ? null : item.VniimsTypeCode.ToString(),
                item == null ? null : item.MetrControlCode,
                item == null ? null : item.Notes);
        }

        /// <summary>
        /// Same as MatchesTipsOwnFields, over the TPRZ fields that the filter and the search index
        /// use.
        /// </summary>
        private bool MatchesTprzOwnFields(TprzDirectoryItem item)
        {
            return MatchesSearchTokens(
                item == null ? null : item.Id.ToString(),
                item == null ? null : item.RangeText,
                item == null ? null : item.AccuracyText,
                item == null ? null : item.CompletenessName,
                item == null ? null : item.RegistryTypeSizeNumber,
                item == null ? null : item.ServiceCode,
                item == null ? null : item.VniimsTypeSizeCode.ToString());
        }

        private bool IsSearchEmpty()
        {
            return string.IsNullOrWhiteSpace(SearchText);
        }

        /// <summary>
        /// Every token must occur somewhere in the joined, upper-cased values, in any order, and
        /// each token may come from a different field. The ordinal comparison on upper-cased text
        /// makes matching case-insensitive. Example: tokens "ABC" and "12" match a row with Id 12
        /// and TypeName "Abc-3".
        /// </summary>
        private bool MatchesSearchTokens(params string[] values)
        {
            string[] tokens = GetSearchTokens();
            if (tokens.Length == 0)
            {
                return true;
            }

            string haystack = string.Join(" ", values.Where(delegate (string value) { return !string.IsNullOrWhiteSpace(value); })).ToUpperInvariant();
            return tokens.All(delegate (string token) { return haystack.IndexOf(token, StringComparison.Ordinal) >= 0; });
        }

        /// <summary>
        /// Splits on spaces, tabs and line breaks and drops empty pieces, so "  abc   12" gives
        /// "ABC" and "12". Null or blank text gives no tokens, which MatchesSearchTokens treats as
        /// a match.
        /// </summary>
        private string[] GetSearchTokens()
        {
            return (SearchText ?? string.Empty)
                .Split(new[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(delegate (string token) { return token.Trim().ToUpperInvariant(); })
                .Where(delegate (string token) { return token.Length > 0; })
                .ToArray();
        }

        /// <summary>
        /// Reloads everything from the service while keeping the current TIPS. TPRZ and leaf
        /// selections are kept by id while their parent row is unchanged.
        /// </summary>
        private void RefreshAsync()
        {
            RunBusyOperation(async delegate ()
            {
                await RefreshTipsCoreAsync(SelectedTips != null ? SelectedTips.Id : (int?)null);
            });
        }

        /// <summary>
        /// Does work only when the TIPS selection changes outside a busy operation, for example by
        /// the user or by ApplySearchFilter. The selection is read again inside the operation,
        /// after IsBusy is set, and a null selection clears the lower levels.
        /// </summary>
        private void LoadTprzForSelection()
        {
            if (IsBusy)
            {
                return;
            }

            RunBusyOperation(async delegate ()
            {
                if (SelectedTips == null)
                {
                    _currentTprzCache = new List<TprzDirectoryItem>();
                    TprzItems.Clear();
                    TprmcpItems.Clear();
                    TprmkItems.Clear();
                    SelectedTprz = null;
                    SelectedTprmcp = null;
                    SelectedTprmk = null;
                    UpdateStatus();
                    return;
                }

                await RefreshTprzCoreAsync(SelectedTips.Id, null);
            });
        }

        /// <summary>
        /// Counterpart of LoadTprzForSelection for the leaf tables of the selected TPRZ.
        /// </summary>
        private void LoadLeafTablesForSelection()
        {
            if (IsBusy)
            {
                return;
            }

            RunBusyOperation(async delegate ()
            {
                if (SelectedTprz == null)
                {
                    TprmcpItems.Clear();
                    TprmkItems.Clear();
                    SelectedTprmcp = null;
                    SelectedTprmk = null;
                    UpdateStatus();
                    return;
                }

                await RefreshLeafTablesCoreAsync(SelectedTprz.Id, null, null);
            });
        }

        /// <summary>
        /// The casts hold because the constructor creates every command as a RelayCommand. A
        /// command added there must also be listed here, or its enabled state won't follow IsBusy
        /// and selection changes.
        /// </summary>
        private void RaiseCommandStates()
        {
            ((RelayCommand)AddTipsCommand).RaiseCanExecuteChanged();
            ((RelayCommand)EditTipsCommand).RaiseCanExecuteChanged();
            ((RelayCommand)DeleteTipsCommand).RaiseCanExecuteChanged();
            ((RelayCommand)ManageTpvdklCommand).RaiseCanExecuteChanged();

            ((RelayCommand)AddTprzCommand).RaiseCanExecuteChanged();
            ((RelayCommand)EditTprzCommand).RaiseCanExecuteChanged();
            ((RelayCommand)DeleteTprzCommand).RaiseCanExecuteChanged();

            ((RelayCommand)AddTprmcpCommand).RaiseCanExecuteChanged();
            ((RelayCommand)EditTprmcpCommand).RaiseCanExecuteChanged();
            ((RelayCommand)DeleteTprmcpCommand).RaiseCanExecuteChanged();

            ((RelayCommand)AddTprmkCommand).RaiseCanExecuteChanged();
            ((RelayCommand)EditTprmkCommand).RaiseCanExecuteChanged();
            ((RelayCommand)DeleteTprmkCommand).RaiseCanExecuteChanged();

            ((RelayCommand)RefreshCommand).RaiseCanExecuteChanged();
        }

        /// <summary>
        /// async void lets command handlers and setters start an operation without awaiting it.
        /// ExecuteBusyOperationAsync already reports errors from operation, so this catch only sees
        /// exceptions raised while reporting an error or resetting IsBusy. It clears IsBusy again
        /// so the commands don't stay disabled.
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
        /// Same wrapper for ExecuteMutationOperationAsync.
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

        /// <summary>
        /// Shows filtered/total counts for TIPS and TPRZ and plain counts for the leaf tables,
        /// prefixed by the trimmed search text when there is one. Example: 3 of 120 TIPS shown and
        /// 2 of 5 TPRZ gives "TIPS: 3/120. TPRZ: 2/5." followed by the leaf counts.
        /// </summary>
        private void UpdateStatus()
        {
            string searchText = string.IsNullOrWhiteSpace(SearchText) ? null : SearchText.Trim();
            StatusText = string.Format(
                "{0}TIPS: {1}/{2}. TPRZ: {3}/{4}. TPRMK: {5}. TPRMCP: {6}.",
                string.IsNullOrWhiteSpace(searchText) ? string.Empty : string.Format("Поиск: \"{0}\". ", searchText),
                TipsItems.Count,
                _tipsCache.Count,
                TprzItems.Count,
                _currentTprzCache.Count,
                TprmkItems.Count,
                TprmcpItems.Count);
        }

        /// <summary>
        /// Field-by-field copy handed to the edit and manager dialogs so they work on a detached
        /// object. A property added to TipsDirectoryItem but not copied here reaches the dialog
        /// with its default value.
        /// </summary>
        private static TipsDirectoryItem CloneTips(TipsDirectoryItem source)
        {
            return new TipsDirectoryItem
            {
                Id = source.Id,
                MeasurementAreaId = source.MeasurementAreaId,
                MeasurementAreaName = source.MeasurementAreaName,
                InstrumentNameId = source.InstrumentNameId,
                InstrumentName = source.InstrumentName,
                CategoryId = source.CategoryId,
                CategoryName = source.CategoryName,
                DesignId = source.DesignId,
                DesignName = source.DesignName,
                TypeName = source.TypeName,
                ServiceLifeYears = source.ServiceLifeYears,
                RegistryPeriodMonths = source.RegistryPeriodMonths,
                RegistryTypeNumber = source.RegistryTypeNumber,
                VniimsTypeCode = source.VniimsTypeCode,
                MetrControlCode = source.MetrControlCode,
                Notes = source.Notes,
                IsSpecialPurpose = source.IsSpecialPurpose,
                IsMkPrimaryOnly = source.IsMkPrimaryOnly
            };
        }

        /// <summary>
        /// Detached copy for the TPRZ edit dialog. TipsId is copied so that after saving, the
        /// reload can find the owning TIPS through result.TipsId.
        /// </summary>
        private static TprzDirectoryItem CloneTprz(TprzDirectoryItem source)
        {
            return new TprzDirectoryItem
            {
                Id = source.Id,
                TipsId = source.TipsId,
                CompletenessId = source.CompletenessId,
                CompletenessName = source.CompletenessName,
                RangeText = source.RangeText,
                AccuracyText = source.AccuracyText,
                VniimsTypeSizeCode = source.VniimsTypeSizeCode,
                RegistryTypeSizeNumber = source.RegistryTypeSizeNumber,
                ServiceCode = source.ServiceCode
            };
        }

        /// <summary>
        /// Detached copy for the TPRMCP edit dialog. TypeSizeId is copied because the post-edit
        /// reload uses result.TypeSizeId.
        /// </summary>
        private static TprmcpDirectoryItem CloneTprmcp(TprmcpDirectoryItem source)
        {
            return new TprmcpDirectoryItem
            {
                Id = source.Id,
                TypeSizeId = source.TypeSizeId,
                CycleId = source.CycleId,
                CycleName = source.CycleName,
                GroupId = source.GroupId,
                GroupName = source.GroupName,
                PeriodMonths = source.PeriodMonths,
                Comment = source.Comment
            };
        }

        /// <summary>
        /// Detached copy for the TPRMK edit dialog. As with the other clones, any property not
        /// listed here is lost in the edited result.
        /// </summary>
        private static TprmkDirectoryItem CloneTprmk(TprmkDirectoryItem source)
        {
            return new TprmkDirectoryItem
            {
                Id = source.Id,
                TypeSizeId = source.TypeSizeId,
                VerificationTypeId = source.VerificationTypeId,
                VerificationTypeName = source.VerificationTypeName,
                OrganizationId = source.OrganizationId,
                OrganizationName = source.OrganizationName,
                QualificationId = source.QualificationId,
                QualificationName = source.QualificationName,
                GroupId = source.GroupId,
                GroupName = source.GroupName,
                PlaceId = source.PlaceId,
                PlaceName = source.PlaceName,
                Cost = source.Cost,
                ExtraCost = source.ExtraCost,
                RushMarkup = source.RushMarkup,
                TimeNormHours = source.TimeNormHours,
                TimeNormCode = source.TimeNormCode,
                VerifierCount = source.VerifierCount,
                VerificationCode = source.VerificationCode,
                NormDocHours = source.NormDocHours
            };
        }
    }
}
