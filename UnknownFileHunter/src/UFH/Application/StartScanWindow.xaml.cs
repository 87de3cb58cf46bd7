using System.Windows;

namespace UFH.Application
{
    /// <summary>
    /// Asks for the kind of scan; OK (either button) closes it with IsQuickScan set.
    /// </summary>
    public partial class StartScanWindow : Window
    {
        public StartScanWindow()
        {
            InitializeComponent();
            DataContext = System.Windows.Application.Current.MainWindow.DataContext;
        }

        public bool IsQuickScan { get; private set; }

        private void OnQuickClick(object sender, RoutedEventArgs e)
        {
            IsQuickScan = true;
            ((Models.MainViewModel)DataContext).Password = password.Password;
            DialogResult = true;
        }

        private void OnFullClick(object sender, RoutedEventArgs e)
        {
            IsQuickScan = false;
            ((Models.MainViewModel)DataContext).Password = password.Password;
            DialogResult = true;
        }
    }
}
