/*
 * Code-behind for the IP scan view, which only loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;
using UFH.Application.Models;

namespace UFH.Application
{
    /// <summary>
    /// Interaction logic for StartScanByIpView.xaml
    /// </summary>
    public partial class StartScanByIpView : UserControl
    {
        public StartScanByIpView()
        {
            InitializeComponent();
        }
    }
}
