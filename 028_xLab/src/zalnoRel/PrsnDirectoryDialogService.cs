/*
 * Implements the directory dialog interface over WPF, with message boxes and four modal edit
 * windows, all owned by the window given at construction. Each edit method builds a view model
 * from a seed item, the isNew flag and the current list; three of them also pass a directory
 * service. It then shows the window modally and returns the view model's result only when
 * ShowDialog returns true, so any other outcome gives null.
 */
using System.Collections.Generic;
using System.Windows;

namespace ZALNOREL
{
    internal sealed class PrsnDirectoryDialogService : IPrsnDirectoryDialogService
    {
        /// <summary>
        /// Owner window for every message box and edit window shown here, so each one opens as
        /// modal over it.
        /// </summary>
        private readonly Window _owner;

        public PrsnDirectoryDialogService(Window owner)
        {
            _owner = owner;
        }

        /// <summary>
        /// Returns true only when the user answers Yes; a No answer returns false.
        /// </summary>
        public bool Confirm(string message) =>
            MessageBox.Show(_owner, message, "ПСВ", MessageBoxButton.YesNo, MessageBoxImage.Question)
            == MessageBoxResult.Yes;

        /// <summary>
        /// The view model is held in a local so that ToResult can still be read after the modal
        /// window has closed.
        /// </summary>
        public PrdspvDirectoryItem? ShowPrdspvEditDialog(
            PrdspvDirectoryItem seed,
            bool isNew,
            IReadOnlyList<PrdspvDirectoryItem> existingItems,
            PrsnDirectoryService service)
        {
            var viewModel = new PrdspvEditWindowViewModel(seed, isNew, existingItems, service);
            var window = new PrdspvEditWindow(viewModel)
            {
                Owner = _owner
            };

            return window.ShowDialog() == true ? viewModel.ToResult() : null;
        }

        public PrfrDirectoryItem? ShowPrfrEditDialog(
            PrfrDirectoryItem seed,
            bool isNew,
            IReadOnlyList<PrfrDirectoryItem> existingItems,
            PrsnDirectoryService service)
        {
            var viewModel = new PrfrEditWindowViewModel(seed, isNew, existingItems, service);
            var window = new PrfrEditWindow(viewModel)
            {
                Owner = _owner
            };

            return window.ShowDialog() == true ? viewModel.ToResult() : null;
        }

        public PrfrvdDirectoryItem? ShowPrfrvdEditDialog(
            PrfrvdDirectoryItem seed,
            bool isNew,
            IReadOnlyList<PrfrvdDirectoryItem> existingItems,
            PrsnDirectoryService service)
        {
            var viewModel = new PrfrvdEditWindowViewModel(seed, isNew, existingItems, service);
            var window = new PrfrvdEditWindow(viewModel)
            {
                Owner = _owner
            };

            return window.ShowDialog() == true ? viewModel.ToResult() : null;
        }

        /// <summary>
        /// Unlike the other three editors, the person editor gets no directory service, only the
        /// seed, the flag and the list.
        /// </summary>
        public PrsnDirectoryItem? ShowPrsnEditDialog(
            PrsnDirectoryItem seed,
            bool isNew,
            IReadOnlyList<PrsnDirectoryItem> existingItems)
        {
            var viewModel = new PrsnEditWindowViewModel(seed, isNew, existingItems);
            var window = new PrsnEditWindow(viewModel)
            {
                Owner = _owner
            };

            return window.ShowDialog() == true ? viewModel.ToResult() : null;
        }

        /// <summary>
        /// The error, info and warning boxes differ only in their icon; all three use the same
        /// caption and a single OK button.
        /// </summary>
        public void ShowError(string message) =>
            MessageBox.Show(_owner, message, "ПСВ", MessageBoxButton.OK, MessageBoxImage.Error);

        public void ShowInfo(string message) =>
            MessageBox.Show(_owner, message, "ПСВ", MessageBoxButton.OK, MessageBoxImage.Information);

        public void ShowWarning(string message) =>
            MessageBox.Show(_owner, message, "ПСВ", MessageBoxButton.OK, MessageBoxImage.Warning);
    }
}
