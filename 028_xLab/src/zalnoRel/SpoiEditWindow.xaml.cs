/*
 * Hosts the edit dialog, binding its view model and closing with whatever result the view model
 * reports through CloseRequested.
 */
using System.Windows;

namespace ZALNOREL
{
    public partial class SpoiEditWindow : Window
    {
        internal SpoiEditWindow(SpoiEditWindowViewModel viewModel)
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
