/*
 * Shows the stamp kinds for one parent record. It creates its view model with a dialog service
 * tied to this window and loads data once the window has loaded.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ZALNOREL
{
    public partial class TpvdklWindow : Window
    {
        private readonly TpvdklWindowViewModel _viewModel;

        internal TpvdklWindow(TipsDirectoryItem tipsItem, TypeSizeDirectoryService service)
        {
            InitializeComponent();

            _viewModel = new TpvdklWindowViewModel(
                tipsItem,
                service,
                new TypeSizeDialogService(this));

            DataContext = _viewModel;
        }

        /// <summary>
        /// Right-click first selects and focuses the row under the pointer, so the selection
        /// matches the row that was clicked.
        /// </summary>
        private void DataGridRow_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            var row = sender as DataGridRow;

            if (row == null) return;

            row.IsSelected = true;
            row.Focus();
        }

        private async void Window_Loaded(object sender, RoutedEventArgs e)
        {
            await _viewModel.InitializeAsync();
        }
    }
}
