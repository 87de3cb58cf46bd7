/*
 * Reads BIOS data from each target over WMI, with one long-running task per computer. StartScan
 * walks the targets and pairs each with the WmiScanResult that WmiScanOperationContext created for
 * it and with a RemoteInstallerJob callback. StartWmiScan then queues StartWmiScanThread with
 * those values packed into a struct. The worker connects to the target's root\CIMV2 namespace and
 * retries without credentials when WMI rejects them for the local machine. It queries Win32_Bios,
 * stores the result and reports through the callback, while errors and cancellation are written
 * into the same result object.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Management;
using System.Threading;
using System.Threading.Tasks;
using MINEVEX.Common;
using MINEVEX.DeploymentCore.Descent;
using MINEVEX.DeploymentCore.Descent.Blocked;
using MINEVEX.DeploymentCore.Descent.Exceptions.Transport;
using MINEVEX.DeploymentCore.Descent.Helpers;
using MINEVEX.DeploymentCore.Descent.Loggers;
using MINEVEX.DeploymentCore.Directory;
using MINEVEX.DeploymentCore.Facade.Descent.DataContracts.DeploymentTargets;

namespace MINEVEX.Core.Descent.Wmi
{
    public class WmiScanner : Scanner
    {
        #region Structures



        /// <summary>
        /// Carries everything a worker needs through the single state argument of StartNew; being a
        /// struct, it is boxed there and unboxed as a copy in the worker.
        /// </summary>
        struct WmiScannerThreadParams
        {
            public RemoteHostInfo RemoteHostInfo;
            public IDescentCallback DescentCallback;
            public WmiScanResult Result;
            public Guid AgentIdentity;
            public Guid OperationUid;
            public string args;
        }

        #endregion

        protected readonly ConcurrentDictionary<Guid, Thread> Threads = new ConcurrentDictionary<Guid, Thread>();

        #region Constructors.

        public WmiScanner(IEnumerable<DeploymentTarget> targets, string login, string password,DevicesSourceDescription  devicesSourceDescription)
            : base(targets, login, password,devicesSourceDescription)
        {
        }

        #endregion



        #region Public methods.

        /// <summary>
        /// Returns as soon as the task is queued, and completion is signalled only through the
        /// callback. LongRunning asks the scheduler for a dedicated thread, which the worker blocks
        /// during WMI calls, and the continuation disposes the finished task.
        /// </summary>
        public void StartWmiScan(RemoteHostInfo remoteHostInfo, IDescentCallback cb, Guid agentIdentity, WmiScanResult result, Guid operationUid, string args = null)
        {
            var tp = new WmiScannerThreadParams
            {
                RemoteHostInfo = remoteHostInfo,
                DescentCallback = cb,
                AgentIdentity = agentIdentity,
                OperationUid = operationUid,
                Result = result,
                args = args
            };

            // start in a new thread
            TaskFactory
                .StartNew(StartWmiScanThread, tp, TaskCreationOptions.LongRunning)
                .ContinueWith(task => task.Dispose());
        }

        #endregion

        #region Private methods.

        private void StartWmiScanThread(object obj)
        {
            // The cast sits outside the try block, so any state other than WmiScannerThreadParams
            // throws before error reporting is set up.
            var threadParams = (WmiScannerThreadParams)obj;

            // Set the thread name to callback machine, so we know what machine we are distributing to....
            threadParams.DescentCallback.SetDescentThread();

            try
            {
                var localMachine = false;

                ConnectionOptions options;
                ManagementScope scope = null;

                // Get the BIOS records.
                var query = new SelectQuery(@"Win32_Bios");

                // WMI path naming the host's root\CIMV2 namespace, used by both connection
                // attempts.
                var fileName = $@"\\{threadParams.RemoteHostInfo.HostName}\root\CIMV2";
                try
                {
                    // If we are not local
                    // Set the options for the connection to the remote computer.
                    options = GetConnectionOptionsForWmi(threadParams.RemoteHostInfo.Login, threadParams.RemoteHostInfo.Password);

                    // Create an object scope with the options.
                    scope = new ManagementScope(fileName, options);

                    // Connect.
                    scope.Connect();
                }
                catch (Exception ex)
                {
                    // WMI refuses explicit user credentials when the target is the local machine
                    // and says so with a message containing this phrase. That case sets the flag
                    // for a retry, and any other connection error goes to the outer handler as a
                    // general error.
                    if (ex.Message.ToLower().Contains("for local connections"))
                    {
                        localMachine = true;
                    }
                    else
                    {
                        throw;
                    }
                }

                if (localMachine)
                {
                    // Null credentials pass the check in GetConnectionOptionsForWmi, so Username
                    // and Password are set to null and the connection uses the current process
                    // identity.
                    options = GetConnectionOptionsForWmi(null, null);
                    scope = new ManagementScope(fileName, options);
                    scope.Connect();
                }


                // Create an object searcher based on our query.
                using var objSearcher = new ManagementObjectSearcher(scope, query);
                // Limits how long the WMI query may wait for results.
                objSearcher.Options.Timeout = TimeSpan.FromMinutes(2);

                // Get all objects.
                foreach (ManagementBaseObject o in objSearcher.Get())
                {
                    // Each returned BIOS object replaces the previous one, so with several
                    // instances the last one wins; missing or unreadable properties become an
                    // empty string.
                    var mainboardInfo = new MainboardInfo
                    {
                        Manufacturer = GetProperty(o, "Manufacturer", ""),
                        ReleaseDate = GetProperty(o, "ReleaseDate", ""),
                        SMBIOSBIOSVersion = GetProperty(o, "SMBIOSBIOSVersion", ""),
                    };

                    threadParams.Result.MainboardInfo = mainboardInfo;
                }

                // Success is reported only after the query loop ends; an empty result set still
                // counts as Ok and leaves MainboardInfo unchanged.
                threadParams.DescentCallback.OnDescentCallback(DescentStatus.Ok, errors: 0, msg: string.Empty);
            }
            catch (ThreadAbortException tex)
            {
                // An abort carrying this marker string is treated as a timeout: it is logged, and
                // ResetAbort stops the runtime from re-raising the abort at the end of the catch.
                // This branch reports nothing through the callback or the result.
                if (tex.ExceptionState as string == "OH SHI--")
                {
                    LogHelper.Trace(TraceEventType.Warning, TraceCategory.Descent, "Descent operation timed out for computer {0}. Thread terminated with exception: ", threadParams.RemoteHostInfo.HostName);
                    // Reset the abort request.
                    Thread.ResetAbort();
                }

                // A boolean abort state means cancellation and is recorded as Canceled with an
                // empty message; here the abort is not reset, so it continues once the handler
                // returns.
                if (tex.ExceptionState is bool)
                {
                    LogHelper.Trace(TraceEventType.Warning, TraceCategory.Descent, "Scan was canceled for '{0}' computer.", threadParams.RemoteHostInfo.HostName);
                    ProcessErrorOrCancel(DescentStatus.Descent_status_operation_cancelled, string.Empty, threadParams);
                }
            }
            catch (Exception ex)
            {
                // We have an error.
                LogHelper.Trace(TraceEventType.Error, TraceCategory.Descent, "{0} occurred in wmi thread: {1}", ex.GetType().Name, ex.Message);
                // Any other exception marks the result Failed and reports the exception message.
                ProcessErrorOrCancel(DescentStatus.DescentGeneralError, ex.Message, threadParams);
            }
        }

        /// <summary>
        /// Maps cancellation to Canceled and any other status to Failed, and stores the message on
        /// the result when there is one. It then reports one error through the callback; a null
        /// result is skipped, but the callback still runs.
        /// </summary>
        private void ProcessErrorOrCancel(DescentStatus descentStatus, string errorMessage, WmiScannerThreadParams tp)
        {
            // We failed to continue executing.
            // Store the error message in the scan result.
            var logResult = tp.Result;
            if (logResult!=null)
            {
                var error = errorMessage;
                var type = ScanResultType.Failed;

                if (descentStatus == DescentStatus.Descent_status_operation_cancelled)
                {
                    type = ScanResultType.Canceled;
                }

                logResult.ResultErrorText = error;
                logResult.ResultType = type;                
            }
                

            // Report back the error.
            if (tp.DescentCallback != null)
            {
                tp.DescentCallback.OnDescentCallback(descentStatus, errors: 1, msg: errorMessage);
            }
        }

        /// <summary>
        /// Every connection requests packet-privacy authentication with impersonation and enabled
        /// privileges.
        /// </summary>
        private static ConnectionOptions GetConnectionOptionsForWmi(string login, string password)
        {
            var connectionOptions = new ConnectionOptions
            {
                Impersonation = ImpersonationLevel.Impersonate,
                EnablePrivileges = true,
                Authentication = AuthenticationLevel.PacketPrivacy
            };

            // Credentials are attached unless either one is an empty string, e.g. a login with an
            // empty password sends neither; null values pass this check.
            if (login != "" &&  password != "")
            {  
                connectionOptions.Username = login;
                connectionOptions.Password = password;
            }
            //don't provide username and password if not provided by the user, otherwise process fails
            

            return connectionOptions;
        }

        /// <summary>
        /// Turns a WMI property into text: ushort arrays and string arrays are joined with ", "
        /// (e.g. {2, 3} gives "2, 3"), other values use ToString, and the result is trimmed. Any
        /// exception, such as an unknown property name or a null value, returns the default
        /// instead.
        /// </summary>
        private static string GetProperty(ManagementBaseObject mo, string propertyName, string defaultVal)
        {
            var retVal = "";

            try
            {
                if (mo[propertyName] is ushort[])
                {
                    var arrRet = (ushort[])mo[propertyName];
                    // An empty ushort array leaves the result as an empty string.
                    if (arrRet.Length > 0)
                    {
                        retVal = arrRet[0].ToString();
                        for (var i = 1; i < arrRet.Length; i++)
                            retVal += ", " + arrRet[i].ToString();
                    }
                }
                else
                {
                    retVal = (mo[propertyName] is string[])
                        ? string.Join(", ", (string[])mo[propertyName])
                        : mo[propertyName].ToString();
                }
            }
            catch
            {
                retVal = defaultVal;
            }
            return retVal.Trim();
        }

        #endregion
        #region Public methods.

        /// <summary>
        /// Builds the context that StartScan expects, with every target already registered as
        /// InProgress.
        /// </summary>
        public override IDescentQueryResult ValidateAndGetResult()
        {
            return new WmiScanOperationContext(Targets,DevicesSourceDescription);
        }

        public override void StartScan(IChangeTrackingSubSystem changeTrackingSubSystem, IDescentQueryResult result)
        {

            // Only the result produced by ValidateAndGetResult works here; any other
            // IDescentQueryResult type makes the cast throw.
            var context = (WmiScanOperationContext) result;
            foreach (var computer in Targets)
            {
                // The target is addressed by its IP address when it has one, otherwise by its DNS
                // name.
                var remoteHostInfo = new RemoteHostInfo(computer.Uid, computer.IPAddress != null ? computer.IPAddress.ToString() : computer.DnsName, Login, Password, computer.IsLocalComputer);
                WmiScanResult scanResult;
                // scanResult stays null if the target has no entry in the context.
                context.ScanResults.TryGetValue(computer.Uid,out scanResult);
                // Each target gets its own callback object, which the worker uses to name its
                // thread and report status.
                var cb = new RemoteInstallerJob(result, changeTrackingSubSystem, this, computer);
                StartWmiScan(remoteHostInfo, cb, computer.Uid, scanResult, result.OperationUid);
            }
        }

        public override void StopScan(Guid targetUid)
        {
            throw new NotImplementedException();
        }

        #endregion

    }
}
