/*
 * Declares settable session, analyze and account identifiers, plus an event id, event group id and
 * event parameter value for a request.
 */
namespace MINEVEX.Core.CMC
{
    public interface IRequestParameters
    {
        string SessionIdentifier { get; set; }
        string AnalyzeIdentifier { get; set; }
        string AccountIdentifier { get; set; }
        string EventParamValue { get; set; }
        string EventId { get; set; }
        string EventGroupId { get; set; }
    }
}
