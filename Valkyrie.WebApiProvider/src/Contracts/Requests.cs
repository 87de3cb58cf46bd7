namespace Valkyrie.WebApiProvider.Contracts
{
	public class RegisterWithCamLicenseRequest
	{
		public string LicenseId { get; set; }
		public string ProductName { get; set; }
		public string ProductVersion { get; set; }
	}

	public class RegisterWithCamCredentials
	{
		public string UserName { get; set; }
		public string Password { get; set; }
		public string ProductName { get; set; }
		public string ProductVersion { get; set; }
	}

	public class StartScanRequest
	{
		public StartScanRequest(string apiKey)
		{
			ApiKey = apiKey;
		}

		public string ApiKey { get; }
	}

	public class EndScanRequest
	{
		public EndScanRequest(string apiKey, int machineCount, string aptScanId)
		{
			ApiKey = apiKey;
			MachineCount = machineCount;
			AptScanId = aptScanId;
		}

		public string ApiKey { get; }
		public int MachineCount { get; }
		public string AptScanId { get; }
	}

	public class InfoRequest
	{
		public InfoRequest(string sha1, string endpointId, string aptScanId, string apiKey, string filePath)
		{
			Sha1 = sha1;
			EndpointId = endpointId;
			AptScanId = aptScanId;
			ApiKey = apiKey;
			FilePath = filePath;
		}

		public string Sha1 { get; }
		public string EndpointId { get; }
		public string AptScanId { get; }
		public string ApiKey { get; }
		public string FilePath { get; }
	}

	public class SubmitToAutomaticRequest
	{
		public string ApiKey { get; set; }
		public string SubmitToken { get; set; }
		public string FilePath { get; set; }
		public string EndpointId { get; set; }
		public string AptScanId { get; set; }
	}

	public class CheckAnalysisResultRequest
	{
		public CheckAnalysisResultRequest(string analysisId, string apiKey)
		{
			AnalysisId = analysisId;
			ApiKey = apiKey;
		}

		public string AnalysisId { get; }
		public string ApiKey { get; }
	}

	public class FilePath
	{
		public string MachineName { get; set; }
		public string Path { get; set; }
	}

	public class FatSubmitFilePathsRequest
	{
		public string Sha1 { get; set; }
		public string ApiKey { get; set; }
		public string ScanId { get; set; }
		public FilePath[] FilePaths { get; set; }
	}

	public class SubscribeEmailRequest
	{
		public string ApiKey { get; set; }
		public string ScanId { get; set; }
		public string[] CustomerEmails { get; set; }
	}
}
