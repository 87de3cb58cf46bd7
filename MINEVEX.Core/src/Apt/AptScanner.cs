/*
 * Runs one APT scan through the descent subsystem and turns the subsystem's callbacks into four
 * events. BeginScan subscribes to the subsystem's completion event, then starts a task that gets a
 * scanner from the descent-scanner factory and hands it to the subsystem, which returns the
 * operation id. The task's continuation fetches the operation context, hooks its progress and
 * per-computer events, and raises ScanStarted. A ManualResetEventSlim is set only after the
 * ScanStarted handlers return, so per-computer and final completion events wait until then. The
 * completion handler detaches all three subscriptions before it raises ScanCompleted.
 */
using System;
using System.Collections.Generic;
using System.Security;
using System.Threading;
using System.Threading.Tasks;
using MINEVEX.Core.Descent;
using MINEVEX.Core.Descent.Apt;
using MINEVEX.DeploymentCore;
using MINEVEX.DeploymentCore.Descent;
using MINEVEX.DeploymentCore.Directory;

namespace MINEVEX.Core.Apt
{
    internal class AptScanner : IAptScanner
    {
        /// <summary>
        /// Carries the caller's state and the CAM credentials from BeginScan to BeginScanCallback
        /// as the task's AsyncState. Action is the delegate the task runs.
        /// </summary>
        internal class Context
        {
            internal Action Action { get; set; }
            internal object State { get; set; }

            internal string CamLogin { get; set; }

            internal SecureString CamPassword { get; set; }

            internal string CamLicenseID { get; set; }
        }

        internal class ScanContextActionArgs
        {
            public IEnumerable<IComputer> Targets { get; set; }
            public string Login { get; set; }
            public string Password { get; set; }
        }
        public event EventHandler<ScanStartedEventArgs> ScanStarted;
        public event EventHandler<ScanCompletedEventArgs> ScanCompleted;
        public event EventHandler<AptScanInProgressEventArgs> ScanInProgress;
        public event EventHandler<ComputerScanCompletedEventArgs> ComputerScanCompleted;
        /// <summary>
        /// Null until BeginScanCallback gets a context from the subsystem, or until a completion
        /// supplies one.
        /// </summary>
        public IAptScanOperationContext ScanOperationContext { get { return _scanOperationContext; } }

        private readonly IDescentSubSystem _descentSubSystem;
        private readonly IDevicesSourceDescription _devicesSourceDescription;
        /// <summary>
        /// Written by BeginScanCallback and OnDescentCompleted, and read by the forwarding handlers
        /// to stamp each event with the operation id.
        /// </summary>
        private IAptScanOperationContext _scanOperationContext;
        /// <summary>
        /// Set by StartScan through the subsystem's out parameter. OnDescentCompleted compares
        /// against it because the subsystem's completion event is shared by all operations.
        /// </summary>
        private Guid _operationUid;
        private readonly IEnumerable<IComputer> _targets;
        private readonly IScanOptions _options;
        /// <summary>
        /// The gate: it starts unset and is set once after ScanStarted is raised. It is never
        /// reset, so it orders the events of a single BeginScan.
        /// </summary>
        private ManualResetEventSlim _manualResetEvent = new ManualResetEventSlim(false);

        private IDescentScannerFactory _aptDescentScannerFactory;

        internal AptScanner(IDescentSubSystem descentSubSystem, IEnumerable<IComputer> targets, IDevicesSourceDescription devicesSourceDescription, IScanOptions options, IDescentScannerFactory aptDescentFactory)
        {
            _devicesSourceDescription = devicesSourceDescription;
            _descentSubSystem = descentSubSystem;
            _aptDescentScannerFactory = aptDescentFactory;
            _targets = targets;
            _options = options;
        }

        /// <summary>
        /// Handles the completion of any descent operation, but only APT completions that carry
        /// this scan's id get past the filter. For example, if two scanners share one subsystem,
        /// each sees both completions and reports only its own.
        /// </summary>
        private void OnDescentCompleted(object sender, DescentEventArgs e)
        {
            var aptArgs = e as AptScanCompletedEventArgs;
            if (aptArgs == null || e.OperationUid != _operationUid) return;
            // As for a computer's result, listeners see the start before the end.
            _manualResetEvent.Wait();
            // Detaching here first means this scanner reports a completion for its operation at
            // most once.
            _descentSubSystem.DescentCompleted -= OnDescentCompleted;
            if (_scanOperationContext != null)
            {
                _scanOperationContext.OperationProgressChanged -= scanOperationContext_OperationProgressChanged;
                _scanOperationContext.ComputerDescentCompleted -= ScanOperationContextOnComputerDescentCompleted;
            }
            // The completion carries the context when the subsystem had none for the start.
            _scanOperationContext = _scanOperationContext ?? aptArgs.Context;
            // The five counts and the context are copied from the operation context as they stand
            // when the completion arrives.
            OnScanCompleted(new ScanCompletedEventArgs()
            {
                OperationUid   = _scanOperationContext.OperationUid,
                CanceledCount  = _scanOperationContext.CanceledTargetsCount,
                FailedCount    = _scanOperationContext.FailedTargetsCount,
                NotPerformedCount = _scanOperationContext.NotPerformedTargetsCount,
                SucceededCount = _scanOperationContext.SucceededTargetsCount,
                TotalCount = _scanOperationContext.TotalTargetsCount,
                OperationContext = _scanOperationContext
            });
        }

