/*
 * Shows a VerificationEditWindowViewModel as its data context and closes with whatever dialog
 * result the view model sends through CloseRequested.
 */
using System.Windows;

namespace ZALNOREL
{
    public partial class VerificationEditWindow : Window
    {
        internal VerificationEditWindow(VerificationEditWindowViewModel viewModel)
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
