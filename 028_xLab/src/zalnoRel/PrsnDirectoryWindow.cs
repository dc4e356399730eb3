using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ZALNOREL
{
    /// <summary>
    /// Directory of persons (PRSN) with their employments (PRFR), employment activities (PRFRVD)
    /// and stamps (PRDSPV).
    /// </summary>
    public partial class PrsnDirectoryWindow : Window
    {
        private readonly PrsnDirectoryWindowViewModel _viewModel;

        public PrsnDirectoryWindow()
        {
            InitializeComponent();
            _viewModel = new PrsnDirectoryWindowViewModel(new PrsnDirectoryService(), new PrsnDirectoryDialogService(this));
            DataContext = _viewModel;
        }

        /// <summary>
        /// Selecting and focusing the row first makes the context menu act on the row under the
        /// cursor.
        /// </summary>
        private void DataGridRow_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            DataGridRow row = sender as DataGridRow;
            if (row != null)
            {
                row.IsSelected = true;
                row.Focus();
            }
        }

        private async void Window_Loaded(object sender, RoutedEventArgs e)
        {
            await _viewModel.InitializeAsync();
        }
    }
}
