using System;
using System.Linq;

namespace MINEVEX.Core
{
    public class OperationResult : IOperationResult
    {
        public Exception Error { get; set; }
        public string ErrorMessage { get; set; }
        public bool IsSucceeded { get; set; }
    }

    /// <summary>
    /// Report data was asked for before the scan has completed.
    /// </summary>
    public class DataNotReadyException : Exception
    {
        public DataNotReadyException() : base("The scan has not completed yet.")
        {
        }
    }

    /// <summary>
    /// Where a file was found: the computer's address and the file's path on it.
    /// </summary>
    public class ComputerInformation
    {
        public ComputerInformation(Descent.Apt.Computer computer, Guid targetUid)
        {
            Name = computer.Name;
            TargetUid = targetUid;
            IP = computer.Connections?.Select(c => c.IPv4).FirstOrDefault(ip => !string.IsNullOrEmpty(ip));
        }

        public string Name { get; }
        public Guid TargetUid { get; }
        public string IP { get; set; }
        public string FilePath { get; set; }
    }
}
