using System;

namespace MINEVEX.DeploymentCore.Descent
{
    public class OperationProgressChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Settable with no range check, so any double value is accepted.
        /// </summary>
        public double Percentage { get; set; }

        public Guid OperationUid { get; set; }
    }
}
