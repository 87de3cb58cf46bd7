/*
 * Only AcId maps to a key ("acid"); ProductVersion and ProductIdentifier have no field-table
 * entry.
 */
namespace MINEVEX.Core.CMC.Request
{
    public class ApplicationLaunchedRequest: IApplicationLaunchedRequest
    {
        public string AcId { get; set; }
        public string ProductVersion { get; set; }

        public string ProductIdentifier { get; set; }
    }
}
