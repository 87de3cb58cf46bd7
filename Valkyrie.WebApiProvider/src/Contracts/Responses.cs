using System;
using Newtonsoft.Json;
using Valkyrie.WebApiProvider.Enums;

namespace Valkyrie.WebApiProvider.Contracts
{
	/// <summary>
	/// Every answer carries return_code; names are read from snake_case JSON.
	/// </summary>
	public class ValkyrieResponse
	{
		public ErrorCodesEnum ReturnCode { get; set; }
		public string ResultMessage { get; set; }

		/// <summary>
		/// The answer's error text as an exception; null when it has none.
		/// </summary>
		[JsonIgnore]
		public Exception Error { get; set; }

		[JsonProperty("error")]
		private string ErrorText
		{
			set { Error = string.IsNullOrEmpty(value) ? null : new InvalidOperationException(value); }
		}
	}

	public class RegisterWithResponse
	{
		public int ReturnCode { get; set; }
		[JsonProperty("api_key")]
		public string Key { get; set; }
		public string ResultDescription { get; set; }
	}

	public class StartAndFinalizeScanResponse
	{
		public ErrorCodesEnum ReturnCode { get; set; }
		public string AptScanId { get; set; }
		public string ResultDescription { get; set; }
	}

	public class BasicInfoResponse
	{
		public ErrorCodesEnum ReturnCode { get; set; }
		public string ResultDescription { get; set; }
		[JsonProperty("sha1")]
		public string SHA1 { get; set; }
		public ValkyrieVerdict Verdict { get; set; }
		public DateTime? FirstAnalysisDate { get; set; }
		public DateTime? LastAnalysisDate { get; set; }
		public float? MalwareProbability { get; set; }
		public bool IsWhiteListed { get; set; }
		public int Presence { get; set; }
		public bool Upload { get; set; }
		public string SubmitToken { get; set; }
	}

	public class SubmitToAutomaticResponse
	{
		public ErrorCodesEnum ReturnCode { get; set; }
		public string AnalysisId { get; set; }
	}

	public class CheckAnalysisResultResponse
	{
		public ErrorCodesEnum ReturnCode { get; set; }
		[JsonProperty("sha1")]
		public string SHA1 { get; set; }
		public ValkyrieVerdict Verdict { get; set; }
		public DateTime? FirstAnalysisDate { get; set; }
		public DateTime? LastAnalysisDate { get; set; }
		public bool IsWhiteListed { get; set; }
		public float? MalwareProbability { get; set; }
	}
}
