/*
 * Asks the user a yes-or-no question as a dialog: Yes makes ShowDialog return true, and No makes
 * it return false. The close button closes the window without setting DialogResult, and the window
 * can be dragged with the left mouse button.
 */
using MINEVEX.Core;
using Telerik.Windows.Controls;
using MINEVEX.Application.Services;
using MINEVEX.Common;
using System.Windows;
using System.Windows.Input;
using UFH.Application.Properties;

namespace UFH.Application
{
    /// <summary>
    /// Interaction logic for ConfirmationWindow.xaml
    /// </summary>
    public partial class ConfirmationWindow : Window
    {
        public ConfirmationWindow()
        {
            InitializeComponent();
        }

        private void OnCloseClick(object sender, RoutedEventArgs e)
        {
            // No answer is recorded here, so callers must not treat this as Yes.
            this.Close();
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }


        private void YesClick(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
        private void NoClick(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
    }
}
