/*
 * Declares the launch request: an AcId, the product version and the product identifier.
 */
namespace MINEVEX.Core.CMC.Request
{
    public interface IApplicationLaunchedRequest : IRequest
    {
        string AcId { get; set; }

        string ProductVersion { get; set; }

        string ProductIdentifier { get; set; }
    }
}
