/*
 * Code-behind that creates the view model with a new directory service and a dialog service owned
 * by this window. It loads the data after the window appears and selects the right-clicked row.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ZALNOREL
{
    /// <summary>
    /// Окно базы справочников ТИП и ПСВ.
    /// </summary>
    public partial class TypeSizeDirectoryWindow : Window
    {
        private readonly TypeSizeDirectoryWindowViewModel _viewModel;

        /// <summary>
        /// Создаёт окно базы справочников ТИП и ПСВ.
        /// </summary>
        public TypeSizeDirectoryWindow()
        {
            InitializeComponent();

            // Passing this window lets every dialog the view model opens be owned by it.
            _viewModel = new TypeSizeDirectoryWindowViewModel(new TypeSizeDirectoryService(), new TypeSizeDialogService(this));
            DataContext = _viewModel;
        }

        private void DataGridRow_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (sender is DataGridRow row)
            {
                // The right-clicked row is selected before any right-click action reads the
                // selection.
                row.IsSelected = true;
                row.Focus();
            }
        }

        private async void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Loading waits until Loaded instead of running in the constructor.
            await _viewModel.InitializeAsync();
        }
    }
}
