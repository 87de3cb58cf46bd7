using System;
using MINEVEX.Common;
using MINEVEX.DeploymentCore.Descent.Helpers;
using MINEVEX.DeploymentCore.Directory;
using MINEVEX.DeploymentCore.Messages;

namespace MINEVEX.DeploymentCore.Descent
{
    /// <summary>
    /// Scans a set of targets as one operation of the descent subsystem.
    /// </summary>
    public interface IScanner : IDisposable
    {
        IDescentQueryResult ValidateAndGetResult();
        void StartScan(IChangeTrackingSubSystem changeTrackingSubSystem, IDescentQueryResult result);
        void StopScan(Guid targetUid);
        void AbortAllThread(int code = 0);
        DescentEventArgs GetDescentCompletedEventArgs(IDescentQueryResult result);
        FormattedText GetDescentStatusInformation(ResourceText errorFormat, DescentStatus status, int win32Error, string errorString, out FormattedText shortMessage);
    }

    public class DescentEventArgs : EventArgs
    {
        public Guid OperationUid { get; set; }
    }

    /// <summary>
    /// The state of one operation as its targets report in.
    /// </summary>
    public interface IDescentQueryResult
    {
        Guid OperationUid { get; }
        IComputerDescentResult GetComputerDescentResultByTargetUid(Guid targetUid);
        void OnDescendOperationEvent(bool ok, Guid computerUid, FormattedText errorMessage, FormattedText shortStatusMessage, string errorCode, int systemCode, string systemMessage, bool isCanceled = false);
    }

    public interface IDescentResult
    {
        DateTime? CompletedTime { get; }
        int TotalTargetsCount { get; }
        IDevicesSourceDescription DevicesSourceDescription { get; }
        event EventHandler<IDescentResult> DescentCompleted;
        event EventHandler<IComputerDescentResult> ComputerDescentCompleted;
        event EventHandler<Guid> TargetTimedOut;
    }

    /// <summary>
    /// The outcome on one target.
    /// </summary>
    public interface IComputerDescentResult
    {
        Guid TargetUid { get; }
        IComputer Computer { get; }
        bool IsCompleted { get; }
        bool Succeeded { get; }
        bool IsCanceled { get; }
        FormattedText StatusMessage { get; }
        FormattedText ShortStatusMessage { get; }
    }

    public interface IComputerDescentResultInternal : IComputerDescentResult
    {
        void SetOperationDescentResult(IOperationDescentResult result);
    }

    public interface IComputerDescentResultFactory
    {
        IComputerDescentResultInternal CreateComputerDescentResult(IComputer computer, Guid operationUid, ITimeStampProvider timeStampProvider);
    }

    public interface ITimeStampProvider
    {
        DateTime Now { get; }
    }

    public interface IOperationDescentResult
    {
        bool IsCanceled { get; }
        bool Succeeded { get; }
        FormattedText StatusMessage { get; }
        FormattedText ShortStatusMessage { get; }
        string ErrorCode { get; }
        string SystemMessage { get; }
        int SystemCode { get; }
    }

    public interface IDescentProgressItem : IBusinessObject
    {
        Guid ComputerUid { get; }
        Guid OperationUid { get; }
        string HostName { get; }
        FormattedText StatusMessage { get; }
        double ProgressPercentage { get; }
    }

    public interface IDescentSubSystem
    {
        event EventHandler<DescentEventArgs> DescentCompleted;
        void StartScan(IScanner scanner, out Guid operationUid);
        IDescentQueryResult GetDescentResultsByOperationUid(Guid operationUid);
        void StopOperationForTargetUid(Guid[] targetUids);
        void StopAllScans();
    }

    public interface IRemoteFactory
    {
        IRemoteHostInfo CreateRemoteHostInfo(Guid targetUid, string hostName, string login, string password, bool isLocalComputer);
        IDescentCallback CreateRemoteInstallerJob(IDescentQueryResult queryResult, IChangeTrackingSubSystem changeTrackingSubSystem, IScanner scanner, IComputer computer);
    }

    public interface IDescentWatcherFactory
    {
        IDescentWatcher CreateDescentWatcher(Action<Guid> onDescentTimeout);
    }
}
