using System.Reflection;
using System.Windows;

namespace UFH.Application
{


    /// <summary>
    /// Interaction logic for SplashWindow.xaml
    /// </summary>
    public partial class SplashWindow : Window
    {
        public SplashWindow()
        {
            InitializeComponent();
            txtProductName.Text = "Unknown File Hunter";
            // Shows the version of the assembly that contains this window.
            txtProductVersion.Text = Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }
    }
}
