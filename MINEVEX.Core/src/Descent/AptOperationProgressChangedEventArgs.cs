/*
 * Progress event arguments that add the per-computer progress items to the base operation progress
 * data.
 */
using MINEVEX.DeploymentCore.Descent;

namespace MINEVEX.Core.Descent
{
    public class AptOperationProgressChangedEventArgs : OperationProgressChangedEventArgs
    {
        public IDescentProgressItem[] ProgressItems { get; set; }

        public AptOperationProgressChangedEventArgs()
        {
        }
    }
}
