using System.Windows;

namespace UFH.Application
{
    /// <summary>
    /// Shows the files selected in the results, from the main view model.
    /// </summary>
    public partial class ThreatDetailsWindow : Window
    {
        public ThreatDetailsWindow()
        {
            InitializeComponent();
            DataContext = System.Windows.Application.Current.MainWindow.DataContext;
        }
    }
}
