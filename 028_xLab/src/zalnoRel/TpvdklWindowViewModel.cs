/*
 * Lists the stamp-kind links of one parent type record and runs add, edit and delete through modal
 * dialogs, calling the directory service on a worker thread. Loading and mutations both toggle
 * IsBusy, which re-evaluates the three commands. Each successful change ends with a reload through
 * RefreshCoreAsync, which also chooses the selection. There is no filtering, and the reload
 * reports its own errors instead of passing them to the caller.
 */
using System;
using System.Windows.Input;
using System.Linq;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace ZALNOREL
{
    internal sealed class TpvdklWindowViewModel : ObservableObject
    {
        private readonly ITypeSizeDialogService _dialogService;
        private readonly TypeSizeDirectoryService _service;
        private bool _isBusy;
        private TpvdklDirectoryItem _selectedItem;

        public TpvdklWindowViewModel(
            TipsDirectoryItem tipsItem,
            TypeSizeDirectoryService service,
            ITypeSizeDialogService dialogService)
        {
            // TipsItem must be non-null before any load or add, because both read TipsItem.Id.
            // Only Caption tolerates null.
            TipsItem = tipsItem;
            _service = service;
            _dialogService = dialogService;
            Items = new ObservableCollection<TpvdklDirectoryItem>();

            // Commands depend on IsBusy and SelectedItem, and the setters of those properties
            // re-raise the can-execute checks.
            AddCommand = new RelayCommand(delegate (object e) { AddAsync(); }, delegate (object e) { return !IsBusy; });
            EditCommand = new RelayCommand(delegate (object e) { EditAsync(); }, delegate (object e) { return !IsBusy && SelectedItem != null; });
            DeleteCommand = new RelayCommand(delegate (object e) { DeleteAsync(); }, delegate (object e) { return !IsBusy && SelectedItem != null; });
        }

        public ICommand AddCommand { get; private set; }

        public string Caption
        {
            get { return string.Format("Виды клейм для типа СИ: {0}", TipsItem == null ? string.Empty : TipsItem.TypeName); }
        }

        public ICommand DeleteCommand { get; private set; }

        public ICommand EditCommand { get; private set; }

        public ObservableCollection<TpvdklDirectoryItem> Items { get; private set; }

        public TipsDirectoryItem TipsItem { get; private set; }

        public bool IsBusy
        {
            get { return _isBusy; }
            private set
            {
                if (SetProperty(ref _isBusy, value, "IsBusy"))
                {
                    ((RelayCommand)AddCommand).RaiseCanExecuteChanged();
                    ((RelayCommand)EditCommand).RaiseCanExecuteChanged();
                    ((RelayCommand)DeleteCommand).RaiseCanExecuteChanged();
                }
            }
        }

        public TpvdklDirectoryItem SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                if (SetProperty(ref _selectedItem, value, "SelectedItem"))
                {
                    ((RelayCommand)EditCommand).RaiseCanExecuteChanged();
                    ((RelayCommand)DeleteCommand).RaiseCanExecuteChanged();
                }
            }
        }

        public async Task InitializeAsync()
        {
            await RefreshCoreAsync(null);
        }

        private void AddAsync()
        {
            // The new record is pre-bound to the parent's id. The dialog also gets a snapshot of
            // the current items and the service it loads its lookup lists from. A null result
            // means the user cancelled.
            var edited = _dialogService.ShowTpvdklEditDialog(
                new TpvdklDirectoryItem { TipsId = TipsItem.Id },
                true,
                Items.ToList(),
                _service);

            if (edited == null) return;

            RunMutation(async delegate
            {
                var id = await Task.Run(delegate { return _service.AddTpvdklItem(edited); });

                // Passing the id returned by the service selects the added row after the reload.
                await RefreshCoreAsync(id);
                _dialogService.ShowInfo("Вид клейма добавлен.");
            });
        }

        private void EditAsync()
        {
            if (SelectedItem == null) return;

            // A copy is edited, so the row on screen stays unchanged if the dialog is cancelled.
            var editable = new TpvdklDirectoryItem
            {
                Id = SelectedItem.Id,
                TipsId = SelectedItem.TipsId,
                VerificationTypeId = SelectedItem.VerificationTypeId,
                StampKindId = SelectedItem.StampKindId
            };

            var edited = _dialogService.ShowTpvdklEditDialog(
                editable,
                false,
                Items.ToList(),
                _service);

            if (edited == null) return;

            RunMutation(async delegate
            {
                await Task.Run(delegate { _service.UpdateTpvdklItem(edited); });

                await RefreshCoreAsync(edited.Id);
                _dialogService.ShowInfo("Вид клейма обновлён.");
            });
        }

        private void DeleteAsync()
        {
            if (SelectedItem == null) return;

            // Captured so that the record the user confirmed is the one deleted, even if the
            // selection changes while the background call runs.
            var selected = SelectedItem;

            if (!_dialogService.Confirm(string.Format("Удалить связь \"{0} / {1}\"?", selected.VerificationTypeName, selected.StampKindName)))
            {
                return;
            }

            RunMutation(async delegate
            {
                var result = await Task.Run(delegate { return _service.DeleteTpvdklItem(selected.Id); });
                // A refusal from the service is shown as a warning, and the list is left as it is
                // without a reload.
                if (!result.IsDeleted)
                {
                    _dialogService.ShowWarning(result.WarningMessage);
                    return;
                }

                await RefreshCoreAsync(null);
                _dialogService.ShowInfo("Вид клейма удалён.");
            });
        }

        /// <summary>
        /// Sets and clears IsBusy itself. When it is called inside RunMutation, it therefore
        /// re-enables the commands before the mutation's info message appears. Load errors are
        /// shown here and not rethrown, so no caller, InitializeAsync included, receives them.
        /// </summary>
        private async Task RefreshCoreAsync(int? idToSelect)
        {
            try
            {
                IsBusy = true;

                var items = await Task.Run(delegate { return _service.LoadTpvdklItems(TipsItem.Id); });

                Items.Clear();

                foreach (var item in items) Items.Add(item);

                // With an id, the selection goes to that record, or to null if it is absent.
                // Without an id, the first row is selected, or null for an empty list. The
                // previous selection is not carried over.
                SelectedItem = idToSelect.HasValue
                    ? Items.FirstOrDefault(function => function.Id == idToSelect.Value)
                    : Items.FirstOrDefault();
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
        /// Declared async void, so callers cannot await it. An InvalidOperationException is shown
        /// as a warning and any other exception as an error, and IsBusy is cleared in every case.
        /// </summary>
        private async void RunMutation(Func<Task> operation)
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
    }
}
