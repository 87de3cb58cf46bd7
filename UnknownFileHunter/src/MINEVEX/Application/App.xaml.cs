/*
 * Enforces a single running instance and then starts the app in stages. A named system-wide event
 * tells whether another process already created it; if one did, a message is shown and shutdown is
 * requested. Otherwise a splash window is shown and deferred work is queued that merges the shared
 * resource dictionary and registers the dependency modules. A two-second dispatcher timer checks a
 * flag that the deferred work's Completed handler sets. On the first tick after that, it opens the
 * main window and closes the splash once the main window has loaded. Unhandled exceptions are
 * written through LogHelper to a trace log file.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using MINEVEX.Application.Helpers;
using MINEVEX.Common;
using MINEVEX.Valkyrie.DependencyLocator;
using MINEVEX.Core.DependencyLocator;

namespace MINEVEX.Application
{
    public partial class App : global::System.Windows.Application
    {
        #region Private Fields

        /// <summary>
        /// Kept for the whole process lifetime so the named event stays in existence, and disposed
        /// in OnExit.
        /// </summary>
        private EventWaitHandle _event;
        private SplashWindow _splash;
        /// <summary>
        /// Set only by DispatcherOperationCompleted; until it is true, TimerTick does nothing.
        /// </summary>
        private bool _initialized;

        #endregion

        protected override void OnStartup(StartupEventArgs e)
        {
            bool ret;
            // The out flag is true only if this call created the event; the Global\ prefix makes
            // the name visible across sessions, so a second launch gets false.
            this._event = new EventWaitHandle(false, EventResetMode.ManualReset, @"Global\8F24B2C3-13A4-490A-ACD5-0D68C7BAEA81", out ret);

            if (!ret) //ret is false, it means the current instance is the second instance.
            {
                // the current instance should not be launched again, exit it.
                MessageBox.Show("Unknown File Hunter is already running.", "Unknown File Hunter");
                // Shutdown only requests exit, so execution still continues to base.OnStartup
                // below.
                global::System.Windows.Application.Current.Shutdown();
            }
            else
            {
                // The splash is shown before the initialization is queued so that it is on screen
                // while that work runs.
                ThreadHelper.Instance.RunOnThread(ShowSplash);
                var dispatcherOperation = ThreadHelper.Instance.RunOnThreadDelayed(() =>
                {
                    // add resources dictionary for all style
                    global::System.Windows.Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary() { Source = new Uri("/UnknownFileHunter;component/AppResources.xaml", UriKind.RelativeOrAbsolute) });

                    // register the modules
                    CompositionHelper.Instance.RegisterModules(new[] { typeof(MINEVEX.Common.DependencyLocator), typeof(MINEVEX.DeploymentCore.DependencyLocator), typeof(MINEVEX.Application.DependencyLocator), typeof(MINEVEX.Valkyrie.DependencyLocator.DependencyLocator), typeof(MINEVEX.Core.DependencyLocator.DependencyLocator) });
                });
                // Completion of the resource merge and module registration is the only thing that
                // flips _initialized.
                dispatcherOperation.Completed += DispatcherOperationCompleted;

                // Polling every 2000 ms means the main window appears on the first tick after
                // initialization finishes: if it finishes at 0.5 s the window opens on the 2 s
                // tick, and if it finishes at 2.3 s it opens on the 4 s tick.
                var timer = new DispatcherTimer(DispatcherPriority.Normal, global::System.Windows.Application.Current.Dispatcher) { Interval = TimeSpan.FromMilliseconds(2000) };
                timer.Tick += TimerTick;
                timer.Start();

                dispatcherOperation.Priority = DispatcherPriority.Normal;
                // The dispatcher handler marks exceptions handled so the UI keeps running; the
                // AppDomain handler can only log.
                global::System.Windows.Application.Current.DispatcherUnhandledException += AppDispatcherUnhandledException;
                AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
                InitTraceListener();
            }
            base.OnStartup(e);
        }

        /// <summary>
        /// Polled by the timer; once initialized, it detaches and stops the timer first, so the
        /// main window is created only once.
        /// </summary>
        private void TimerTick(object sender, EventArgs e)
        {
            if (_initialized)
            {
                var timer = sender as DispatcherTimer;
                timer.Tick -= TimerTick;
                timer.Stop();

                var mainWindow = new MainWindow();
                // Close is invoked through the splash's own dispatcher because ShowSplash was run
                // through ThreadHelper, possibly on a different thread.
                mainWindow.Loaded += (s, a) => _splash.Dispatcher.Invoke(_splash.Close);
                mainWindow.Show();
                mainWindow.Activate();
            }
        }

        private void DispatcherOperationCompleted(object sender, EventArgs e)
        {
            var operation = sender as DispatcherOperation;
            // Detaching makes this a one-shot handler for the single initialization operation.
            operation.Completed -= DispatcherOperationCompleted;
            _initialized = true;
        }

        protected override void OnExit(ExitEventArgs e)
        {
            // cleanup the EventWaitHandle
            this._event?.Dispose();
            base.OnExit(e);
        }

        private void InitTraceListener()
        {
            // Builds CommonApplicationData, then a fixed vendor folder, then MINEVEX, then
            // trace.log, creating each missing directory level along the way.
            var commonAppFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Pelrevo");

            if (!Directory.Exists(commonAppFolder))
            {
                Directory.CreateDirectory(commonAppFolder);
            }

            commonAppFolder = Path.Combine(commonAppFolder, "MINEVEX");

            if (!Directory.Exists(commonAppFolder))
            {
                Directory.CreateDirectory(commonAppFolder);
            }

            commonAppFolder = Path.Combine(commonAppFolder, "trace.log");

            Trace.Listeners.Add(new TextWriterTraceListener(commonAppFolder, "MINEVEXListener"));
        }

        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // The inner exception is appended only when ExceptionObject is an Exception that has
            // one; otherwise the concatenation adds null, which contributes nothing.
            LogHelper.Trace(TraceEventType.Error, e.ExceptionObject + ((e.ExceptionObject is Exception) && ((Exception)e.ExceptionObject).InnerException != null ? "\n InnerException : " + ((Exception)e.ExceptionObject).InnerException : null));
        }

        private void AppDispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            // Marking the exception handled stops WPF from ending the application after it has
            // been logged.
            e.Handled = true;
            LogHelper.Trace(TraceEventType.Error, e.Exception + (e.Exception.InnerException != null ? "\n InnerException :" + e.Exception.InnerException : null));
        }

        void ShowSplash()
        {
            _splash = new SplashWindow();
            _splash.Show();
        }
    }
}
