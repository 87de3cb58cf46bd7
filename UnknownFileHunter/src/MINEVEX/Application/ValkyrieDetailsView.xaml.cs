/*
 * Shows threat details in a view whose DataContext is a ThreatDetailsViewModel resolved through
 * CompositionHelper at construction; the back button handler only raises BackClick, leaving
 * navigation to subscribers.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Telerik.Windows.Controls;
using System.Windows.Automation.Peers;
using System.Windows.Automation;
using Telerik.Windows;
using MINEVEX.Application.Models;
using MINEVEX.Common;


namespace MINEVEX.Application
{
    /// <summary>
    /// Interaction logic for ValkyrieDetailsView.xaml
    /// </summary>
    public partial class ValkyrieDetailsView : BaseView
    {
        public event EventHandler BackClick;


        public ValkyrieDetailsView()
        {
            InitializeComponent();
            DataContext = CompositionHelper.Instance.Resolve<ThreatDetailsViewModel>();

        }


        private void OnBackClick(object sender, RoutedEventArgs e)
        {
            // With no subscriber the click does nothing.
            if (BackClick != null)
            {
                BackClick(this, EventArgs.Empty);
            }
        }

    }

}
