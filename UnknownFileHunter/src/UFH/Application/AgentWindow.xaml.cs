/*
 * A dialog with no logic of its own beyond the designer setup: it can be dragged with the left
 * mouse button, and both its back and close buttons end it with a false dialog result.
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
    /// Interaction logic for AgentWindow.xaml
    /// </summary>
    public partial class AgentWindow : Window
    {


        public AgentWindow()
        {
            InitializeComponent();
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }

        private void OnBackClick(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void OnCloseClick(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
    }
}
