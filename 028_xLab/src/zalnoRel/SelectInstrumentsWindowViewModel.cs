/*
 * Runs a multi-select instrument dialog in which each item's own IsSelected flag holds the choice.
 * The view model listens to those flags to keep the selected count in StatusText. SearchText
 * filters the collection's default view. Confirm and Cancel only close the dialog with true or
 * false. The caller then collects the checked items through GetSelectedItems, which scans the
 * whole collection rather than the filtered view.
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
    internal sealed class SelectInstrumentsWindowViewModel : ObservableObject
    {
        private string _searchText;
        private string _statusText;

        public SelectInstrumentsWindowViewModel(string customerName, IReadOnlyList<AvailableInstrumentItem> instruments)
        {
            CustomerName = customerName ?? string.Empty;
            // The list is copied, and a null list becomes an empty one; every element must be
            // non-null because each one is dereferenced below.
            Instruments = new ObservableCollection<AvailableInstrumentItem>(instruments ?? new List<AvailableInstrumentItem>());
            InstrumentsView = CollectionViewSource.GetDefaultView(Instruments);
            InstrumentsView.Filter = FilterInstruments;

            // Only items present now are watched; anything added to Instruments later would not
            // update the count.
            foreach (AvailableInstrumentItem instrument in Instruments)
            {
                instrument.PropertyChanged += InstrumentOnPropertyChanged;
            }

            ConfirmCommand = new RelayCommand(Confirm);
            CancelCommand = new RelayCommand(Cancel);
            UpdateStatus();
        }

        public event EventHandler<bool?> CloseRequested;

        public ICommand CancelCommand { get; private set; }

        public ICommand ConfirmCommand { get; private set; }
        public string CustomerName { get; private set; }
        public ObservableCollection<AvailableInstrumentItem> Instruments { get; private set; }
        public ICollectionView InstrumentsView { get; private set; }

        public string SearchText
        {
            get => _searchText;
            set
            {
                if (SetProperty(ref _searchText, value))
                {
                    // Refreshes the view so the filter reads the new text, then recounts.
                    InstrumentsView.Refresh();
                    UpdateStatus();
                }
            }
        }

        public string StatusText
        {
            get => _statusText;
            private set => SetProperty(ref _statusText, value);
        }

        public IReadOnlyList<AvailableInstrumentItem> GetSelectedItems()
        {
            // Filtering does not affect this result. With 3 items checked and a search showing
            // only 1 of them, all 3 are still returned.
            return Instruments.Where(item => item.IsSelected).ToList();
        }

        private void Cancel(object parameter)
        {
            RaiseCloseRequested(false);
        }

        private void Confirm(object parameter)
        {
            RaiseCloseRequested(true);
        }

        private bool FilterInstruments(object item)
        {
            AvailableInstrumentItem instrument = item as AvailableInstrumentItem;
            if (instrument == null)
            {
                return false;
            }

            if (string.IsNullOrWhiteSpace(SearchText))
            {
                return true;
            }

            // Searches six fields. Unlike the type picker, it includes SerialNumber and leaves out
            // MeasurementArea.
            return Contains(instrument.RegistryNumber, SearchText)
                   || Contains(instrument.InstrumentName, SearchText)
                   || Contains(instrument.InstrumentType, SearchText)
                   || Contains(instrument.SerialNumber, SearchText)
                   || Contains(instrument.RangeText, SearchText)
                   || Contains(instrument.AccuracyText, SearchText);
        }

        private void InstrumentOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only changes to IsSelected update the status; other property changes on an item are
            // ignored.
            if (e.PropertyName == "IsSelected")
            {
                UpdateStatus();
            }
        }

        private static bool Contains(string source, string searchText)
        {
            // Null or blank fields never match; the search text is not trimmed, and case is
            // ignored.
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
            int filteredCount = InstrumentsView.Cast<object>().Count();
            // Visible items are counted from the view and checked items from the full list, for
            // example "Всего: 10. По фильтру: 4. Выбрано: 2."
            int selectedCount = Instruments.Count(item => item.IsSelected);
            StatusText = string.Format("Всего: {0}. По фильтру: {1}. Выбрано: {2}.", Instruments.Count, filteredCount, selectedCount);
        }
    }
}
