/*
 * Shows an edit view model and closes with its dialog result when the view model requests closing.
 */
using System.Windows;

namespace ZALNOREL
{
    /// <summary>
    /// MVVM編集ウィンドウ
    /// ViewModelをDataContextに設定
    /// </summary>
    public partial class TprmcpEditWindow : Window
    {
        internal TprmcpEditWindow(TprmcpEditWindowViewModel viewModel)
        {
            InitializeComponent();
            
            // ViewModelをDataContextに設定
            DataContext = viewModel;
            
            // ViewModelからのClose要求に対応
            viewModel.CloseRequested += ViewModelOnCloseRequested;
        }
        
        private void ViewModelOnCloseRequested(object sender, bool? dialogResult)
        {
            // This works only on a window opened with ShowDialog; a null value does not close the
            // window, so Close follows.
            DialogResult = dialogResult;
            Close();
        }
    }
}
