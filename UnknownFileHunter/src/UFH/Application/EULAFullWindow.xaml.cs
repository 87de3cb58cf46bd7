/*
 * Shows the full EULA as a PDF and records the user's answer. It shares the main window's data
 * context, so accepting calls AcceptEula on the MainViewModel and returns true. Declining returns
 * false and shuts the whole application down.
 */
using System.Windows;
using System.Windows.Input;
using Telerik.Windows.Documents.Fixed;

namespace UFH.Application
{
    /// <summary>
    /// Interaction logic for EULAFullWindow.xaml
    /// </summary>
    public partial class EULAFullWindow : Window
    {
        public EULAFullWindow()
        {
            InitializeComponent();
            DataContext = System.Windows.Application.Current.MainWindow.DataContext;
        }

        private void pdf_DocumentChanged(object sender, DocumentChangedEventArgs e)
        {
            // Reapplies the fixed zoom each time a new document is set.
            pdf.ScaleFactor = 1.19;
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }

        private void YesClick(object sender, RoutedEventArgs e)
        {
            ((Models.MainViewModel)DataContext).AcceptEula();
            DialogResult = true;
        }
        private void NoClick(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            System.Windows.Application.Current.Shutdown();
        }
    }
}
