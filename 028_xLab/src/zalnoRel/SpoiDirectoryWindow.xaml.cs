/*
 * Window that builds its own view model from a new data service and a dialog service tied to this
 * window, then loads data asynchronously once the window has loaded.
 */
using System.Windows;

namespace ZALNOREL
{
    public partial class SpoiDirectoryWindow : Window
    {
        private readonly SpoiDirectoryWindowViewModel _viewModel;

        public SpoiDirectoryWindow()
        {
            InitializeComponent();
            _viewModel = new SpoiDirectoryWindowViewModel(new PsvDataService(), new DialogService(this));
            DataContext = _viewModel;
        }

        private async void Window_Loaded(object sender, RoutedEventArgs e)
        {
            await _viewModel.InitializeAsync();
        }
    }
}
