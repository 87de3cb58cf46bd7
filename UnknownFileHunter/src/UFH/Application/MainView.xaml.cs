/*
 * Backs the main page, sharing the main window's MainViewModel as its DataContext and reacting to
 * its scan-completed and error events. Sign-in state lives in LoginResult and the view model's
 * LogInTxt, LoggedIn and AsGuest. ShowRegisterToValkyrieWindow wires handlers onto a reusable
 * credentials dialog and shows it modally. Its OK handler validates the input and logs in with a
 * username and password or checks a license ID; its closing handler turns the result into
 * view-model state. Messages from MessageManager open the start-scan and stop-scan dialogs. When a
 * scan completes, the page shows the results and prompts for sign-in, unless a close is pending.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows;
using Telerik.Windows;
using Telerik.Windows.Controls;
using MINEVEX.Common;
using MINEVEX.COT.Login;
using MINEVEX.Application.Services.EventArgs;
using UFH.Application.Services;
using UFH.Application.Messages;
using UFH.Application.Messages.AppMessages;
using UFH.Application.Models;
using UFH.Application.Properties;
using UFH.Application.Views;
using UFH.Application.Extensions;
using System.ComponentModel;
using Valkyrie.WebApiProvider;
using MINEVEX.Core.Valkyrie;

namespace UFH.Application
{
	/// <summary>
	/// Interaction logic for MainView.xaml
	/// </summary>
	public partial class MainView : UFH.Application.Models.BasePage
    {
	    /***************************************
	     * Members												   *
		***************************************/

	    private MainViewModel _viewModel;
	    /// <summary>
	    /// Set by LogOnClick so that the drop-down opening caused by the same click is suppressed
	    /// once; LogOnButton_DropDownOpening clears it again.
	    /// </summary>
	    private bool _hideDropDownOnLogonButton = false;
	    /// <summary>
	    /// Kept so that OnScanCompleted can dismiss a still-open stop confirmation.
	    /// </summary>
	    private ConfirmationWindow _confirmation;
	    /// <summary>
	    /// Non-null once OnAppClose has been called; from then on, scan completion hands it to the
	    /// view model instead of showing results.
	    /// </summary>
	    private Action _onCompletedAction;

	    /// <summary>
	    /// Starts with the same value that logout restores and that each OK attempt resets to; only
	    /// NoError and NoErrorLicense close the dialog as a successful sign-in.
	    /// </summary>
	    public LoginResults LoginResult { get; set; } = LoginResults.CAMCredentialsException;
	    /// <summary>
	    /// A closed WPF window can't be shown again, so this is replaced with a new instance after
	    /// every close.
	    /// </summary>
	    private CamCredentialsWindow _camCredentialsDialog = new CamCredentialsWindow();
	    /***************************************
	     * Constructor															 *
		***************************************/

	    public MainView()
	    {
		    InitializeComponent();
			if (!DesignerProperties.GetIsInDesignMode(this))
			{
				MessageManager.Instance.RegisterListener(this);
		    }
			// Precondition: the main window's DataContext must already be a MainViewModel, since
			// the subscriptions below dereference _viewModel.
			DataContext = System.Windows.Application.Current.MainWindow.DataContext;
            _viewModel = DataContext as MainViewModel;
            _viewModel.ScanProcessCompleted += OnScanCompleted;
		    _viewModel.ErrorOccurred += OnErrorOccurred;
			LogOnButton.DropDownOpening += LogOnButton_DropDownOpening;
		}

	    /***************************************
	     * Handlers																 *
		***************************************/

		private void LogOnButton_DropDownOpening(object sender, RoutedEventArgs e)
		{
		    // The drop-down opens only when signed in or a guest, and not right after LogOnClick.
		    if (!(_viewModel.LoggedIn || _viewModel.AsGuest) || _hideDropDownOnLogonButton)
		    {
			    e.Handled = true;
			    _hideDropDownOnLogonButton = false;
		    }
			
		}

	    private void LogOnClick(object sender, RoutedEventArgs e)
	    {
		    if (!_viewModel.LoggedIn && !_viewModel.AsGuest)
		    {
			    _hideDropDownOnLogonButton = true;
				ShowRegisterToValkyrieWindow();
			}
	    }

		private void LogoutMenuItemClick(object sender, RoutedEventArgs e)
		{
			// Logout acts only while the current dialog holds a ValkyrieRegistrationModel; it then
			// clears the stored credentials and restores the initial signed-out state.
			if (_camCredentialsDialog?.DataContext is ValkyrieRegistrationModel valkyrieRegistrationModel)
			{
				SecurityCamCredentials.Reset();
				LoginResult = LoginResults.CAMCredentialsException;
				_viewModel.LogInTxt = "Login";
				_viewModel.LoggedIn = false;
				_viewModel.AsGuest = false;
			}
		}

	 public string LoggedUserName => _viewModel.LoggedUserName;

		private void ShowRegisterToValkyrieWindow(bool isScanCompleted = false)
		{
			// Handlers are wired only when the dialog opens, so a signed-in user's completed scans do
			// not add them again to the dialog that opens after a logout.
			if (_viewModel.LoggedIn || _viewModel.AsGuest)
				return;
			// Only the OK handler depends on the registration model; the Cancel, closing and guest
			// handlers below are wired either way.
			if (_camCredentialsDialog?.DataContext is ValkyrieRegistrationModel valkyrieRegistrationModel)
			{
				_camCredentialsDialog.Owner = System.Windows.Application.Current.MainWindow;
				_camCredentialsDialog.OkClick += (sender, args) => 
				{
					Dispatcher.Invoke(() =>
					{
						_camCredentialsDialog.loading.IsBusy = true;
						_camCredentialsDialog.ok.Visibility = Visibility.Collapsed;
					});

					// Reset before each attempt, so a path that sets nothing leaves this value;
					// for example, failed validation keeps the dialog open without calling
					// HandleLoginErrors.
					LoginResult = LoginResults.CAMCredentialsException;

					if (valkyrieRegistrationModel.ValidateModel())
					{
						var credentials = SecurityCamCredentials.SetCredentials(valkyrieRegistrationModel.UserName, valkyrieRegistrationModel.Password, valkyrieRegistrationModel.LicenseId);
						// An empty license ID means a username and password sign-in; otherwise the
						// license ID is checked on its own.
						if (string.IsNullOrWhiteSpace(valkyrieRegistrationModel.LicenseId))
						{
							// When CanApply is false, LoginResult keeps its reset value and no
							// message is shown.
							if (credentials.CanApply)
							{
								var logResult =  LoginHelper.Login(credentials);
								try
								{
									// Wait blocks this handler until the login task ends; any
									// exception from it, including an AggregateException, becomes
									// InnerError.
									logResult.Wait();
									LoginResult = logResult.Result;
								}
								catch (Exception ex)
								{
									LoginResult = LoginResults.InnerError;
								}

								HandleLoginErrors();
							}
						}
						else
						{
							credentials.LicenseID = valkyrieRegistrationModel.LicenseId;
							// The entry assembly's version is sent with the application name from
							// settings.
							var ffVersion = Assembly.GetEntryAssembly().GetName().Version.ToString();
							try
							{
								var isValid = LoginHelper.CheckCamLicenseID(credentials.LicenseID, Settings.Default.applicationName, ffVersion);
								// Item1 tells whether the license is valid; when it is not, Item2
								// is the message shown in the dialog.
								if (!isValid.Item1)
								{
									LoginResult = LoginResults.GotWrongLicense;
									_camCredentialsDialog.SetErrorMessage(isValid.Item2);
								}
								else
								{
									LoginResult = LoginResults.NoErrorLicense;
								}
							}
							catch (Exception ex)
							{
								LoginResult = LoginResults.InnerError;
								// Only the exception path calls HandleLoginErrors here; an invalid
								// license shows Item2 instead.
								HandleLoginErrors();
							}
						}
					}

					Dispatcher.Invoke(() =>
					{
						_camCredentialsDialog.ok.Visibility = Visibility.Visible;
						_camCredentialsDialog.loading.IsBusy = false;
					});

					// Any other result leaves the dialog open for another try.
					if (LoginResult == LoginResults.NoError || LoginResult == LoginResults.NoErrorLicense)
					{
					    CloseCamLicenceWindow();
                    }
				};
			}

            _camCredentialsDialog.CancelClick += (sender, args) => CloseCamLicenceWindow();
            _camCredentialsDialog.OnClosingEvent += (sender, arg) =>
            {
                // NoError shows the text before the first '@' of the login; NoErrorLicense shows
                // the license ID up to its first '-', e.g. "AB12-CD34" gives "AB12".
                if (LoginResult == LoginResults.NoError)
                {
                    if (SecurityCamCredentials.Instance.CanApply)
                    {
                        _viewModel.LogInTxt = SecurityCamCredentials.Instance.Login?.Split('@').FirstOrDefault();
                        _viewModel.LoggedIn = true;
                        _viewModel.AsGuest = false;
                    }
                }
                else if (LoginResult == LoginResults.NoErrorLicense)
                {
                    _viewModel.LogInTxt = SecurityCamCredentials.Instance.LicenseID?.Split('-').FirstOrDefault();
                    _viewModel.LoggedIn = true;
                    _viewModel.AsGuest = false;
                }
                else if (LoginResult != LoginResults.GuestAccount)
                {
                    _viewModel.LogInTxt = "Login";
                    _viewModel.LoggedIn = false;
                    _viewModel.AsGuest = false;
                }

                Dispatcher.Invoke(() =>
                {
                    _camCredentialsDialog.loading.IsBusy = false;
                    _camCredentialsDialog.ok.Visibility = Visibility.Collapsed;
                });
                
            };
		    // Choosing guest clears stored credentials before marking the view model as guest.
		    _camCredentialsDialog.OnGuestButtonClick += (sender, arg) =>
		    {
		        SecurityCamCredentials.Reset();
		        LoginResult = LoginResults.GuestAccount;
		        _viewModel.LogInTxt = "Guest";
		        _viewModel.LoggedIn = false;
		        _viewModel.AsGuest = true;

                CloseCamLicenceWindow();
		    };
			// The dialog opens only when the user is neither signed in nor a guest. Closed with its
			// close button, it is replaced as Cancel replaces it, since a closed window can't be
			// shown again.
			if (!(_viewModel.LoggedIn || _viewModel.AsGuest))
			{
			    // CloseCamLicenceWindow replaces the field while ShowDialog runs, so an unchanged
			    // reference means the window was closed some other way.
			    var dialog = _camCredentialsDialog;
			    dialog.ShowDialog();
			    if (_camCredentialsDialog == dialog)
			        _camCredentialsDialog = new CamCredentialsWindow();
			}
		}

		private void CloseCamLicenceWindow()
		{
		    // Runs on the page's dispatcher, as the OK handler's UI updates do, and installs a
		    // fresh dialog for the next prompt.
		    this.Dispatcher.Invoke(() =>
		    {
		        _camCredentialsDialog.Close();
		        _camCredentialsDialog = null;
		        _camCredentialsDialog = new CamCredentialsWindow();
		    });
		}

		private void HandleLoginErrors()
		{
		    // NoError shows nothing; any result without its own case gets the generic message.
		    switch (LoginResult)
		    {
		        case LoginResults.NoError:
		            break;
		        case LoginResults.AccountNotFound:
		            _camCredentialsDialog.SetErrorMessage("Provided username or password is incorrect.");
		            break;
		        case LoginResults.MTPRequired:
		            _camCredentialsDialog.SetErrorMessage("You need to enter Verification Code.");
		            break;
		        case LoginResults.MTPFailed:
		            _camCredentialsDialog.SetErrorMessage("One-Time Password verification is not configured for your account. Please visit Pelrevo ONE to configure it.");
		            break;
		        case LoginResults.CAMCredentialsException:
		            _camCredentialsDialog.SetErrorMessage("Please make sure you fill out all the mandatory fields.");
		            break;
		        case LoginResults.AlreadyLoggedIn:
		            _camCredentialsDialog.SetErrorMessage("You are already logged in. Please log out to log in under different credentials.");
		            break;
		        case LoginResults.UserNotFound:
		            _camCredentialsDialog.SetErrorMessage("User not found. Please make sure you are entering the correct credentials.");
		            break;
		        case LoginResults.InnerError:
		            _camCredentialsDialog.SetErrorMessage("Failed to sign in. Please check your network connection and try again.");
		            break;
		        default:
		            _camCredentialsDialog.SetErrorMessage("Something goes wrong");
		            break;
		    }
		}

		/// <summary>
		/// Called through MessageManager, which registers this page in the constructor outside
		/// design mode.
		/// </summary>
		[MessageReceiver]
		public void AcceptMessage(AppMessage<object> message)
		{
			switch (message.Type)
			{
				case MessageTypes.StartScan:
					// The callback receives IsQuickScan only when the dialog returns true and an
					// action is attached.
					IsScanCompleted = false;
					var startScanWindow = new StartScanWindow();
					startScanWindow.Owner = System.Windows.Application.Current.MainWindow;
					if (startScanWindow.ShowDialog() == true && message.Action != null)
						message.Action.Invoke(startScanWindow.IsQuickScan);
					break;
				case MessageTypes.StopScan:
					// Marked completed before the confirmation is shown; the action is invoked
					// only if the user confirms.
					IsScanCompleted = true;
					_confirmation = new ConfirmationWindow();
					_confirmation.Owner = System.Windows.Application.Current.MainWindow;
					if (_confirmation.ShowDialog() == true && message.Action != null)
						message.Action.Invoke(null);
					break;
			}
		}

		[MessageReceiver]
		public void AcceptMessage(AppMessage<SearchUserControl> message)
		{
			// The callback receives the search box matching the current view: ResultsSearchTextBox while
			// a current scan exists, otherwise SearchTextBox.
			message.Action.Invoke(_viewModel.CurrentScanAvailable ? ResultsSearchTextBox : SearchTextBox);
		}

		/***************************************
		* Event Handling												*
		***************************************/

		private void OnErrorOccurred(object sender, DomainEventArgs e)
		{
			// The nested initializer sets the Text of the window's Text element to the exception
			// message.
			var w = new ErrorWindow() { Text = { Text = e.Exception.Message }, Owner = System.Windows.Application.Current.MainWindow }; 
			w.ShowDialog();
		}

		private void OnScanCompleted(object sender, System.EventArgs e)
		{
			IsScanCompleted = true;
			// A pending close skips the results and passes the stored action on to the view model.
			if (_onCompletedAction != null)
			{
				_viewModel.OnAppClose(_onCompletedAction);
			}
			else
			{
				// Setting DialogResult to false closes an open stop confirmation, so its
				// ShowDialog returns false and the stop action is not invoked.
				if (_confirmation != null && !_confirmation.DialogResult.HasValue)
					_confirmation.DialogResult = false;
					if (_viewModel.ShowResult)
					{
						var w = new ScanResultWindow() { DataContext = _viewModel, Owner = System.Windows.Application.Current.MainWindow, GetVisual = () => searchGrid};
						w.ShowDialog();
					}
	                // The prompt returns at once when the user is already signed in or a guest.
	                ShowRegisterToValkyrieWindow(true);
			}
		}

		private void ViewModelOnValkyrieAnalyzeCompleted(object sender, ErrorEventArgs e)
		{
			if (_onCompletedAction != null)
			{
				_viewModel.OnAppClose(_onCompletedAction);
			}
			else
			{
				// A null error shows nothing.
				if (e.Error == null)
					return;

				var exAggregate = e.Error as AggregateException;
				// Only the first inner exception of an AggregateException is examined; errors of
				// other types are not shown.
				var ex = exAggregate != null ? exAggregate.InnerExceptions.First() : e.Error;
				if (ex is InvalidOperationException || ex is ValkyrieRegistrationFailedException)
				{
					var errorControl = new ErrorWindow();
					errorControl.Text.Text = ex.Message;
					errorControl.Owner = System.Windows.Application.Current.MainWindow;
					errorControl.ShowDialog();
				}
			}
		}

		private static void ShowReport(RadMenuItem menuItem)
		{
			var reportWindow = new ReportWindow();
			// The header comes from the menu item's Tag and is null when the Tag is not a string.
			reportWindow.Header = menuItem.Tag as string;
			reportWindow.Owner = System.Windows.Application.Current.MainWindow;
			reportWindow.ShowDialog();
		}

		private void OnExecutiveReportValkyrieClick(object sender, RadRoutedEventArgs e)
		{
			_viewModel.SetReportKind(ReportKind.ExecutiveWithValkyrie);
			ReportButton.IsOpen = false;
			ShowReport(sender as RadMenuItem);
		}

		private void OnPerDeviceReportValkyrieClick(object sender, RadRoutedEventArgs e)
		{
			_viewModel.SetReportKind(ReportKind.DetailedPerDeviceWithValkyrie);
			ReportButton.IsOpen = false;
			ShowReport(sender as RadMenuItem);
		}

		private void OnPerProgramReportValkyrieClick(object sender, RadRoutedEventArgs e)
		{
			_viewModel.SetReportKind(ReportKind.DetailedPerProgramWithValkyrie);
			ReportButton.IsOpen = false;
			ShowReport(sender as RadMenuItem);
		}

		public bool IsScanInProgress { get { return _viewModel.IsScanInProgress.GetValueOrDefault(false); } }
		/// <summary>
		/// Discovery counts as in progress while auto-discovery runs or while IsScanInProgress has
		/// no value yet.
		/// </summary>
		public bool IsDiscoveryInProgress { get { return _viewModel.IsAutoDiscoveryInProgress || !_viewModel.IsScanInProgress.HasValue; } }
		public bool IsScanCompleted { get; private set; }

		public void OnAppClose(Action action)
		{
			// Stored before the view model is called, so a scan that completes meanwhile is routed
			// to OnAppClose too.
			_onCompletedAction = action;
			BusyContent.Text = "Closing...";
			_viewModel.OnAppClose(action);
		}

		/* Options/Settings
		 * -------------------------------------------------------------*/

		private void OptionsClick(object sender, RoutedEventArgs e)
		{
			int oldTcpPort;
			// TryParse leaves 0 when parsing fails, so "abc" before and after gives 0 both times
			// and no change is reported.
			int.TryParse(_viewModel.TcpPort, out oldTcpPort);
			int oldUdpPort;
			int.TryParse(_viewModel.UdpPort, out oldUdpPort);

			var w = new SettingsWindow { Owner = System.Windows.Application.Current.MainWindow, DataContext = DataContext };
			if (w.ShowDialog() == true)
			{
				int tcpPort;
				int.TryParse(_viewModel.TcpPort, out tcpPort);
				int udpPort;
				int.TryParse(_viewModel.UdpPort, out udpPort);
				// OnPortChanged is called only when either parsed port differs; note that it takes
				// the UDP port first, then the TCP port.
				if (tcpPort != oldTcpPort || udpPort != oldUdpPort)
				{
					_viewModel.OnPortChanged(udpPort, tcpPort);
				}
			}
		}

		/* HelpDescription 
		-------------------------------------------------------------*/

		private void AboutClick(object sender, RoutedEventArgs e)
		{
			HelpButton.IsOpen = false;
			var win = new AboutWindow { Owner = System.Windows.Application.Current.MainWindow };
			win.ShowDialog();
		}

		private void AgentClick(object sender, RoutedEventArgs e)
		{
			HelpButton.IsOpen = false;
			var agent = new AgentWindow() {Owner = System.Windows.Application.Current.MainWindow};
			agent.ShowDialog();
		}

		/* Hyperlink
		------------------------------*/

		private void Hyperlink_RequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
		{
			// UseShellExecute opens the URI with the system's default handler rather than starting
			// it as an executable.
			Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri) { UseShellExecute = true });
			e.Handled = true;
		}

		private void DetailsClick(object sender, RoutedEventArgs e)
		{
			Process.Start(new ProcessStartInfo(_viewModel.ValkyrieDetailsLink) { UseShellExecute = true });
			e.Handled = true;
		}

		private void PreviousScanDetailsClick(object sender, RoutedEventArgs e)
		{
			Process.Start(new ProcessStartInfo(_viewModel.PreviousScansViewModel.ValkyrieDetailsLink) { UseShellExecute = true });
			e.Handled = true;
		}

		private void EditEmail(object sender, RoutedEventArgs e)
		{
			email.DelayedFocus();
		}
	}
}
