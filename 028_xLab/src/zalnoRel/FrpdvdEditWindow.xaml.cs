/*
 * A modal window for an FRPDVD record that sets DialogResult and closes when its view model raises
 * CloseRequested.
 */
using System.Windows;

namespace ZALNOREL
{
    public partial class FrpdvdEditWindow : Window
    {
        internal FrpdvdEditWindow(FrpdvdEditWindowViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
            viewModel.CloseRequested += ViewModelOnCloseRequested;
        }

        private void ViewModelOnCloseRequested(object sender, bool? dialogResult)
        {
            DialogResult = dialogResult;
            Close();
        }
    }
}
