/*
 * Implemented by results that carry one overall verdict for their target.
 */
namespace MINEVEX.Core.Reports
{
    public interface ITargetVerdicted
    {
        TargetVerdict TargetVerdict { get; }
    }
}
