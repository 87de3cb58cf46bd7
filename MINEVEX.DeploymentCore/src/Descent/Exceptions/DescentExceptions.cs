using System;

namespace MINEVEX.DeploymentCore.Descent.Exceptions
{
    /// <summary>
    /// The scan on a target was stopped.
    /// </summary>
    public class ScanCanceledException : OperationCanceledException
    {
    }

    /// <summary>
    /// The agent's status file was read empty.
    /// </summary>
    public class StatusFileEmptyException : Exception
    {
        public StatusFileEmptyException() : base("The scan status file is empty.")
        {
        }
    }

    /// <summary>
    /// The agent's status line does not have the fields it should.
    /// </summary>
    public class ResponseFileHeaderInvalidException : Exception
    {
        public ResponseFileHeaderInvalidException() : base("The scan status file has an invalid header.")
        {
        }
    }
}
