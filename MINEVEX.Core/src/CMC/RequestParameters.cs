namespace MINEVEX.Core.CMC
{
	/// <summary>
	/// Per-event identifiers; null ones are simply omitted by RequestBuilder.
	/// </summary>
	public class RequestParameters : IRequestParameters
	{
		public string SessionIdentifier { get; set; }
		public string AnalyzeIdentifier { get; set; }
		public string AccountIdentifier { get; set; }
		public string EventParamValue { get; set; }
		public string EventId { get; set; }
		public string EventGroupId { get; set; }
	}
}
