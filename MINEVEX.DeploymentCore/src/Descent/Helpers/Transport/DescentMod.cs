using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;
using MINEVEX.Common;
using MINEVEX.DeploymentCore.Descent.Exceptions.Transport;

namespace MINEVEX.DeploymentCore.Descent.Helpers.Transport
{
    public class InstallAgentThreadParams
    {
        public RemoteHostInfo RemoteHostInfo { get; set; }
        public IDescentCallback DescentCallback { get; set; }
        public Guid AgentIdentity { get; set; }
        public Guid OperationUid { get; set; }
    }

    /// <summary>
    /// Runs the descent on each target on its own thread of the task factory: connect, copy the
    /// helper, run the action, process the results, and report the end status to the target's
    /// callback. Stopping a target marks it cancelled, which its thread sees at the next step.
    /// </summary>
    public abstract class DescentMod : IDescentMod
    {
        private const string CanceledMessage = "The scan was canceled.";

        private readonly ConcurrentDictionary<Guid, InstallAgentThreadParams> _running = new ConcurrentDictionary<Guid, InstallAgentThreadParams>();

        protected DescentMod(TaskFactory taskFactory, IChangeTrackingSubSystem changeTrackingSubSystem)
        {
            TaskFactory = taskFactory;
            Tracker = changeTrackingSubSystem;
        }

        protected TaskFactory TaskFactory { get; }
        protected IChangeTrackingSubSystem Tracker { get; }

        protected abstract DescentHelper CreateDescentHelper(InstallAgentThreadParams agentTp);

        protected void StartDeploymentThread(InstallAgentThreadParams tp)
        {
            _running[tp.AgentIdentity] = tp;
            // Not bound to the factory's token: a target stopped before its turn still runs, to
            // report that it was canceled, also when a derived thread's first step sees the stop.
            TaskFactory.StartNew(() =>
            {
                try
                {
                    DeploymentThread(tp);
                }
                catch (OperationCanceledException)
                {
                    ProcessErrorOrCancel(DescentStatus.OperationCanceled, 0, CanceledMessage, tp);
                }
                finally
                {
                    _running.TryRemove(tp.AgentIdentity, out _);
                }
            }, CancellationToken.None);
        }

        protected virtual void DeploymentThread(object obj)
        {
            var tp = (InstallAgentThreadParams)obj;
            DescentHelper dh = null;
            // The end is reported once the computer has been cleaned up.
            Action report = null;
            try
            {
                ThrowIfCancelled(tp);
                dh = CreateDescentHelper(tp);
                dh.Connected += OnRemotelyConnected;
                dh.HelperCopied += OnDescentHelperCopied;
                dh.ParametersCopied += OnDescentHelperParametersCopied;
                dh.HelperStarted += OnDescentHelperStarted;
                dh.Connect();
                ThrowIfCancelled(tp);
                dh.CopyHelper();
                ThrowIfCancelled(tp);
                ExecuteAction(dh, tp);
                ProcessResults(tp, dh);
                report = () => tp.DescentCallback.OnDescentCallback(DescentStatus.Success, 0, string.Empty);
            }
            catch (OperationCanceledException)
            {
                report = () => ProcessErrorOrCancel(DescentStatus.OperationCanceled, 0, CanceledMessage, tp);
            }
            catch (DescentException e)
            {
                report = () => ProcessErrorOrCancel(e.Status, e.Win32Error, e.Message, tp);
            }
            catch (Exception e)
            {
                report = () => ProcessErrorOrCancel(DescentStatus.DescentGeneralError, 0, e.Message, tp);
            }
            finally
            {
                if (dh != null)
                {
                    DescentHelperBeforeRelease(dh);
                    dh.Release();
                }
                report?.Invoke();
            }
        }

        /// <summary>
        /// The action itself runs in the helper (see ExecuteAction of the derived mode).
        /// </summary>
        protected virtual void ExecuteAction(DescentHelper dh, InstallAgentThreadParams tp)
        {
            ThrowIfCancelled(tp);
        }

        protected virtual void ProcessResults(InstallAgentThreadParams agentTp, DescentHelper dh)
        {
        }

        protected virtual void ProcessErrorOrCancel(DescentStatus descentStatus, int win32ErrorCode, string errorMessage, InstallAgentThreadParams atp)
        {
            atp.DescentCallback.OnDescentCallback(descentStatus, win32ErrorCode, errorMessage);
        }

        protected virtual void OnRemotelyConnected(object sender, DescentHelperEventArgs args)
        {
        }

        protected virtual void OnDescentHelperCopied(object sender, DescentHelperEventArgs args)
        {
        }

        protected virtual void OnDescentHelperParametersCopied(object sender, DescentHelperEventArgs args)
        {
        }

        protected virtual void OnDescentHelperStarted(object sender, DescentHelperEventArgs args)
        {
        }

        protected virtual void DescentHelperBeforeRelease(DescentHelper dh)
        {
            dh.Connected -= OnRemotelyConnected;
            dh.HelperCopied -= OnDescentHelperCopied;
            dh.ParametersCopied -= OnDescentHelperParametersCopied;
            dh.HelperStarted -= OnDescentHelperStarted;
        }

        public void StopScan(Guid targetUid)
        {
            if (_running.TryGetValue(targetUid, out var tp))
            {
                tp.RemoteHostInfo.IsCancelled = true;
            }
        }

        public void Release()
        {
            foreach (var tp in _running.Values)
            {
                tp.RemoteHostInfo.IsCancelled = true;
            }
        }

        private void ThrowIfCancelled(InstallAgentThreadParams tp)
        {
            if (TaskFactory.CancellationToken.IsCancellationRequested || tp.RemoteHostInfo.IsCancelled)
            {
                throw new OperationCanceledException();
            }
        }
    }
}
