namespace MINEVEX.Core
{
    /// <summary>
    /// Lifecycle state of one scan operation.
    /// </summary>
    public enum ScanResultType
    {
        /// <summary>
        /// The scan hasn't been performed 
        /// </summary>
        NotPerformed,
        /// <summary>
        /// The operation is in progress
        /// </summary>
        InProgress,
        /// <summary>
        /// The operation has been successfully completed
        /// </summary>
        Completed,
        /// <summary>
        /// The operation has been interrupted by some error
        /// </summary>
        Failed,
        /// <summary>
        /// The operation has been manually canceled by user
        /// </summary>
        Canceled
    }

    /// <summary>
    /// Numeric application id; the value is fixed, so do not renumber it.
    /// </summary>
    public enum Applications
    {
        UFH = 101,
    }
    /// <summary>
    /// Combined verdict for a file. It starts at 1, so the default value 0 is not a valid verdict.
    /// </summary>
    public enum FinalVerdict
    {
        Clean = 1,
        Malware,
        Unknown,
        NotAnalyzed,
        InProgress
    }

    /// <summary>
    /// Starts at 1; later members follow in order, so inserting one shifts the values after it.
    /// </summary>
    public enum CallerType
    {
        OnAccess = 1,
        OnDemand,
        Sandbox,
        Viruscope
    }

    /// <summary>
    /// Stages of a remote APT scan on one computer, listed in the order of progress. Terminal
    /// states follow ScanInProgress.
    /// </summary>
    public enum AptScanStage
    {
        Pending,
        Connecting,
        CopyingScanner,
        ConfiguringScanner,
        StartingScanner,
        EnumeratingProcesses,
        EnumeratingDrivers,
        EnumeratingAutoruns,
        EnumeratingFolders,
        ScanInProgress,
        ScanCompleted,
        ScanFailed,
        ScanResultsObtaning,
        ScanResultsProcessing,
        DescentOperationCompleted,
        OperationFailed,
        OperationCanceled,
        RemoteOperationCompleted,
        OperationCompleted,
    }

    /// <summary>
    /// Stages as reported by the scanner, named with the EnApt_ prefix.
    /// </summary>
    public enum EnAptStage
    {
        EnApt_Pending,
        EnApt_EnumeratingProcesses,
        EnApt_EnumeratingDrivers,
        EnApt_EnumeratingAutoruns,
        EnApt_EnumeratingFolder,
        EnApt_ScaningModules,
        EnApt_WritingReport,
        EnApt_Complete,
        EnApt_Failed
    }

    /// <summary>
    /// Verdicts from the hash reputation lookup; values run from 0 in declaration order.
    /// </summary>
    internal enum FlsVerdict
    {
        DoesntExist,
        Safe,
        Malicious,
        Unknown,
        Error
    }

}
