/*
 * Code-behind for a details view whose data context is resolved from the composition container;
 * clicking back raises BackClick so the hosting code can navigate away, and nothing happens if
 * nothing has subscribed.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using MINEVEX.Application.Models;
using MINEVEX.Common;

namespace MINEVEX.Application
{
    public partial class ThreatDetailsView : BaseView
    {
        public event EventHandler BackClick;

        public ThreatDetailsView()
        {
            InitializeComponent();

            this.DataContext = CompositionHelper.Instance.Resolve<ThreatDetailsViewModel>();
        }

        private void OnBackClick(object sender, RoutedEventArgs e)
        {
            if (BackClick != null)
            {
                BackClick(this, EventArgs.Empty);
            }
        }
    }
}
