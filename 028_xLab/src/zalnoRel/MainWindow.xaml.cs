/*
 * Code-behind for the main window. The constructor builds the view model from a PsvDataService and
 * a DialogService bound to this window and makes it the DataContext; loading is deferred to the
 * Loaded event. Right-button handlers select and focus the list item or grid row under the
 * pointer, so selection follows the right-clicked element. A row double-click forwards the row's
 * PsvDocumentLine to the view model. Directory menu items each open their window modally, owned by
 * this window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ZALNOREL
{
    public partial class MainWindow : Window
    {
        private readonly MainWindowViewModel _viewModel;

        public MainWindow()
        {
            InitializeComponent();
            _viewModel = new MainWindowViewModel(new PsvDataService(), new DialogService(this));
            DataContext = _viewModel;
        }

        private void DocumentListItem_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            var item = sender as ListBoxItem;
            if (item != null)
            {
                item.IsSelected = true;
                item.Focus();
            }
        }

        private void DocumentLineRow_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            var row = sender as DataGridRow;
            if (row != null)
            {
                row.IsSelected = true;
                row.Focus();
            }
        }

        /// <summary>
        /// row.Item is cast with "as", so a row that is not a PsvDocumentLine reaches the view
        /// model as null.
        /// </summary>
        private void DocumentLineRow_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var row = sender as DataGridRow;
            if (row == null)
            {
                return;
            }

            row.IsSelected = true;
            row.Focus();
            _viewModel.TryEditVerificationFromDoubleClick(row.Item as PsvDocumentLine);
        }

        private void DocumentGroupRow_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            var row = sender as DataGridRow;
            if (row != null)
            {
                row.IsSelected = true;
                row.Focus();
            }
        }
        private void FrpdDirectoryMenuItem_Click(object sender, RoutedEventArgs e)
        {
            var window = new FrpdDirectoryWindow();
            window.Owner = this;
            // ShowDialog blocks until the directory window closes, and Owner keeps it centred on
            // and above this window.
            window.ShowDialog();
        }

        private void PrsnDirectoryMenuItem_Click(object sender, RoutedEventArgs e)
        {
            var window = new PrsnDirectoryWindow();
            window.Owner = this;
            window.ShowDialog();
        }

        private void SpnmtpDirectoryMenuItem_Click(object sender, RoutedEventArgs e)
        {
            var window = new SpnmtpDirectoryWindow();
            window.Owner = this;
            window.ShowDialog();
        }

        private void TypeSizeDirectoryMenuItem_Click(object sender, RoutedEventArgs e)
        {
            var window = new TypeSizeDirectoryWindow();
            window.Owner = this;
            window.ShowDialog();
        }

        private void SpoiDirectoryMenuItem_Click(object sender, RoutedEventArgs e)
        {
            var window = new SpoiDirectoryWindow();
            window.Owner = this;
            window.ShowDialog();
        }
        /// <summary>
        /// Awaiting in the Loaded handler keeps the asynchronous initialization out of the
        /// constructor.
        /// </summary>
        private async void Window_Loaded(object sender, RoutedEventArgs e)
        {
            await _viewModel.InitializeAsync();
        }
    }
}
