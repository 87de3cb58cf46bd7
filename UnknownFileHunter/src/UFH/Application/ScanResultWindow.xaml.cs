using System;
using System.Windows;
using System.Windows.Media;

namespace UFH.Application
{
    /// <summary>
    /// Shown when a scan completes: a picture of the visual its opener hands in through GetVisual.
    /// </summary>
    public partial class ScanResultWindow : Window
    {
        public ScanResultWindow()
        {
            InitializeComponent();
        }

        public Func<Visual> GetVisual { get; set; }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            if (GetVisual != null)
                visual.Fill = new VisualBrush(GetVisual()) { Stretch = Stretch.Uniform };
        }

        private void OnOkClick(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
