/*
 * Shows the product name and the executing assembly's version in an about dialog. The window can
 * be dragged with the left mouse button, and both the back and close buttons end it with a false
 * dialog result.
 */
using MINEVEX.Core;
using Telerik.Windows.Controls;
using MINEVEX.Application.Services;
using MINEVEX.Common;
using System.Windows;
using System.Windows.Input;
using UFH.Application.Properties;
using System.Reflection;

namespace UFH.Application
{
    /// <summary>
    /// Interaction logic for AboutWindow.xaml
    /// </summary>
    public partial class AboutWindow : Window
    {


        public AboutWindow()
        {
            InitializeComponent();
            txtProductName.Text = "Unknown File Hunter";
            txtProductVersion.Text = Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }

        private void OnBackClick(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes a window opened with ShowDialog; both buttons answer
            // false.
            DialogResult = false;
        }

        private void OnCloseClick(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
    }
}
