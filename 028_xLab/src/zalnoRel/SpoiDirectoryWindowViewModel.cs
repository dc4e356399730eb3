/*
 * Shows a searchable list of directory records and lets the user add, edit and delete them through
 * dialogs. Each data-service call runs on a worker thread via Task.Run. While an operation runs,
 * IsBusy is set, and that re-evaluates all four commands so no other command can start. After a
 * successful change the list is reloaded through RefreshCoreAsync, which replaces the collection
 * contents and restores the selection. SearchText drives both the view's filter and the status
 * line. InitializeAsync performs the first load, and Items stays empty until it runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Data;
using System.Windows.Input;

namespace ZALNOREL
{
    internal sealed class SpoiDirectoryWindowViewModel : ObservableObject
    {
        private readonly IDialogService _dialogService;
        private readonly PsvDataService _service;
        private bool _isBusy;
        private string _searchText;
        private SpoiDirectoryItem _selectedItem;
        private string _statusText;

        public SpoiDirectoryWindowViewModel(PsvDataService service, IDialogService dialogService)
        {
            _service = service;
            _dialogService = dialogService;
            Items = new System.Collections.ObjectModel.ObservableCollection<SpoiDirectoryItem>();
            // The default view wraps Items, so filtering only changes what bound controls show.
            // Items itself keeps the full loaded set, which is why it can serve as the total
            // count.
            ItemsView = CollectionViewSource.GetDefaultView(Items);
            ItemsView.Filter = FilterItems;
            // Command actions start operations without awaiting them. Their can-execute predicates
            // are re-queried only when RaiseCommandStates runs, and the IsBusy and SelectedItem
            // setters trigger that.
            AddCommand = new RelayCommand(delegate { AddItemAsync(); }, delegate { return !IsBusy; });
            DeleteCommand = new RelayCommand(delegate { DeleteSelectedItemAsync(); }, delegate { return !IsBusy && SelectedItem != null; });
            EditCommand = new RelayCommand(delegate { EditSelectedItemAsync(); }, delegate { return !IsBusy && SelectedItem != null; });
            RefreshCommand = new RelayCommand(delegate { RefreshAsync(); }, delegate { return !IsBusy; });
            // Sets the status line before any load, so it reports zero total and zero filtered
            // records.
            UpdateStatus();
        }

        public ICommand AddCommand { get; private set; }
        public ICommand DeleteCommand { get; private set; }
        public ICommand EditCommand { get; private set; }
        public System.Collections.ObjectModel.ObservableCollection<SpoiDirectoryItem> Items { get; private set; }
        public ICollectionView ItemsView { get; private set; }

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

        public ICommand RefreshCommand { get; private set; }

        public string SearchText
        {
            get { return _searchText; }
            set
            {
                if (SetProperty(ref _searchText, value, "SearchText"))
                {
                    // The filter must be re-applied before UpdateStatus, because the filtered
                    // count is read from the view.
                    ItemsView.Refresh();
                    UpdateStatus();
                }
            }
        }

        public SpoiDirectoryItem SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                if (SetProperty(ref _selectedItem, value, "SelectedItem"))
                {
                    RaiseCommandStates();
                }
            }
        }

        public string StatusText
        {
            get { return _statusText; }
            private set { SetProperty(ref _statusText, value, "StatusText"); }
        }

        public async Task InitializeAsync()
        {
            // Unlike the command paths, this returns its task, so the caller can await the first
            // load. Any failure is shown as an error and not rethrown.
            await ExecuteBusyOperationAsync(delegate { return RefreshCoreAsync(null); });
        }

        private void AddItemAsync()
        {
            // The dialog gets a fresh empty record and a snapshot of all loaded items to check for
            // duplicates against. A null result means the user cancelled, and nothing is saved.
            var edited = _dialogService.ShowSpoiEditDialog(
                new SpoiDirectoryItem(),
                true,
                Items.ToList());

            if (edited == null)
            {
                return;
            }

            RunMutationOperation(async delegate
            {
                var createdId = await Task.Run(delegate
                {
                    return _service.AddSpoiItem(edited);
                });

                // Passing the id returned by the service makes the reload select the newly created
                // record.
                await RefreshCoreAsync(createdId);
                _dialogService.ShowInfo("Запись справочника добавлена.");
            });
        }

        private bool Contains(string source, string searchText)
        {
            return !string.IsNullOrWhiteSpace(source) && source.IndexOf(searchText, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        private void DeleteSelectedItemAsync()
        {
            if (SelectedItem == null)
            {
                return;
            }

            // Captured before the confirmation and the background call, so the deletion targets
            // this record even if SelectedItem changes meanwhile.
            var selectedItem = SelectedItem;

            if (!_dialogService.Confirm("Удалить запись \"" + selectedItem.Name + "\"?"))
            {
                return;
            }

            RunMutationOperation(async delegate
            {
                var deleteResult = await Task.Run(delegate
                {
                    return _service.DeleteSpoiItem(selectedItem.Id);
                });

                // A refused deletion is shown as a warning and the list is left as it was, without
                // a reload or a success message.
                if (!deleteResult.IsDeleted)
                {
                    _dialogService.ShowWarning(deleteResult.WarningMessage);
                    return;
                }

                await RefreshCoreAsync(null);
                _dialogService.ShowInfo("Запись справочника удалена.");
            });
        }

        private void EditSelectedItemAsync()
        {
            if (SelectedItem == null)
            {
                return;
            }

            // The dialog edits a copy, so cancelling leaves the displayed record untouched.
            var editable = new SpoiDirectoryItem
            {
                Id = SelectedItem.Id,
                Code = SelectedItem.Code,
                Name = SelectedItem.Name
            };

            var edited = _dialogService.ShowSpoiEditDialog(
                editable,
                false,
                Items.ToList());

            if (edited == null)
            {
                return;
            }

            RunMutationOperation(async delegate
            {
                await Task.Run(delegate
                {
                    _service.UpdateSpoiItem(edited);
                });

                await RefreshCoreAsync(edited.Id);
                _dialogService.ShowInfo("Запись справочника обновлена.");
            });
        }

        /// <summary>
        /// Any exception from the operation is shown as an error and swallowed. The finally block
        /// clears IsBusy on success and on failure alike.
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
        /// Works like ExecuteBusyOperationAsync, except that an InvalidOperationException is shown
        /// as a warning rather than an error.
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
        /// Objects that are not records are hidden, and a null or whitespace search shows every
        /// record. Otherwise a record matches when its code, name or id contains the text, ignoring
        /// case. For example, searching "12" matches id 112 and any code or name containing "12".
        /// </summary>
        private bool FilterItems(object item)
        {
            var spoiItem = item as SpoiDirectoryItem;

            if (spoiItem == null)
            {
                return false;
            }

            if (string.IsNullOrWhiteSpace(SearchText))
            {
                return true;
            }

            return Contains(spoiItem.Code, SearchText)
                || Contains(spoiItem.Name, SearchText)
                || spoiItem.Id.ToString().IndexOf(SearchText, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>
        /// Keeps the selection across reloads. An explicit id wins; otherwise the id of the
        /// currently selected record is kept. If that id is no longer present, as after a delete,
        /// the selection becomes null. With no id at all, the first record is selected.
        /// </summary>
        private async Task RefreshCoreAsync(int? idToSelect)
        {
            IReadOnlyList<SpoiDirectoryItem> items = await Task.Run(delegate
            {
                return _service.LoadSpoiItems();
            });

            // The id is captured before Items is cleared, so the choice of selection survives the
            // reload.
            var currentId = idToSelect;
            if (currentId == null && SelectedItem != null)
            {
                currentId = SelectedItem.Id;
            }

            Items.Clear();

            foreach (var item in items)
            {
                Items.Add(item);
            }

            ItemsView.Refresh();
            SelectedItem = currentId == null
                ? Items.FirstOrDefault()
                : Items.FirstOrDefault(function => function.Id == currentId.Value);
            UpdateStatus();
        }

        private void RefreshAsync()
        {
            RunBusyOperation(delegate
            {
                return RefreshCoreAsync(null);
            });
        }

        private void RaiseCommandStates()
        {
            ((RelayCommand)AddCommand).RaiseCanExecuteChanged();
            ((RelayCommand)DeleteCommand).RaiseCanExecuteChanged();
            ((RelayCommand)EditCommand).RaiseCanExecuteChanged();
            ((RelayCommand)RefreshCommand).RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Starts command work without awaiting it. The outer catch is a second guard that clears
        /// IsBusy and shows an error if anything escapes ExecuteBusyOperationAsync.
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
            // Enumerating the view counts only the records that pass the filter. For example, 10
            // loaded records with 3 matching produce a total of 10 and a filtered count of 3.
            var filteredCount = ItemsView.Cast<object>().Count();
            StatusText = string.Format("Всего записей: {0}. По фильтру: {1}.", Items.Count, filteredCount);
        }
    }
}
