/*
 * Starts the WPF application as a single instance, then builds it in stages before showing the
 * main window. A named system-wide event tells whether another copy already runs; if so, the user
 * is told and the app shuts down. Otherwise the splash, the module registration and the EULA
 * version lookup are each handed to ThreadHelper.RunOnThread, while a 1.5-second dispatcher timer
 * polls _initialized. Once the flag is set, the timer opens the main window, and its Loaded
 * handler compares the EULA versions to decide between a EULA dialog and normal start-up.
 * Unhandled exceptions are logged to a trace file, and dispatcher exceptions are also shown to the
 * user.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using MINEVEX.Common;
using MINEVEX.Core.DependencyLocator;
using MINEVEX.DAL.DependencyLocator;
using MINEVEX.DeploymentCore;
using MINEVEX.COT.Login;
using System.Diagnostics;
using System.IO;
using UFH.Application.Attributes;
using UFH.Application.DependencyLocator;
using UFH.Application.Extensions;
using UFH.Application.Helpers;
using Common = MINEVEX.Common;
using Microsoft.Win32;

namespace UFH.Application
{
	/// <summary>
	/// Interaction logic for App.xaml
	/// </summary>
	public partial class App
	{
		/// <summary>
		/// Its creation marks the first running instance; it is held for the process lifetime and
		/// disposed in OnExit.
		/// </summary>
		private EventWaitHandle _event;
		private SplashWindow _splash;
		private EULAWindow _eula;
		/// <summary>
		/// Set only after composition has been verified; TimerTick does nothing until it is true.
		/// </summary>
		private bool _initialized;
		/// <summary>
		/// EULA version stored in the registry; it is compared with _eulaCurrentVersion using
		/// ordinal String.Equals, so a missing value (null) differs from any non-null current
		/// version.
		/// </summary>
		private string _eulaVersion;
		private string _eulaCurrentVersion;

		protected override void OnStartup(StartupEventArgs e)
		{
			bool createdNew;
			// The "Global\" prefix puts the name in the machine-wide namespace, so a second copy
			// in any session gets createdNew false.
			_event = new EventWaitHandle(false, EventResetMode.ManualReset, "Global\\E5DFEEDB-14F2-4EE6-9E84-1A21FA6621D2", out createdNew);
			if (!createdNew)
			{
				MessageBox.Show("Unknown File Hunter is already running.", "Unknown File Hunter");
				// base.OnStartup below still runs after shutdown is requested.
				Current.Shutdown();
			}
			else
			{
				ThreadHelper.Instance.RunOnThread(() =>
				{
					(_splash = new SplashWindow()).Show();
				});

				ThreadHelper.Instance.RunOnThread(() =>
				{
					Current.Resources.MergedDictionaries.Add(new ResourceDictionary() { Source = new Uri("/UnknownFileHunter;component/AppResources.xaml", UriKind.RelativeOrAbsolute) });

					CompositionHelper.Instance.RegisterModules(new[] {
					typeof(MINEVEX.Common.DependencyLocator),
					typeof(MINEVEX.DeploymentCore.DependencyLocator),
					typeof(MINEVEX.DAL.DependencyLocator.DependencyLocator),
					typeof(MINEVEX.Core.DependencyLocator.DependencyLocator),
					typeof(UFH.Application.DependencyLocator.DependencyLocator)
				});
					// Verify runs after all five locator types are registered; if it throws,
					// _initialized stays false and the timer never opens the main window.
					CompositionHelper.Instance.Verify();
					_initialized = true;
				});

				ThreadHelper.Instance.RunOnThread(() =>
				{
					_eulaCurrentVersion = typeof(EULAVersionAttribute).Assembly.GetEULAVersionAttribute();
					// Picks the registry view that matches the OS bitness, so a 32-bit process
					// reads the same key as a 64-bit one; CreateSubKey opens the key, creating it
					// if absent.
					using(var key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, Environment.Is64BitOperatingSystem? RegistryView.Registry64 : RegistryView.Registry32))
					using(var regKey = key.CreateSubKey("SOFTWARE\\PELREVO\\UFH"))
					_eulaVersion = regKey != null ? regKey.GetValue("EULAVersion") as string : String.Empty;
				});

				// Bound to the UI dispatcher so TimerTick runs on the UI thread; it is stopped
				// only in the EULA branch or in the Loaded handler's matching-version branch.
				var timer = new System.Windows.Threading.DispatcherTimer(DispatcherPriority.Normal, Current.Dispatcher);
				timer.Interval = TimeSpan.FromMilliseconds(1500);
				timer.Tick += TimerTick;
				timer.Start();

				// Dispatcher exceptions are marked handled and shown; AppDomain exceptions are
				// only logged.
				Current.DispatcherUnhandledException += AppDispatcherUnhandledException;
				AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

				InitTraceListener();
			}
			base.OnStartup(e);
		}

		private void TimerTick(object sender, EventArgs e)
		{
			if (_initialized)
			{
				// A non-null _eula means an earlier Loaded handler found a version mismatch; this
				// tick shows that dialog modally.
				if (_eula != null)
				{
					(sender as DispatcherTimer).Stop();
					_splash?.Dispatcher.Invoke(_splash.Close);
					_eula.ShowDialog();
				}
				else
				{
					var win = new MainWindow();
					win.Loaded += async (s, a) =>
					 {
						 // Example: stored "1.0" against current "1.1" creates the EULA window but
						 // does not show it; the next tick shows it.
						 if (!String.Equals(_eulaCurrentVersion, _eulaVersion))
						 {
							 _eula = new EULAWindow();
							 _eula.Owner = win;
						 }
						 else
						 {
							 (sender as DispatcherTimer).Stop();
							 _splash?.Dispatcher.Invoke(_splash.Close);
							 // Yielding lets queued dispatcher work run before CallOnLoaded.
							 await System.Windows.Threading.Dispatcher.Yield();
							 win.CallOnLoaded();
						 }
					 };
					win.Show();
					win.Activate();
				}
			}
		}

		protected override void OnExit(ExitEventArgs e)
		{
			_event?.Dispose();
			base.OnExit(e);
		}

		private void InitTraceListener()
		{
			// The trace file sits in a fixed folder under the common application data folder,
			// which is created if missing.
			var path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Pelrevo", "UFH", "trace.log");
			var logDir = Path.GetDirectoryName(path);
			if (!Directory.Exists(logDir))
			{
				Directory.CreateDirectory(logDir);
			}
			Trace.Listeners.Add(new TextWriterTraceListener(path, "UFHListener"));
		}

		private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
		{
			LogHelper.Trace(TraceEventType.Error, e.ExceptionObject.GetFullMessage());
		}

		private void AppDispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
		{
			// Marking the exception handled keeps the application running after the message box.
			e.Handled = true;
			MessageBox.Show(e.Exception.GetFullMessage());
			LogHelper.Trace(TraceEventType.Error, e.Exception.GetFullMessage());
		}
	}
}
