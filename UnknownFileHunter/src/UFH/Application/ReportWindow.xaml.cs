using System.IO;
using System.Windows;
using Telerik.Windows.Documents.Fixed;
using UFH.Application.Models;

namespace UFH.Application
{
    /// <summary>
    /// Shows the report of the kind last set on the main view model; the report is also saved.
    /// </summary>
    public partial class ReportWindow : Window
    {
        public ReportWindow()
        {
            InitializeComponent();
            DataContext = System.Windows.Application.Current.MainWindow.DataContext;
        }

        public string Header { get; set; }

        private async void OnLoaded(object sender, RoutedEventArgs e)
        {
            Title = Header;
            var report = await ((MainViewModel)DataContext).BuildReportAsync();
            busy.IsBusy = false;
            if (report.IsGenerated)
                pdf.DocumentSource = new PdfDocumentSource(new MemoryStream(report.DocumentBytes));
            else
                error.Text = report.Error?.Message;
        }
    }
}
