/*
 * Creates a view model with a directory service and a dialog service tied to this window, makes it
 * the DataContext, and loads its data once the window has loaded.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ZALNOREL
{
    public partial class FrpdDirectoryWindow : Window
    {
        private readonly FrpdDirectoryWindowViewModel _viewModel;

        public FrpdDirectoryWindow()
        {
            InitializeComponent();
            _viewModel = new FrpdDirectoryWindowViewModel(new FrpdDirectoryService(), new FrpdDirectoryDialogService(this));
            DataContext = _viewModel;
        }

        private void DataGridRow_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            DataGridRow row = sender as DataGridRow;
            if (row != null)
            {
                // Selecting and focusing the row on right-button press makes the clicked row the
                // grid's current selection.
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
