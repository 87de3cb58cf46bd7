/*
 * Declares a hash paired with a settable cloud verdict.
 */
using MINEVEX.Core.Descent.Apt;

namespace MINEVEX.Core
{
    public interface IFlsResult
    {
        string Sha1 { get; }
        CloudVerdict Cloud { get; set; }
    }
}
