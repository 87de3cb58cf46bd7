using System.Windows;

namespace UFH.Application
{
    /// <summary>
    /// Shows an error message; its callers fill the Text block.
    /// </summary>
    public partial class ErrorWindow : Window
    {
        public ErrorWindow()
        {
            InitializeComponent();
        }

        private void OnOkClick(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
