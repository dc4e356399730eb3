/*
 * Drives a four-level directory window: persons (PRSN), each person's employment records (PRFR),
 * and two sibling lists (PRFRVD and PRDSPV) for the selected employment. The view model's own
 * service calls run through PrsnDirectoryService on thread-pool tasks inside a busy wrapper that
 * sets IsBusy and turns exceptions into dialog messages. Add and edit actions get an item from
 * IPrsnDirectoryDialogService, which returns the item to save or null on cancel; the service call
 * then runs, and the whole tree reloads with selections restored by id. When idle, changing
 * SelectedPrsn or SelectedPrfr reloads the level below it. During a refresh, IsBusy blocks those
 * reloads, and RefreshPrsnCoreAsync loads each level in turn itself. The full person list is held
 * in a cache and filtered in memory by SearchText.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Collections.ObjectModel;

namespace ZALNOREL
{
    /// <summary>
    /// Минимальная ViewModel для управления записями PRSN, PRFR, PRFRVD и PRDSPV.
    /// </summary>
    internal sealed class PrsnDirectoryWindowViewModel : ObservableObject
    {
        /// <summary>
        /// Shows edit dialogs, confirmations and info, warning and error messages; every
        /// user-facing outcome of a command goes through it.
        /// </summary>
        private readonly IPrsnDirectoryDialogService _dialogService;
        private readonly PrsnDirectoryService _service;

        private bool _isBusy;
        /// <summary>
        /// Full, unfiltered person list from the last load; PrsnItems holds only the rows that
        /// match the search, and the status line shows both counts.
        /// </summary>
        private List<PrsnDirectoryItem> _prsnCache;
        private string _searchText;
        private PrdspvDirectoryItem _selectedPrdspv;
        private PrfrDirectoryItem _selectedPrfr;
        private PrfrvdDirectoryItem _selectedPrfrvd;
        private PrsnDirectoryItem _selectedPrsn;
        private string _statusText;

        /// <summary>
        /// Every command's can-execute test includes !IsBusy, so all buttons are disabled while any
        /// load or mutation runs; RaiseCommandStates re-queries them when IsBusy or a selection
        /// changes.
        /// </summary>
        public PrsnDirectoryWindowViewModel(
            PrsnDirectoryService service,
            IPrsnDirectoryDialogService dialogService)
        {
            _service = service;
            _dialogService = dialogService;
            // Starts empty rather than null so that UpdateStatus and the add/edit person dialogs
            // can read it before the first load.
            _prsnCache = new List<PrsnDirectoryItem>();

            PrsnItems = new ObservableCollection<PrsnDirectoryItem>();
            PrfrItems = new ObservableCollection<PrfrDirectoryItem>();
            PrfrvdItems = new ObservableCollection<PrfrvdDirectoryItem>();
            PrdspvItems = new ObservableCollection<PrdspvDirectoryItem>();

            // Command bodies call void methods that start work with async void runners, so Execute
            // returns before the work finishes; IsBusy is set synchronously inside the runner,
            // which blocks a second click at once.
            AddPrsnCommand = new RelayCommand(delegate (object parameter) { AddPrsnAsync(); }, delegate (object parameter) { return !IsBusy; });
            EditPrsnCommand = new RelayCommand(delegate (object parameter) { EditPrsnAsync(); }, delegate (object parameter) { return !IsBusy && SelectedPrsn != null; });
            DeletePrsnCommand = new RelayCommand(delegate (object parameter) { DeletePrsnAsync(); }, delegate (object parameter) { return !IsBusy && SelectedPrsn != null; });

            // Child-level adds need a parent: PRFR needs a selected person, and both PRFRVD and
            // PRDSPV need a selected employment, whose EmploymentId becomes the new row's key.
            AddPrfrCommand = new RelayCommand(delegate (object parameter) { AddPrfrAsync(); }, delegate (object parameter) { return !IsBusy && SelectedPrsn != null; });
            EditPrfrCommand = new RelayCommand(delegate (object parameter) { EditPrfrAsync(); }, delegate (object parameter) { return !IsBusy && SelectedPrfr != null; });
            DeletePrfrCommand = new RelayCommand(delegate (object parameter) { DeletePrfrAsync(); }, delegate (object parameter) { return !IsBusy && SelectedPrfr != null; });

            AddPrfrvdCommand = new RelayCommand(delegate (object parameter) { AddPrfrvdAsync(); }, delegate (object parameter) { return !IsBusy && SelectedPrfr != null; });
            EditPrfrvdCommand = new RelayCommand(delegate (object parameter) { EditPrfrvdAsync(); }, delegate (object parameter) { return !IsBusy && SelectedPrfrvd != null; });
            DeletePrfrvdCommand = new RelayCommand(delegate (object parameter) { DeletePrfrvdAsync(); }, delegate (object parameter) { return !IsBusy && SelectedPrfrvd != null; });

            AddPrdspvCommand = new RelayCommand(delegate (object parameter) { AddPrdspvAsync(); }, delegate (object parameter) { return !IsBusy && SelectedPrfr != null; });
            EditPrdspvCommand = new RelayCommand(delegate (object parameter) { EditPrdspvAsync(); }, delegate (object parameter) { return !IsBusy && SelectedPrdspv != null; });
            DeletePrdspvCommand = new RelayCommand(delegate (object parameter) { DeletePrdspvAsync(); }, delegate (object parameter) { return !IsBusy && SelectedPrdspv != null; });

            RefreshCommand = new RelayCommand(delegate (object parameter) { RefreshAsync(); }, delegate (object parameter) { return !IsBusy; });
            // Gives StatusText an initial value (all counts zero) before InitializeAsync loads any
            // data.
            UpdateStatus();
        }

        public ICommand AddPrdspvCommand { get; private set; }
        public ICommand AddPrfrCommand { get; private set; }
        public ICommand AddPrfrvdCommand { get; private set; }
        public ICommand AddPrsnCommand { get; private set; }
        public ICommand DeletePrdspvCommand { get; private set; }
        public ICommand DeletePrfrCommand { get; private set; }
        public ICommand DeletePrfrvdCommand { get; private set; }
        public ICommand DeletePrsnCommand { get; private set; }
        public ICommand EditPrdspvCommand { get; private set; }
        public ICommand EditPrfrCommand { get; private set; }
        public ICommand EditPrfrvdCommand { get; private set; }
        public ICommand EditPrsnCommand { get; private set; }
        public ObservableCollection<PrdspvDirectoryItem> PrdspvItems { get; private set; }
        public ObservableCollection<PrfrDirectoryItem> PrfrItems { get; private set; }
        public ObservableCollection<PrfrvdDirectoryItem> PrfrvdItems { get; private set; }
        public ObservableCollection<PrsnDirectoryItem> PrsnItems { get; private set; }
        public ICommand RefreshCommand { get; private set; }

        public bool IsBusy
        {
            get { return _isBusy; }
            // Only a real change re-raises the command states, so every command refreshes its
            // enabled state when an operation starts and ends.
            private set { if (SetProperty(ref _isBusy, value)) { RaiseCommandStates(); } }
        }

        public string SearchText
        {
            get { return _searchText; }
            set
            {
                // Filtering runs only when the text actually changes; while busy,
                // ApplySearchFilter skips it, and the refresh in progress applies the new text
                // when it rebuilds the list.
                if (SetProperty(ref _searchText, value))
                {
                    ApplySearchFilter();
                    UpdateStatus();
                }
            }
        }

        public PrdspvDirectoryItem SelectedPrdspv
        {
            get { return _selectedPrdspv; }
            set
            {
                if (SetProperty(ref _selectedPrdspv, value))
                {
                    RaiseCommandStates();
                    UpdateStatus();
                }
            }
        }

        public PrfrDirectoryItem SelectedPrfr
        {
            get { return _selectedPrfr; }
            set
            {
                // Order matters: commands first so edit/delete follow the new row, then the PRFRVD
                // and PRDSPV reload, which only starts when idle, then the status line.
                if (SetProperty(ref _selectedPrfr, value))
                {
                    RaiseCommandStates();
                    LoadLeafTablesForSelection();
                    UpdateStatus();
                }
            }
        }

        public PrfrvdDirectoryItem SelectedPrfrvd
        {
            get { return _selectedPrfrvd; }
            set
            {
                if (SetProperty(ref _selectedPrfrvd, value))
                {
                    RaiseCommandStates();
                    UpdateStatus();
                }
            }
        }

        public PrsnDirectoryItem SelectedPrsn
        {
            get { return _selectedPrsn; }
            set
            {
                // Selecting a person while idle starts an asynchronous reload of that person's
                // employments and, through them, the leaf lists; setting null clears every lower
                // list instead.
                if (SetProperty(ref _selectedPrsn, value))
                {
                    RaiseCommandStates();
                    LoadPrfrForSelection();
                    UpdateStatus();
                }
            }
        }

        public string StatusText
        {
            get { return _statusText; }
            private set { SetProperty(ref _statusText, value); }
        }

        /// <summary>
        /// Called once by the window to fill the grid; with no ids to keep, the first person,
        /// employment and leaf rows end up selected.
        /// </summary>
        public async Task InitializeAsync()
        {
            await ExecuteBusyOperationAsync(async delegate ()
            {
                await RefreshPrsnCoreAsync(null, null, null, null);
            });
        }

        /// <summary>
        /// Adds a PRDSPV row under the selected employment. The dialog gets a pre-keyed model, a
        /// snapshot copy of the current rows and the service, and the save happens only when it
        /// returns a non-null item.
        /// </summary>
        private void AddPrdspvAsync()
        {
            PrdspvDirectoryItem model;
            PrdspvDirectoryItem result;

            if (SelectedPrfr == null)
            {
                return;
            }

            model = new PrdspvDirectoryItem
            {
                EmploymentId = SelectedPrfr.EmploymentId
            };
            result = _dialogService.ShowPrdspvEditDialog(model, true, PrdspvItems.ToList(), _service);
            if (result == null)
            {
                return;
            }

            RunMutationOperation(async delegate ()
            {
                int createdId = await Task.Run(delegate () { return _service.AddPrdspvItem(result); });
                // Reloads everything, keeping the current person and PRFRVD row, selecting the
                // employment the new row belongs to, and selecting the new PRDSPV row by the id
                // the service returned.
                await RefreshPrsnCoreAsync(
                    SelectedPrsn == null ? null : (int?)SelectedPrsn.Id,
                    result.EmploymentId,
                    SelectedPrfrvd == null ? null : (int?)SelectedPrfrvd.Id,
                    createdId);
                _dialogService.ShowInfo("Запись PRDSPV добавлена.");
            });
        }

        /// <summary>
        /// Adds an employment for the selected person; the model arrives with PersonId filled in
        /// and the dialog supplies the rest.
        /// </summary>
        private void AddPrfrAsync()
        {
            PrfrDirectoryItem model;
            PrfrDirectoryItem result;

            if (SelectedPrsn == null)
            {
                return;
            }

            model = new PrfrDirectoryItem
            {
                PersonId = SelectedPrsn.Id
            };
            result = _dialogService.ShowPrfrEditDialog(model, true, PrfrItems.ToList(), _service);
            if (result == null)
            {
                return;
            }

            RunMutationOperation(async delegate ()
            {
                int createdId = await Task.Run(delegate () { return _service.AddPrfrItem(result); });
                // Reselects the owning person and the new employment by its returned EmploymentId;
                // passing null for both leaf ids makes the first PRFRVD and PRDSPV rows selected.
                await RefreshPrsnCoreAsync(result.PersonId, createdId, null, null);
                _dialogService.ShowInfo("Запись PRFR добавлена.");
            });
        }

        /// <summary>
        /// Adds a PRFRVD row to the selected employment, mirroring AddPrdspvAsync with the roles of
        /// the two leaf lists swapped.
        /// </summary>
        private void AddPrfrvdAsync()
        {
            PrfrvdDirectoryItem model;
            PrfrvdDirectoryItem result;

            if (SelectedPrfr == null)
            {
                return;
            }

            model = new PrfrvdDirectoryItem
            {
                EmploymentId = SelectedPrfr.EmploymentId
            };
            result = _dialogService.ShowPrfrvdEditDialog(model, true, PrfrvdItems.ToList(), _service);
            if (result == null)
            {
                return;
            }

            RunMutationOperation(async delegate ()
            {
                int createdId = await Task.Run(delegate () { return _service.AddPrfrvdItem(result); });
                // The new id goes in the PRFRVD position, and the current PRDSPV selection is
                // passed through so that it survives the reload.
                await RefreshPrsnCoreAsync(
                    SelectedPrsn == null ? null : (int?)SelectedPrsn.Id,
                    result.EmploymentId,
                    createdId,
                    SelectedPrdspv == null ? null : (int?)SelectedPrdspv.Id);
                _dialogService.ShowInfo("Запись PRFRVD добавлена.");
            });
        }

        /// <summary>
        /// Person add passes the full cache, not just the filtered rows, so the dialog sees every
        /// known person.
        /// </summary>
        private void AddPrsnAsync()
        {
            PrsnDirectoryItem model = new PrsnDirectoryItem();
            PrsnDirectoryItem result = _dialogService.ShowPrsnEditDialog(model, true, _prsnCache.ToList());

            if (result == null)
            {
                return;
            }

            RunMutationOperation(async delegate ()
            {
                int createdId = await Task.Run(delegate () { return _service.AddPrsnItem(result); });
                // Selecting by the new id only works if the new person matches the current search;
                // otherwise ApplyPrsnFilter leaves no person selected and the lower lists are
                // cleared.
                await RefreshPrsnCoreAsync(createdId, null, null, null);
                _dialogService.ShowInfo("Запись PRSN добавлена.");
            });
        }

        /// <summary>
        /// Rebuilds PrsnItems from the cache in place, keeping the same collection instance the
        /// grid is bound to. With an id, only that row is selected, and if the filter excludes it
        /// the selection becomes null, not the first row; e.g. the selected id 7 filtered out means
        /// SelectedPrsn becomes null.
        /// </summary>
        private void ApplyPrsnFilter(int? preferredId)
        {
            List<PrsnDirectoryItem> filtered = _prsnCache.Where(delegate (PrsnDirectoryItem item) { return MatchesSearch(item); }).ToList();
            PrsnItems.Clear();
            foreach (PrsnDirectoryItem item in filtered)
            {
                PrsnItems.Add(item);
            }

            // Whether this assignment also reloads the employments depends on IsBusy: inside a
            // refresh the setter's LoadPrfrForSelection returns early and the caller loads them,
            // while from a search change it starts its own reload.
            SelectedPrsn = preferredId == null
                ? PrsnItems.FirstOrDefault()
                : PrsnItems.FirstOrDefault(delegate (PrsnDirectoryItem item) { return item.Id == preferredId.Value; });
        }

        /// <summary>
        /// Tries to keep the current person selected while the search narrows or widens the list.
        /// </summary>
        private void ApplySearchFilter()
        {
            if (IsBusy)
            {
                return;
            }

            ApplyPrsnFilter(SelectedPrsn == null ? (int?)null : SelectedPrsn.Id);
        }

        /// <summary>
        /// Edit dialogs get field-by-field copies of the selected row, so changes the dialog makes
        /// to its model do not reach the row shown in the grid; the grid only changes after the
        /// save and reload.
        /// </summary>
        private static PrdspvDirectoryItem ClonePrdspv(PrdspvDirectoryItem source)
        {
            return new PrdspvDirectoryItem
            {
                EmploymentId = source.EmploymentId,
                Id = source.Id,
                Notes = source.Notes,
                ReceivedOn = source.ReceivedOn,
                StampCode = source.StampCode,
                StampTypeId = source.StampTypeId,
                StampTypeName = source.StampTypeName
            };
        }

        private static PrfrDirectoryItem ClonePrfr(PrfrDirectoryItem source)
        {
            return new PrfrDirectoryItem
            {
                DismissalDate = source.DismissalDate,
                EmploymentId = source.EmploymentId,
                Guid = source.Guid,
                HireDate = source.HireDate,
                IsPinAuth = source.IsPinAuth,
                LastVacationEndDate = source.LastVacationEndDate,
                LastVacationStartDate = source.LastVacationStartDate,
                NextVacationEndDate = source.NextVacationEndDate,
                NextVacationStartDate = source.NextVacationStartDate,
                OrganizationId = source.OrganizationId,
                OrganizationName = source.OrganizationName,
                PersonId = source.PersonId,
                PersonnelNumber = source.PersonnelNumber,
                PinChangedAt = source.PinChangedAt,
                PinHash = source.PinHash,
                PositionId = source.PositionId,
                PositionName = source.PositionName,
                PositionStartDate = source.PositionStartDate,
                QualificationPlanDate = source.QualificationPlanDate
            };
        }

        private static PrfrvdDirectoryItem ClonePrfrvd(PrfrvdDirectoryItem source)
        {
            return new PrfrvdDirectoryItem
            {
                ActivityId = source.ActivityId,
                ActivityName = source.ActivityName,
                EmploymentId = source.EmploymentId,
                Id = source.Id
            };
        }

        private static PrsnDirectoryItem ClonePrsn(PrsnDirectoryItem source)
        {
            return new PrsnDirectoryItem
            {
                Email = source.Email,
                ExternalId = source.ExternalId,
                FirstName = source.FirstName,
                FullName = source.FullName,
                Guid = source.Guid,
                Id = source.Id,
                LastName = source.LastName,
                Notes = source.Notes,
                Patronymic = source.Patronymic,
                Phone = source.Phone
            };
        }

        /// <summary>
        /// The row is captured before the confirm and used inside the operation, because the reload
        /// inside the operation replaces the Selected properties.
        /// </summary>
        private void DeletePrdspvAsync()
        {
            PrdspvDirectoryItem selected;

            if (SelectedPrdspv == null)
            {
                return;
            }

            selected = SelectedPrdspv;
            if (!_dialogService.Confirm("Удалить клеймо \"" + selected.StampCode + "\"?"))
            {
                return;
            }

            RunMutationOperation(async delegate ()
            {
                // A refusal from the service comes back as a result with IsDeleted false and a
                // message, not as an exception; in that case nothing is reloaded.
                DirectoryDeleteResult result = await Task.Run(delegate () { return _service.DeletePrdspvItem(selected.Id); });
                if (!result.IsDeleted)
                {
                    _dialogService.ShowWarning(result.WarningMessage);
                    return;
                }

                // Passing null for PRDSPV makes the first remaining PRDSPV row selected after the
                // deletion; the person, employment and PRFRVD selections are kept.
                await RefreshPrsnCoreAsync(
                    SelectedPrsn == null ? null : (int?)SelectedPrsn.Id,
                    selected.EmploymentId,
                    SelectedPrfrvd == null ? null : (int?)SelectedPrfrvd.Id,
                    null);
                _dialogService.ShowInfo("Запись PRDSPV удалена.");
            });
        }

        /// <summary>
        /// Employment rows are identified by EmploymentId everywhere in this class, both when
        /// deleting and when reselecting after a reload.
        /// </summary>
        private void DeletePrfrAsync()
        {
            PrfrDirectoryItem selected;

            if (SelectedPrfr == null)
            {
                return;
            }

            selected = SelectedPrfr;
            if (!_dialogService.Confirm("Удалить запись персонала в организации \"" + selected.OrganizationName + "\"?"))
            {
                return;
            }

            RunMutationOperation(async delegate ()
            {
                DirectoryDeleteResult result = await Task.Run(delegate () { return _service.DeletePrfrItem(selected.EmploymentId); });
                if (!result.IsDeleted)
                {
                    _dialogService.ShowWarning(result.WarningMessage);
                    return;
                }

                // Keeps the owning person and lets the first remaining employment, and its first
                // leaf rows, become selected.
                await RefreshPrsnCoreAsync(selected.PersonId, null, null, null);
                _dialogService.ShowInfo("Запись PRFR удалена.");
            });
        }

        /// <summary>
        /// Removes the selected PRFRVD row after confirmation, then reloads with the same
        /// employment and PRDSPV selection.
        /// </summary>
        private void DeletePrfrvdAsync()
        {
            PrfrvdDirectoryItem selected;

            if (SelectedPrfrvd == null)
            {
                return;
            }

            selected = SelectedPrfrvd;
            if (!_dialogService.Confirm("Удалить вид деятельности \"" + selected.ActivityName + "\"?"))
            {
                return;
            }

            RunMutationOperation(async delegate ()
            {
                DirectoryDeleteResult result = await Task.Run(delegate () { return _service.DeletePrfrvdItem(selected.Id); });
                if (!result.IsDeleted)
                {
                    _dialogService.ShowWarning(result.WarningMessage);
                    return;
                }

                // A null PRFRVD id selects the first remaining row after the deletion.
                await RefreshPrsnCoreAsync(
                    SelectedPrsn == null ? null : (int?)SelectedPrsn.Id,
                    selected.EmploymentId,
                    null,
                    SelectedPrdspv == null ? null : (int?)SelectedPrdspv.Id);
                _dialogService.ShowInfo("Запись PRFRVD удалена.");
            });
        }

        /// <summary>
        /// Deletes the selected person after confirmation; a refusal from the service is shown as a
        /// warning and leaves the data as it was.
        /// </summary>
        private void DeletePrsnAsync()
        {
            PrsnDirectoryItem selected;

            if (SelectedPrsn == null)
            {
                return;
            }

            selected = SelectedPrsn;
            if (!_dialogService.Confirm("Удалить персону \"" + selected.FullName + "\"?"))
            {
                return;
            }

            RunMutationOperation(async delegate ()
            {
                DirectoryDeleteResult result = await Task.Run(delegate () { return _service.DeletePrsnItem(selected.Id); });
                if (!result.IsDeleted)
                {
                    _dialogService.ShowWarning(result.WarningMessage);
                    return;
                }

                // All nulls here still reach ApplyPrsnFilter with the deleted person's id, because
                // RefreshPrsnCoreAsync falls back to the selection it read before loading. That id
                // no longer exists, so no person is selected and every lower list is cleared.
                await RefreshPrsnCoreAsync(null, null, null, null);
                _dialogService.ShowInfo("Запись PRSN удалена.");
            });
        }

        /// <summary>
        /// Wrapper for loads: sets IsBusy for the whole operation and reports any exception as an
        /// error. IsBusy is set before the first await, so commands disable before the caller
        /// regains control.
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
        /// Same as the busy wrapper except that InvalidOperationException is shown as a warning and
        /// any other exception as an error; add, edit and delete actions use this wrapper.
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
        /// Edits the selected PRDSPV row on a copy; a null result from the dialog means cancel and
        /// skips the save.
        /// </summary>
        private void EditPrdspvAsync()
        {
            PrdspvDirectoryItem selected;
            PrdspvDirectoryItem result;

            if (SelectedPrdspv == null)
            {
                return;
            }

            selected = ClonePrdspv(SelectedPrdspv);
            result = _dialogService.ShowPrdspvEditDialog(selected, false, PrdspvItems.ToList(), _service);
            if (result == null)
            {
                return;
            }

            RunMutationOperation(async delegate ()
            {
                await Task.Run(delegate () { _service.UpdatePrdspvItem(result); });
                // Reselects the edited row by its own id after the reload, so it stays highlighted
                // even if the edit moved it within the list.
                await RefreshPrsnCoreAsync(
                    SelectedPrsn == null ? null : (int?)SelectedPrsn.Id,
                    result.EmploymentId,
                    SelectedPrfrvd == null ? null : (int?)SelectedPrfrvd.Id,
                    result.Id);
                _dialogService.ShowInfo("Запись PRDSPV обновлена.");
            });
        }

        /// <summary>
        /// Edits the selected employment. The reload uses the PersonId and EmploymentId from the
        /// result, so the selection follows the returned item.
        /// </summary>
        private void EditPrfrAsync()
        {
            PrfrDirectoryItem selected;
            PrfrDirectoryItem result;

            if (SelectedPrfr == null)
            {
                return;
            }

            selected = ClonePrfr(SelectedPrfr);
            result = _dialogService.ShowPrfrEditDialog(selected, false, PrfrItems.ToList(), _service);
            if (result == null)
            {
                return;
            }

            RunMutationOperation(async delegate ()
            {
                await Task.Run(delegate () { _service.UpdatePrfrItem(result); });
                // Keeps both leaf selections by id; if the edit moved the employment to another
                // person, the old leaf ids are looked up among the new rows, and when they are not
                // found those selections become null.
                await RefreshPrsnCoreAsync(
                    result.PersonId,
                    result.EmploymentId,
                    SelectedPrfrvd == null ? null : (int?)SelectedPrfrvd.Id,
                    SelectedPrdspv == null ? null : (int?)SelectedPrdspv.Id);
                _dialogService.ShowInfo("Запись PRFR обновлена.");
            });
        }

        /// <summary>
        /// Edits the selected PRFRVD row on a copy and reloads with the same employment, the edited
        /// row and the current PRDSPV row selected.
        /// </summary>
        private void EditPrfrvdAsync()
        {
            PrfrvdDirectoryItem selected;
            PrfrvdDirectoryItem result;

            if (SelectedPrfrvd == null)
            {
                return;
            }

            selected = ClonePrfrvd(SelectedPrfrvd);
            result = _dialogService.ShowPrfrvdEditDialog(selected, false, PrfrvdItems.ToList(), _service);
            if (result == null)
            {
                return;
            }

            RunMutationOperation(async delegate ()
            {
                await Task.Run(delegate () { _service.UpdatePrfrvdItem(result); });
                await RefreshPrsnCoreAsync(
                    SelectedPrsn == null ? null : (int?)SelectedPrsn.Id,
                    result.EmploymentId,
                    result.Id,
                    SelectedPrdspv == null ? null : (int?)SelectedPrdspv.Id);
                _dialogService.ShowInfo("Запись PRFRVD обновлена.");
            });
        }

        /// <summary>
        /// Edits the selected person on a copy; the dialog also receives the full cache.
        /// </summary>
        private void EditPrsnAsync()
        {
            PrsnDirectoryItem selected;
            PrsnDirectoryItem result;

            if (SelectedPrsn == null)
            {
                return;
            }

            selected = ClonePrsn(SelectedPrsn);
            result = _dialogService.ShowPrsnEditDialog(selected, false, _prsnCache.ToList());
            if (result == null)
            {
                return;
            }

            RunMutationOperation(async delegate ()
            {
                await Task.Run(delegate () { _service.UpdatePrsnItem(result); });
                // Passes every current lower-level selection so the whole path stays selected
                // after the save; if the edited person no longer matches the search, the selection
                // becomes null and the lower lists clear.
                await RefreshPrsnCoreAsync(result.Id, SelectedPrfr == null ? null : (int?)SelectedPrfr.EmploymentId, SelectedPrfrvd == null ? null : (int?)SelectedPrfrvd.Id, SelectedPrdspv == null ? null : (int?)SelectedPrdspv.Id);
                _dialogService.ShowInfo("Запись PRSN обновлена.");
            });
        }

        /// <summary>
        /// Splits the search text on whitespace and upper-cases each piece with the invariant
        /// culture; e.g. "  ann\t12 " gives ["ANN", "12"], and null or blank text gives an empty
        /// array.
        /// </summary>
        private string[] GetSearchTokens()
        {
            return (SearchText ?? string.Empty)
                .Split(new char[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(delegate (string token) { return token.Trim().ToUpperInvariant(); })
                .Where(delegate (string token) { return token.Length > 0; })
                .ToArray();
        }

        /// <summary>
        /// Loads PRFRVD and PRDSPV for the employment chosen by the user; during a refresh IsBusy
        /// makes this return at once, because the refresh loads them itself.
        /// </summary>
        private void LoadLeafTablesForSelection()
        {
            if (IsBusy)
            {
                return;
            }

            RunBusyOperation(async delegate ()
            {
                // SelectedPrfr is read when the operation runs, not when the setter fired; a null
                // employment only clears the leaf lists and calls no service.
                if (SelectedPrfr == null)
                {
                    PrfrvdItems.Clear();
                    PrdspvItems.Clear();
                    SelectedPrfrvd = null;
                    SelectedPrdspv = null;
                    UpdateStatus();
                    return;
                }

                await RefreshLeafTablesCoreAsync(SelectedPrfr.EmploymentId, null, null);
            });
        }

        /// <summary>
        /// Loads the employments for a person the user picked; skipped while busy for the same
        /// reason as the leaf loader.
        /// </summary>
        private void LoadPrfrForSelection()
        {
            if (IsBusy)
            {
                return;
            }

            RunBusyOperation(async delegate ()
            {
                // Setting SelectedPrfr to null here does not start a leaf reload, because IsBusy
                // is already true inside the busy operation.
                if (SelectedPrsn == null)
                {
                    PrfrItems.Clear();
                    PrfrvdItems.Clear();
                    PrdspvItems.Clear();
                    SelectedPrfr = null;
                    SelectedPrfrvd = null;
                    SelectedPrdspv = null;
                    UpdateStatus();
                    return;
                }

                // Null ids mean the first employment and its first leaf rows get selected.
                await RefreshPrfrCoreAsync(SelectedPrsn.Id, null, null, null);
            });
        }

        /// <summary>
        /// A person matches when every search token appears somewhere in the combined text of its
        /// fields; no tokens means every non-null item matches.
        /// </summary>
        private bool MatchesSearch(PrsnDirectoryItem item)
        {
            string[] tokens;
            string haystack;

            if (item == null)
            {
                return false;
            }

            tokens = GetSearchTokens();
            if (tokens.Length == 0)
            {
                return true;
            }

            // Joins the non-blank fields, including the aggregated organization, activity and
            // stamp names, with single spaces and upper-cases the result. Since tokens contain no
            // whitespace, a token cannot span two fields.
            haystack = string.Join(" ", new string[]
            {
                item.Id.ToString(),
                item.FullName,
                item.LastName,
                item.FirstName,
                item.Patronymic,
                item.Phone,
                item.Email,
                item.ExternalId,
                item.Guid,
                item.OrganizationNames,
                item.ActivityNames,
                item.StampNames,
                item.Notes
            }.Where(delegate (string value) { return !string.IsNullOrWhiteSpace(value); })).ToUpperInvariant();

            // Ordinal substring test against text already upper-cased on both sides; e.g. tokens
            // ["ANN", "12"] match a person with Id 12 and FullName "Lee Ann" because both appear
            // in "12 LEE ANN ...".
            return tokens.All(delegate (string token) { return haystack.IndexOf(token, StringComparison.Ordinal) >= 0; });
        }

        /// <summary>
        /// Fills both leaf lists for one employment and selects rows by id, or the first row when
        /// the id is null. If an id is given but not found, that selection becomes null.
        /// </summary>
        private async Task RefreshLeafTablesCoreAsync(int employmentId, int? prfrvdIdToSelect, int? prdspvIdToSelect)
        {
            // The two loads are independent, so they run in parallel on the thread pool.
            Task<IReadOnlyList<PrfrvdDirectoryItem>> prfrvdTask = Task.Run(delegate () { return _service.LoadPrfrvdItems(employmentId); });
            Task<IReadOnlyList<PrdspvDirectoryItem>> prdspvTask = Task.Run(delegate () { return _service.LoadPrdspvItems(employmentId); });

            // If either load throws, WhenAll rethrows before any collection is cleared, so the old
            // rows stay and the wrapper shows the error.
            await Task.WhenAll(prfrvdTask, prdspvTask);

            // Both tasks are complete here, so Result returns at once. The collections are changed
            // after the await, on the context the method resumed on, not inside Task.Run.
            PrfrvdItems.Clear();
            foreach (PrfrvdDirectoryItem item in prfrvdTask.Result)
            {
                PrfrvdItems.Add(item);
            }

            PrdspvItems.Clear();
            foreach (PrdspvDirectoryItem item in prdspvTask.Result)
            {
                PrdspvItems.Add(item);
            }

            // These setters only re-raise command states and the status line, so assigning them
            // does not trigger further loads.
            SelectedPrfrvd = prfrvdIdToSelect == null
                ? PrfrvdItems.FirstOrDefault()
                : PrfrvdItems.FirstOrDefault(delegate (PrfrvdDirectoryItem item) { return item.Id == prfrvdIdToSelect.Value; });
            SelectedPrdspv = prdspvIdToSelect == null
                ? PrdspvItems.FirstOrDefault()
                : PrdspvItems.FirstOrDefault(delegate (PrdspvDirectoryItem item) { return item.Id == prdspvIdToSelect.Value; });
            UpdateStatus();
        }

        /// <summary>
        /// Loads one person's employments, selects one by EmploymentId (or the first), then
        /// cascades into the leaf lists for that selection.
        /// </summary>
        private async Task RefreshPrfrCoreAsync(int personId, int? prfrIdToSelect, int? prfrvdIdToSelect, int? prdspvIdToSelect)
        {
            IReadOnlyList<PrfrDirectoryItem> items = await Task.Run(delegate () { return _service.LoadPrfrItems(personId); });

            PrfrItems.Clear();
            foreach (PrfrDirectoryItem item in items)
            {
                PrfrItems.Add(item);
            }

            // Runs while IsBusy is true, so the SelectedPrfr setter skips its own leaf reload and
            // the explicit cascade below is the only one.
            SelectedPrfr = prfrIdToSelect == null
                ? PrfrItems.FirstOrDefault()
                : PrfrItems.FirstOrDefault(delegate (PrfrDirectoryItem item) { return item.EmploymentId == prfrIdToSelect.Value; });

            // A person with no employments, or a requested id that is not found, leaves nothing
            // selected; the leaf lists are then cleared instead of loaded.
            if (SelectedPrfr == null)
            {
                PrfrvdItems.Clear();
                PrdspvItems.Clear();
                SelectedPrfrvd = null;
                SelectedPrdspv = null;
                UpdateStatus();
                return;
            }

            await RefreshLeafTablesCoreAsync(SelectedPrfr.EmploymentId, prfrvdIdToSelect, prdspvIdToSelect);
            UpdateStatus();
        }

        /// <summary>
        /// Top of the reload cascade used by every command: reload all persons, re-filter, then
        /// load the selected person's employments and leaves, each level restoring the id passed
        /// for it.
        /// </summary>
        private async Task RefreshPrsnCoreAsync(int? prsnIdToSelect, int? prfrIdToSelect, int? prfrvdIdToSelect, int? prdspvIdToSelect)
        {
            // Read before the await, so a null prsnIdToSelect falls back to the person selected
            // when the refresh began, even if that row is about to disappear.
            int? currentPrsnId = SelectedPrsn == null ? (int?)null : SelectedPrsn.Id;
            IReadOnlyList<PrsnDirectoryItem> items = await Task.Run(delegate () { return _service.LoadPrsnItems(); });

            _prsnCache = items.ToList();
            // The id is passed as a preference: if that person is filtered out or gone,
            // SelectedPrsn becomes null rather than the first row.
            ApplyPrsnFilter(prsnIdToSelect ?? currentPrsnId);

            // No selected person: all lower lists and selections are cleared directly, with no
            // further service calls.
            if (SelectedPrsn == null)
            {
                PrfrItems.Clear();
                PrfrvdItems.Clear();
                PrdspvItems.Clear();
                SelectedPrfr = null;
                SelectedPrfrvd = null;
                SelectedPrdspv = null;
                UpdateStatus();
                return;
            }

            await RefreshPrfrCoreAsync(SelectedPrsn.Id, prfrIdToSelect, prfrvdIdToSelect, prdspvIdToSelect);
            UpdateStatus();
        }

        /// <summary>
        /// Each command is built as a RelayCommand in the constructor, which makes these casts
        /// valid; every command is re-queried, since any of them may depend on IsBusy or a
        /// selection.
        /// </summary>
        private void RaiseCommandStates()
        {
            ((RelayCommand)AddPrsnCommand).RaiseCanExecuteChanged();
            ((RelayCommand)EditPrsnCommand).RaiseCanExecuteChanged();
            ((RelayCommand)DeletePrsnCommand).RaiseCanExecuteChanged();

            ((RelayCommand)AddPrfrCommand).RaiseCanExecuteChanged();
            ((RelayCommand)EditPrfrCommand).RaiseCanExecuteChanged();
            ((RelayCommand)DeletePrfrCommand).RaiseCanExecuteChanged();

            ((RelayCommand)AddPrfrvdCommand).RaiseCanExecuteChanged();
            ((RelayCommand)EditPrfrvdCommand).RaiseCanExecuteChanged();
            ((RelayCommand)DeletePrfrvdCommand).RaiseCanExecuteChanged();

            ((RelayCommand)AddPrdspvCommand).RaiseCanExecuteChanged();
            ((RelayCommand)EditPrdspvCommand).RaiseCanExecuteChanged();
            ((RelayCommand)DeletePrdspvCommand).RaiseCanExecuteChanged();

            ((RelayCommand)RefreshCommand).RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Reloads the whole tree while keeping all four current selections by id; it uses the load
        /// wrapper, so every failure is shown as an error.
        /// </summary>
        private void RefreshAsync()
        {
            RunBusyOperation(async delegate ()
            {
                await RefreshPrsnCoreAsync(
                    SelectedPrsn == null ? (int?)null : SelectedPrsn.Id,
                    SelectedPrfr == null ? (int?)null : SelectedPrfr.EmploymentId,
                    SelectedPrfrvd == null ? (int?)null : SelectedPrfrvd.Id,
                    SelectedPrdspv == null ? (int?)null : SelectedPrdspv.Id);
            });
        }

        /// <summary>
        /// Fire-and-forget entry point for command handlers and selection setters. The inner
        /// wrapper already reports the operation's own exceptions; this catch handles any that
        /// still escape it, so none leaves the async void method, and it resets IsBusy so the
        /// commands re-enable.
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
        /// Same fire-and-forget shape as RunBusyOperation, but it uses the mutation wrapper so that
        /// InvalidOperationException is shown as a warning.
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
        /// Builds the one-line summary: an optional search prefix, then the filtered and total
        /// person counts (e.g. 3/10 when three of ten people match), then the row counts of the
        /// three lower lists.
        /// </summary>
        private void UpdateStatus()
        {
            // Whitespace-only search text counts as no search and adds no prefix; otherwise the
            // trimmed text is shown.
            string searchPart = string.IsNullOrWhiteSpace(SearchText) ? null : SearchText.Trim();

            StatusText = (string.IsNullOrWhiteSpace(searchPart) ? string.Empty : "Поиск: \"" + searchPart + "\". ")
                + "PRSN: " + PrsnItems.Count + "/" + _prsnCache.Count + ". "
                + "PRFR: " + PrfrItems.Count + ". "
                + "PRFRVD: " + PrfrvdItems.Count + ". "
                + "PRDSPV: " + PrdspvItems.Count + ".";
        }
    }
}
