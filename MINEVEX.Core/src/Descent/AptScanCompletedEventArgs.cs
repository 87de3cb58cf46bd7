/*
 * Completion event arguments that carry the finished Apt scan operation context.
 */
using MINEVEX.DeploymentCore.Descent;

namespace MINEVEX.Core.Descent
{
    public class AptScanCompletedEventArgs : DescentEventArgs
    {
        public IAptScanOperationContext Context { get; set; }
    }
}
