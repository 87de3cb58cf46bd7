/*
 * Code-behind for a modal dialog used in several modes: options, proxy credentials, other
 * credentials and quick or full scan choice. Dependency properties set by the caller select the
 * mode. The OK button validates ports through a MainViewModel, but the scan buttons advance a
 * WizardViewModel, so which handlers work depends on the DataContext supplied. The TCP and UDP
 * port boxes are captured after load and restored on cancel or close, and key input in them is
 * limited to digits and editing keys. In proxy-credentials mode the first Cancel shows a warning
 * and keeps the dialog open.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Animation;
using UFH.Application.Extensions;
using UFH.Application.Models;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Button = System.Windows.Controls.Button;
using DataGrid = System.Windows.Controls.DataGrid;
using CheckBox = System.Windows.Controls.CheckBox;
using Key = System.Windows.Input.Key;
using KeyboardNavigation = System.Windows.Input.KeyboardNavigation;
using MessageBox = System.Windows.MessageBox;
using System.Windows.Controls.Primitives;
using UFH.Application.Views;
using System.Windows.Automation;

namespace UFH.Application
{
    /// <summary>
    /// Interaction logic for SettingsWindow.xaml
    /// </summary>
    public partial class SettingsWindow : Window
    {
        public static readonly DependencyProperty ShowProxyCredentialsProperty = DependencyProperty.Register("ShowProxyCredentials", typeof(bool), typeof(SettingsWindow), new PropertyMetadata(false));

        public bool ShowProxyCredentials
        {
            get { return (bool)GetValue(ShowProxyCredentialsProperty); }
            set { SetValue(ShowProxyCredentialsProperty, value); }
        }

        public static readonly DependencyProperty ShowCredentialsProperty = DependencyProperty.Register("ShowCredentials", typeof(bool), typeof(SettingsWindow), new PropertyMetadata(false));

        public bool ShowCredentials
        {
            get { return (bool)GetValue(ShowCredentialsProperty); }
            set { SetValue(ShowCredentialsProperty, value); }
        }

        public static readonly DependencyProperty ShowScanModesProperty = DependencyProperty.Register("ShowScanModes", typeof(bool), typeof(SettingsWindow), new PropertyMetadata(false));

        public bool ShowScanModes
        {
            get { return (bool)GetValue(ShowScanModesProperty); }
            set { SetValue(ShowScanModesProperty, value); }
        }

        /// <summary>
        /// The header defaults to "Options" unless the caller sets another value.
        /// </summary>
        public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register("Header", typeof(string), typeof(SettingsWindow), new PropertyMetadata("Options"));

        public string Header
        {
            get { return (string)GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }

        /// <summary>
        /// Only ButtonQuick_Click sets this to true, so callers can read it after ShowDialog
        /// returns true to tell a quick scan from a full one.
        /// </summary>
        public bool IsQuickScan { get; set; }

        /// <summary>
        /// Set on the first Cancel in proxy-credentials mode, so only the second Cancel actually
        /// closes the dialog.
        /// </summary>
        private bool _warningDisplayed;
        /// <summary>
        /// _tcp and _udp hold the port box text captured after load; cancel and close write it back
        /// to undo edits.
        /// </summary>
        private string _tcp;
        private string _udp;

        public SettingsWindow()
        {
            this.InitializeComponent();
        }


        private void Button_Click(object sender, RoutedEventArgs e)
        {
            var viewModel = this.DataContext as MainViewModel;

            string error;
            // Ports are validated only when neither credentials mode is active. On failure the
            // message goes to viewModel.Error and the dialog stays open; otherwise setting
            // DialogResult to true closes it.
            if (!ShowProxyCredentials && !ShowCredentials && !viewModel.ValidatePorts(out error))
                viewModel.Error = error;
            else
                DialogResult = true;
        }

        private void ButtonQuick_Click(object sender, RoutedEventArgs e)
        {
            var viewModel = this.DataContext as WizardViewModel;
            // The step command runs first so the wizard can validate, and the dialog closes only
            // if that leaves no errors.
            viewModel.ChangeStepCommand.Execute(null);

            if (!viewModel.HasErrors)
            {
                IsQuickScan = true;
                DialogResult = true;
            }
        }

        private void ButtonFull_Click(object sender, RoutedEventArgs e)
        {
            var viewModel = this.DataContext as WizardViewModel;
            viewModel.ChangeStepCommand.Execute(null);

            if (!viewModel.HasErrors)
            {
                DialogResult = true;
            }
        }

        private void Window_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Lets the user drag the window by pressing the left button anywhere that does not
            // handle the click itself.
            DragMove();
        }

        private void Button_CancelClick(object sender, RoutedEventArgs e)
        {
            var mainViewModel = Owner.DataContext as MainViewModel;

            if (ShowProxyCredentials)
            {
                if (!_warningDisplayed)
                {
                    _warningDisplayed = true;
                  
                    this.warningBorder.Visibility = Visibility.Visible;

                    // IsScanInProgress is a nullable bool. The longer warning text replaces the
                    // XAML text only when it is explicitly true, while the border is shown either
                    // way.
                    if(mainViewModel.IsScanInProgress != null && mainViewModel.IsScanInProgress == true)
                        this.warningText.Text = "You need to provide proxy credentials to complete file analysis in cloud. Please enter valid proxy login and password, otherwise the current operation will be aborted.";
                    return;
                }
            }

            else
            {
                // Outside proxy-credentials mode, cancelling restores the port text captured at
                // load. In proxy mode the port boxes are left unchanged.
                tcp.Text = _tcp;
                udp.Text = _udp;
            }
            DialogResult = false;
            
        }

        private void OnCloseClick(object sender, RoutedEventArgs e)
        {
            tcp.Text = _tcp;
            udp.Text = _udp;
            DialogResult = false;
        }

        private void PortKeyDown(object sender, KeyEventArgs e)
        {
            var hasShiftState = Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift);
            var hasControlState = Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl);
            // Accepts number-pad digits, and top-row digits only without Shift or Ctrl, which
            // blocks the symbols and shortcuts on those keys.
            var isPort = (e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9) || ((e.Key >= Key.D0 && e.Key <= Key.D9) && !hasShiftState && !hasControlState);

            // Tab, Enter, Delete and Backspace stay allowed so the user can move focus, submit and
            // edit.
            if (e.Key == Key.Tab || e.Key == Key.Return || e.Key == Key.Delete || e.Key == Key.Back)
                isPort = true;

            // A zero is refused while the box is empty, so a port cannot start with 0: typing 0
            // into an empty box does nothing, but typing 8 then 0 gives 80.
            if ((e.Key == Key.NumPad0 || e.Key == Key.D0) && string.IsNullOrEmpty((sender as TextBox).Text))
                isPort = false;

            if(!isPort)
                e.Handled = true;
        }

        private void this_Loaded(object sender, RoutedEventArgs e)
        {
           
            // The snapshot is queued on the dispatcher instead of read straight away in Loaded, so
            // it runs after work already queued at that point.
            this.Dispatcher.BeginInvoke(new Action(() => 
            {
                _tcp = this.tcp.Text;
                _udp = this.udp.Text;
            }));
        }
    }
}
