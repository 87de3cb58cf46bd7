using System;
using System.Windows;

namespace MINEVEX.Application
{
    /// <summary>
    /// Shows the cloud details view; its back button closes the window.
    /// </summary>
    public partial class ValkyrieDetailsWindow : Window
    {
        public ValkyrieDetailsWindow()
        {
            InitializeComponent();
        }

        private void OnBackClick(object sender, EventArgs e)
        {
            Close();
        }
    }
}
