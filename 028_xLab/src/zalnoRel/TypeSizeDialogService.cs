/*
 * Opens modal WPF editors and message boxes for the ТИП/ПСВ directory window, each owned by the
 * window passed to the constructor. Each edit method builds a view model from the seed item, the
 * isNew flag, the list of existing items and the shared directory service, wraps it in its
 * matching window and shows it modally. The edited item comes back only when the dialog closes
 * with a true result, and null comes back otherwise. The message helpers share one caption and
 * differ only in buttons and icon.
 */
using System.Collections.Generic;
using System.Windows;

namespace ZALNOREL
{
    /// <summary>
    /// WPF-реализация диалогов и подтверждений для окна справочников ТИП/ПСВ.
    /// </summary>
    internal sealed class TypeSizeDialogService : ITypeSizeDialogService
    {
        /// <summary>
        /// Set as Owner on every dialog and passed to every MessageBox.Show, so each popup opens on
        /// top of this window and is tied to it.
        /// </summary>
        private readonly Window _owner;

        /// <summary>
        /// Создаёт сервис диалогов, привязанный к окну-владельцу.
        /// </summary>
        public TypeSizeDialogService(Window owner)
        {
            _owner = owner;
        }

        /// <inheritdoc />
        public TipsDirectoryItem ShowTipsEditDialog(TipsDirectoryItem seed, bool isNew, IReadOnlyList<TipsDirectoryItem> existingItems, TypeSizeDirectoryService service)
        {
            // The existing items and the service go to the view model, so any checks against the
            // current directory run inside the editor before it closes.
            var vm = new TipsEditWindowViewModel(seed, isNew, existingItems, service);
            var dialog = new TipsEditWindow(vm)
            {
                Owner = _owner
            };

            // ShowDialog blocks until the window closes and returns a nullable bool, so a true
            // result, a false result and a null result must all be handled.
            bool? result = dialog.ShowDialog();
            // ToResult is read only on a true result, so a cancelled or plainly closed editor
            // returns null and the caller should add or change nothing.
            return result == true ? vm.ToResult() : null;
        }

        /// <inheritdoc />
        public TprzDirectoryItem ShowTprzEditDialog(TprzDirectoryItem seed, bool isNew, IReadOnlyList<TprzDirectoryItem> existingItems, TypeSizeDirectoryService service)
        {
            var vm = new TprzEditWindowViewModel(seed, isNew, existingItems, service);
            var dialog = new TprzEditWindow(vm)
            {
                Owner = _owner
            };

            bool? result = dialog.ShowDialog();
            return result == true ? vm.ToResult() : null;
        }

        /// <inheritdoc />
        public TprmcpDirectoryItem ShowTprmcpEditDialog(TprmcpDirectoryItem seed, bool isNew, IReadOnlyList<TprmcpDirectoryItem> existingItems, TypeSizeDirectoryService service)
        {
            var vm = new TprmcpEditWindowViewModel(seed, isNew, existingItems, service);
            var dialog = new TprmcpEditWindow(vm)
            {
                Owner = _owner
            };

            bool? result = dialog.ShowDialog();
            return result == true ? vm.ToResult() : null;
        }

        /// <inheritdoc />
        public TprmkDirectoryItem ShowTprmkEditDialog(TprmkDirectoryItem seed, bool isNew, IReadOnlyList<TprmkDirectoryItem> existingItems, TypeSizeDirectoryService service)
        {
            var vm = new TprmkEditWindowViewModel(seed, isNew, existingItems, service);
            var dialog = new TprmkEditWindow(vm)
            {
                Owner = _owner
            };

            bool? result = dialog.ShowDialog();
            return result == true ? vm.ToResult() : null;
        }

        /// <inheritdoc />
        public TpvdklDirectoryItem ShowTpvdklEditDialog(TpvdklDirectoryItem seed, bool isNew, IReadOnlyList<TpvdklDirectoryItem> existingItems, TypeSizeDirectoryService service)
        {
            var vm = new TpvdklEditWindowViewModel(seed, isNew, existingItems, service);
            var dialog = new TpvdklEditWindow(vm)
            {
                Owner = _owner
            };

            bool? result = dialog.ShowDialog();
            return result == true ? vm.ToResult() : null;
        }

        /// <inheritdoc />
        public void ShowTpvdklManagerDialog(TipsDirectoryItem tipsItem, TypeSizeDirectoryService service)
        {
            // This window receives the parent ТИП item and the service directly and has no
            // separate view model here.
            var dialog = new TpvdklWindow(tipsItem, service)
            {
                Owner = _owner
            };
            // The dialog result is discarded, so the call only waits for the window to close.
            dialog.ShowDialog();
        }

        /// <inheritdoc />
        public bool Confirm(string message)
        {
            // Only Yes counts as consent, and any other result returns false.
            return MessageBox.Show(
                       _owner,
                       message,
                       "ПСВ",
                       MessageBoxButton.YesNo,
                       MessageBoxImage.Question) == MessageBoxResult.Yes;
        }

        /// <inheritdoc />
        public void ShowError(string message)
        {
            // The error, info and warning helpers share the "ПСВ" caption and differ only in icon.
            MessageBox.Show(_owner, message, "ПСВ", MessageBoxButton.OK, MessageBoxImage.Error);
        }

        /// <inheritdoc />
        public void ShowInfo(string message)
        {
            MessageBox.Show(_owner, message, "ПСВ", MessageBoxButton.OK, MessageBoxImage.Information);
        }

        /// <inheritdoc />
        public void ShowWarning(string message)
        {
            MessageBox.Show(_owner, message, "ПСВ", MessageBoxButton.OK, MessageBoxImage.Warning);
        }
    }
}
