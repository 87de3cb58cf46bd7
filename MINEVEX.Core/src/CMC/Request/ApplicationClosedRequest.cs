/*
 * SId has no entry in RequestBuilder's field table, so it produces no event value itself.
 */
namespace MINEVEX.Core.CMC.Request
{
    public class ApplicationClosedRequest : IApplicationClosedRequest
    {
        public string SId { get; set; }
    }
}
