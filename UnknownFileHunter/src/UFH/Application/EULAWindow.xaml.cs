/*
 * Shows the short EULA prompt and prepares the full PDF view behind it. On load it creates the
 * full window, reads EULA.pdf from the application's resources on a worker thread and hands the
 * stream to the full window's dispatcher. Accepting or declining behaves as in the full window,
 * and the hyperlink swaps this window for the full one.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Input;
using System.Windows.Resources;
using Telerik.Windows.Documents.Fixed;
using UFH.Application.Helpers;

namespace UFH.Application
{
    public partial class EULAWindow : Window
    {
        private EULAFullWindow _full;

        public EULAWindow()
        {
            InitializeComponent();
            DataContext = System.Windows.Application.Current.MainWindow.DataContext;
        }
        private void EULAView_Loaded(object sender, RoutedEventArgs e)
        {
            _full = new EULAFullWindow();
            _full.Owner = Owner;
            ThreadHelper.Instance.RunOnThread(() =>
            {
                StreamResourceInfo res = System.Windows.Application.GetResourceStream(new System.Uri("EULA.pdf", System.UriKind.Relative));

                // A null result leaves the viewer without a document. The stream stays open, since
                // the viewer goes on reading it while the document loads.
                if (res != null)
                    _full.Dispatcher.BeginInvoke(() =>
                    {
                        // The PDF control belongs to the full window's thread, so the document
                        // source is set through its dispatcher.
                        _full.pdf.DocumentSource = new PdfDocumentSource(res.Stream);
                    });
            });

            Activate();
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
        private void Hyperlink_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // The call is queued rather than made directly, so Close below runs first and this
            // window is gone before the full window's modal loop starts.
            this.Dispatcher.BeginInvoke(() =>
            {
                _full.ShowDialog();
            });
            Close();
        }
    }

}
