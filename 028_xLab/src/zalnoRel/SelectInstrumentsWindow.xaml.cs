/*
 * Dialog shell that takes its view model as DataContext and closes with whatever DialogResult the
 * view model's CloseRequested event passes.
 */
using System.Windows;

namespace ZALNOREL
{
    public partial class SelectInstrumentsWindow : Window
    {
        internal SelectInstrumentsWindow(SelectInstrumentsWindowViewModel viewModel)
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
