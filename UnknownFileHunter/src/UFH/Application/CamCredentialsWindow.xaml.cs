/*
 * Collects Valkyrie sign-in details into a ValkyrieRegistrationModel that also serves as the
 * window's binding source. The details are either a login with a password or a license ID, and the
 * window keeps the two apart by disabling one set of fields while the other holds text. It decides
 * nothing itself: OK, cancel, guest and closing are raised as events for the owner, and the owner
 * reports failures back through SetErrorMessage.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;
using System.Windows.Navigation;
using UFH.Application.Models;
using MINEVEX.Core.Valkyrie;
using MINEVEX.Common;

namespace UFH.Application
{
    /// <summary>
    /// Interaction logic for CamCredentialsWindow.xaml
    /// </summary>
    public partial class CamCredentialsWindow : Window
    {
        private readonly ValkyrieRegistrationModel _model;
        public event EventHandler OkClick;
        public event EventHandler CancelClick;
        public event EventHandler OnClosedEvent;
        public event EventHandler OnClosingEvent;
        public event EventHandler OnGuestButtonClick;
        
        public CamCredentialsWindow()
        {
            InitializeComponent();
            this.DataContext = _model = CompositionHelper.Instance.Resolve<ValkyrieRegistrationModel>();
            // Clears any password, password buffer and error text the resolved model already
            // holds, so the form opens without them.
            _model.Password = null;
            _model.PasswordBuffer = null;
            _model.ErrorMessage = null;

            // The license ID box stays usable only while both login and password are blank or
            // whitespace; typing in either one disables it.
            LoginText.TextChanged += (sender, e) => { if (String.IsNullOrWhiteSpace(LoginText.Text) && String.IsNullOrWhiteSpace(PasswordText.Text)) LicenseIdText.IsEnabled = true; else LicenseIdText.IsEnabled = false; };

            PasswordText.TextChanged += (sender, e) => { if (String.IsNullOrWhiteSpace(LoginText.Text) && String.IsNullOrWhiteSpace(PasswordText.Text)) LicenseIdText.IsEnabled = true; else LicenseIdText.IsEnabled = false; };

            // In turn, login and password are disabled as soon as the license ID holds
            // non-whitespace text, so typing a license ID greys out both.
            LicenseIdText.TextChanged += (sender, e) =>
            {
                if (String.IsNullOrWhiteSpace(LicenseIdText.Text))
                {
                    LoginText.IsEnabled = true;
                    PasswordText.IsEnabled = true;
                }
                else
                {
                    LoginText.IsEnabled = false;
                    PasswordText.IsEnabled = false;
                }
            };
        }

        protected override void OnClosed(System.EventArgs e)
        {
            base.OnClosed(e);
            OnClosedEvent?.Invoke(this, e);
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // Handlers of OnClosingEvent receive the same arguments, so setting Cancel there stops
            // the close.
            base.OnClosing(e);
            OnClosingEvent?.Invoke(this, e);
        }

        void OnCloseClick(object sender, RoutedEventArgs e)
        {
            this.OnCancelClick();
        }

        void Button_Click(object sender, RoutedEventArgs e)
        {
            this.OnOkClick();
        }      
        public void SetErrorMessage(string errorMessage)
        {
            if (_model == null)
                return;

            _model.ErrorMessage = errorMessage;
        }

        private void GetValkyrieButton_OnClick(object sender, RoutedEventArgs e)
        {
            // The link comes from the window's resources and is opened with the shell's default
            // handler.
            var url = this.TryFindResource("GETValkyrieLink");
            Process.Start(new ProcessStartInfo(url.ToString()) { UseShellExecute = true });
            e.Handled = true;
        }

        protected virtual void OnOkClick()
        {
            // Clears the previous error before raising OkClick; the window stays open, so a
            // handler must close it or call SetErrorMessage.
            _model.ErrorMessage = string.Empty;

            OkClick?.Invoke(this, System.EventArgs.Empty);
        }

        protected virtual void OnCancelClick()
        {
            _model.ErrorMessage = string.Empty;
            CancelClick?.Invoke(this, System.EventArgs.Empty);
            // Close then raises OnClosingEvent and, unless a handler cancels, OnClosedEvent.
            this.Close();
        }

        private void Hyperlink_OnRequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri) { UseShellExecute = true });
            e.Handled = true;
        }

        private void Guest_OnRequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            _model.ErrorMessage = string.Empty;
            // Only forwards the navigation arguments; unlike the other hyperlink handler, it opens
            // nothing itself.
            OnGuestButtonClick?.Invoke(this, e);
        }

        private void CamCredentialsWindow_OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }
    }
}
