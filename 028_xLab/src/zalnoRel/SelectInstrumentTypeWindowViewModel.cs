/*
 * Lets the user pick one instrument type from a searchable list and enter a serial number for it.
 * The incoming list is copied into an ObservableCollection, and its default collection view is
 * filtered by SearchText. Changing the search, the selection or the serial number rebuilds the
 * status line. The last two also re-query whether Confirm may run. Confirm only closes with true,
 * and GetResult then packages the chosen type with the trimmed serial number.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using System.Windows.Input;

namespace ZALNOREL
{
    internal sealed class SelectInstrumentTypeWindowViewModel : ObservableObject
    {
        private string _searchText;
        private AvailableInstrumentItem _selectedType;
        private string _serialNumber;
        private string _statusText;

        public SelectInstrumentTypeWindowViewModel(string customerName, IReadOnlyList<AvailableInstrumentItem> instrumentTypes)
        {
            CustomerName = customerName ?? string.Empty;
            // The list is copied into a new collection, and a null list becomes an empty one.
            InstrumentTypes = new ObservableCollection<AvailableInstrumentItem>(instrumentTypes ?? new List<AvailableInstrumentItem>());
            // The filter is set on the collection's default view, so any control bound straight to
            // InstrumentTypes is filtered too.
            InstrumentTypesView = CollectionViewSource.GetDefaultView(InstrumentTypes);
            InstrumentTypesView.Filter = FilterTypes;
            ConfirmCommand = new RelayCommand(Confirm, CanConfirm);
            CancelCommand = new RelayCommand(Cancel);
            // Runs after the view and filter exist, because UpdateStatus counts the filtered view.
            UpdateStatus();
        }

        public event EventHandler<bool?> CloseRequested;

        public ICommand CancelCommand { get; private set; }

        public ICommand ConfirmCommand { get; private set; }
        public string CustomerName { get; private set; }
        public ObservableCollection<AvailableInstrumentItem> InstrumentTypes { get; private set; }
        public ICollectionView InstrumentTypesView { get; private set; }

        public string SearchText
        {
            get => _searchText;
            set
            {
                if (SetProperty(ref _searchText, value))
                {
                    // The view applies the filter only when it is refreshed, so without this call
                    // the list would keep showing matches for the old text. The status is updated
                    // after the refresh so its count is current.
                    InstrumentTypesView.Refresh();
                    UpdateStatus();
                }
            }
        }

        public AvailableInstrumentItem SelectedType
        {
            get => _selectedType;
            set
            {
                // Only a real change re-queries CanConfirm. The cast relies on ConfirmCommand
                // being the RelayCommand created in the constructor.
                if (SetProperty(ref _selectedType, value))
                {
                    ((RelayCommand)ConfirmCommand).RaiseCanExecuteChanged();
                    UpdateStatus();
                }
            }
        }

        public string SerialNumber
        {
            get => _serialNumber;
            set
            {
                if (SetProperty(ref _serialNumber, value))
                {
                    ((RelayCommand)ConfirmCommand).RaiseCanExecuteChanged();
                    UpdateStatus();
                }
            }
        }

        public string StatusText
        {
            get => _statusText;
            private set => SetProperty(ref _statusText, value);
        }

        public InstrumentTypeSelectionResult GetResult()
        {
            // Returns null when nothing is selected. A blank serial number becomes empty, and "
            // 123 " becomes "123".
            return SelectedType == null
                ? null
                : new InstrumentTypeSelectionResult
                {
                    TypeItem = SelectedType,
                    SerialNumber = string.IsNullOrWhiteSpace(SerialNumber) ? string.Empty : SerialNumber.Trim()
                };
        }

        private void Cancel(object parameter)
        {
            RaiseCloseRequested(false);
        }

        private bool CanConfirm(object parameter)
        {
            // Needs both a selected type and a serial number that is not blank; a serial number of
            // only spaces counts as missing.
            return SelectedType != null && !string.IsNullOrWhiteSpace(SerialNumber);
        }

        private void Confirm(object parameter)
        {
            // Confirm runs no checks of its own; its conditions are in CanConfirm.
            RaiseCloseRequested(true);
        }

        private bool FilterTypes(object item)
        {
            AvailableInstrumentItem type = item as AvailableInstrumentItem;
            // Items of any other type, and null items, are hidden.
            if (type == null)
            {
                return false;
            }

            if (string.IsNullOrWhiteSpace(SearchText))
            {
                return true;
            }

            // An item is shown if any one of six text fields contains the search text.
            return Contains(type.RegistryNumber, SearchText)
                   || Contains(type.InstrumentName, SearchText)
                   || Contains(type.InstrumentType, SearchText)
                   || Contains(type.RangeText, SearchText)
                   || Contains(type.AccuracyText, SearchText)
                   || Contains(type.MeasurementArea, SearchText);
        }

        private static bool Contains(string source, string searchText)
        {
            // Null or blank fields never match. The search text is not trimmed, so " ab" matches
            // only where a space comes before "ab". Case is ignored.
            return !string.IsNullOrWhiteSpace(source) && source.IndexOf(searchText, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        private void RaiseCloseRequested(bool? dialogResult)
        {
            EventHandler<bool?> handler = CloseRequested;
            if (handler != null)
            {
                handler(this, dialogResult);
            }
        }

        private void UpdateStatus()
        {
            // Enumerating the view yields only the items that pass the filter, so this counts the
            // visible items.
            int filteredCount = InstrumentTypesView.Cast<object>().Count();
            StatusText = string.Format(
                "Всего типов: {0}. По фильтру: {1}. Выбран тип: {2}. Заводской номер: {3}.",
                InstrumentTypes.Count,
                filteredCount,
                SelectedType == null ? "нет" : "да",
                string.IsNullOrWhiteSpace(SerialNumber) ? "не указан" : "указан");
        }
    }
}
