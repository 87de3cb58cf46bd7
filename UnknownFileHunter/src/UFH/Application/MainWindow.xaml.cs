using System.ComponentModel;
using System.Windows;
using MINEVEX.Common;
using UFH.Application.Models;

namespace UFH.Application
{
    /// <summary>
    /// The main window: it holds the main view model, which every view takes from it, and the
    /// main view.
    /// </summary>
    public partial class MainWindow : Window
    {
        private bool _canClose;

        public MainWindow()
        {
            // The views read Application.Current.MainWindow.DataContext while they are built, and
            // the splash window was created first, so this window becomes the main one first.
            System.Windows.Application.Current.MainWindow = this;
            DataContext = CompositionHelper.Instance.Resolve<MainViewModel>();
            InitializeComponent();
        }

        /// <summary>
        /// Called by App once the splash is closed and the EULA accepted.
        /// </summary>
        public void CallOnLoaded()
        {
            ((MainViewModel)DataContext).CallOnLoaded();
        }

        private void OnClosing(object sender, CancelEventArgs e)
        {
            if (_canClose)
                return;
            // The main view stops a running scan first and then calls back to close.
            e.Cancel = true;
            mainView.OnAppClose(() => Dispatcher.Invoke(() =>
            {
                _canClose = true;
                Close();
            }));
        }
    }
}
