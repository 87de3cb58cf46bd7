using System;
using System.IO;
using System.Threading;
using Valkyrie.WebApiProvider.Contracts;

namespace Valkyrie.WebApiProvider
{
	/// <summary>
	/// The calls of the cloud analysis web API. A service that cannot be reached throws
	/// WebException; an answer with an error keeps it in its ReturnCode.
	/// </summary>
	public interface IValkyrieWebApiProvider
	{
		void SetBaseUri(Uri uri);
		Uri GetBaseUri();
		RegisterWithResponse RegisterWithCamLicense(RegisterWithCamLicenseRequest request);
		RegisterWithResponse RegisterWithCamCredentials(RegisterWithCamCredentials request);
		StartAndFinalizeScanResponse StartScan(StartScanRequest request);
		void EndScan(EndScanRequest request);
		void EndScanWithErrorHandling(EndScanRequest request);
		BasicInfoResponse GetBasicInfo(InfoRequest request);
		BasicInfoResponse GetBasicInfoEmpty();
		SubmitToAutomaticResponse SubmitToAutomaticAnalysis(SubmitToAutomaticRequest request, Stream file, CancellationToken cancellationToken, string fileName);
		ValkyrieResponse FatSubmitFiles(FatSubmitFilePathsRequest request);
		CheckAnalysisResultResponse CheckAnalysisResult(CheckAnalysisResultRequest request);
		ValkyrieResponse SubmitEmail(SubscribeEmailRequest request);
	}
}