        /// <summary>
        /// Returns at once. The scanner is created and started on a thread-pool thread through a
        /// task.
        /// </summary>
        public void BeginScan(string camLogin, SecureString camPass, string camLicenseID, object state = null)
        {
            // The task runs this same delegate, and it is also stored in the context.
            var action = new Action(StartScan);
            var context = new Context {Action = action, State = state, CamLogin = camLogin, CamPassword = camPass, CamLicenseID = camLicenseID};
            // Subscribing before the task starts means that a completion raised right after the
            // subsystem starts the scan still reaches OnDescentCompleted.
            _descentSubSystem.DescentCompleted += OnDescentCompleted;
            // The scan starts on a task, which is the IAsyncResult the callback gets; its AsyncState
            // is the context.
            Task.Factory.StartNew(s => action(), context).ContinueWith(BeginScanCallback);
        }

        private void StartScan()
        {
            // The scanner's credentials come from the scan options. The CAM login, password and
            // licence id given to BeginScan never reach the scanner and only travel on to
            // ScanStarted.
            var scanner = _aptDescentScannerFactory.GetScanner(_targets, _options.Login, _options.Password, _devicesSourceDescription, _options);
            // The operation id is known before the scan can end, even when it ends at once.
            _descentSubSystem.StartScan(scanner, out _operationUid);
       }

        /// <summary>
        /// Continuation of the start task. It runs whether StartScan finished or threw.
        /// </summary>
        private void BeginScanCallback(IAsyncResult ar)
        {
            // Only Context state is handled. Any other state returns here without raising
            // ScanStarted.
            var context = ar.AsyncState as Context;
            if (context == null) return;
            var args = new ScanStartedEventArgs();
            try
            {
                // Waiting on the task rethrows any exception from StartScan, and the catch block
                // turns it into args.Error.
                ((Task)ar).GetAwaiter().GetResult();
                args.OperationUid = _operationUid;
                args.RescanAttempt = _options.IsRescan;
                args.State = context.State;
                // A result of another type throws here and is reported as the ScanStarted error. A
                // null result means progress and per-computer results are not forwarded, and
                // OnDescentCompleted takes the context from the completion arguments instead.
                _scanOperationContext = (IAptScanOperationContext) _descentSubSystem.GetDescentResultsByOperationUid(args.OperationUid);
                if (_scanOperationContext != null)
                {
                    _scanOperationContext.OperationProgressChanged += scanOperationContext_OperationProgressChanged;
                    _scanOperationContext.ComputerDescentCompleted += ScanOperationContextOnComputerDescentCompleted;
                }
            }
            catch (Exception exception)
            {
                // After a failed start no completion will be reported, because the subscription
                // made in BeginScan is dropped. args.OperationUid is left unset.
                _descentSubSystem.DescentCompleted -= OnDescentCompleted;
                args.Error = exception;
                args.State = context.State;
            }
            finally
            {
                // Runs on both paths. Once a Context has arrived, ScanStarted is raised with the
                // CAM values and the gate opens, with or without an error.
                args.CamLogin = context.CamLogin;
                args.CamPassword = context.CamPassword;
                args.CamLicenceID = context.CamLicenseID;
                OnScanStarted(args);
            }
        }

        /// <summary>
        /// Forwards each per-computer result that is an APT result, tagged with the operation id.
        /// Other result types are dropped.
        /// </summary>
        private void ScanOperationContextOnComputerDescentCompleted(object sender, IComputerDescentResult computerDescentResult)
        {
            IAptScanResult scanResult = computerDescentResult as IAptScanResult;
            if (scanResult != null)
            {
                OnComputerScanCompleted(new ComputerScanCompletedEventArgs(_scanOperationContext.OperationUid, scanResult));
            }
        }

        /// <summary>
        /// Progress does not wait on the gate. An update that arrives between the subscription in
        /// BeginScanCallback and OnScanStarted can reach listeners before ScanStarted.
        /// </summary>
        private void scanOperationContext_OperationProgressChanged(object sender, AptOperationProgressChangedEventArgs e)
        {
            OnScanInProgress(new AptScanInProgressEventArgs()
            {
                OperationUid = _scanOperationContext.OperationUid,
                Percentage = e.Percentage,
                ProgressItems = e.ProgressItems
            });
        }
        /// <summary>
        /// Releases only the gate. A Wait that starts after this call throws
        /// ObjectDisposedException.
        /// </summary>
        public void Dispose()
        {
            _manualResetEvent.Dispose();
        }

        /// <summary>
        /// The gate is set after the handlers return, so ScanStarted handlers finish before any
        /// ComputerScanCompleted or ScanCompleted handler starts.
        /// </summary>
        protected virtual void OnScanStarted(ScanStartedEventArgs args)
        {
            if (ScanStarted != null) ScanStarted(this, args);
            _manualResetEvent.Set();
        }

        /// <summary>
        /// Blocks the thread that raises the per-computer result until ScanStarted has been raised.
        /// </summary>
        protected virtual void OnComputerScanCompleted(ComputerScanCompletedEventArgs args)
        {
            _manualResetEvent.Wait();
            if (ComputerScanCompleted != null) ComputerScanCompleted(this, args);
        }

        protected virtual void OnScanCompleted(ScanCompletedEventArgs args)
        {
            if (ScanCompleted != null) ScanCompleted(this, args);
        }

        protected virtual void OnScanInProgress(AptScanInProgressEventArgs args)
        {
            if (ScanInProgress != null) ScanInProgress(this, args);
        }
    }
}
