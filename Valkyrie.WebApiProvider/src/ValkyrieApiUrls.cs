using System;
using System.Configuration;

namespace Valkyrie.WebApiProvider
{
	/// <summary>
	/// The class 'ValkyrieApiUrls' initialises and stores URIs to all valyrie api interfaces.
	/// 
	/// @brief Specifies and stores URIs for all valykrie endpoints.
	/// </summary>
	public static class ValkyrieApiUrls
	{
		#region URL Definitions
		public static Uri BasicInfo { get; private set; }
		public static Uri FullInfo { get; private set; }
		public static Uri SubmitToManualAnalysis { get; private set; }
		public static Uri SubmitToManualAnalysisWithoutFileUpload { get; private set; }
		public static Uri SubmitToAutomaticAnalysis { get; private set; }
		public static Uri ManualStatus { get; private set; }
		public static Uri RegisterWithMachineId { get; private set; }
		public static Uri FinalizeScan { get; private set; }
		public static Uri StartScan { get; private set; }
		public static Uri EndScan { get; private set; }
		public static Uri RegisterWithCamLicense { get; private set; }
		public static Uri RegisterWithCamCredentials { get; private set; }
		public static Uri CheckAnalysisResult { get; private set; }
		public static Uri SubmitFilePaths { get; private set; }
		public static Uri SubmitEmail { get; private set; }
		#endregion URL Definitions

		/// <summary>
		/// The base address the URIs were last resolved against.
		/// </summary>
		public static Uri BaseUri { get; private set; }

		/// <summary>
		/// Static constructor initialises strings for api end points.
		/// </summary>
		static ValkyrieApiUrls()
		{
			// Every endpoint is resolved here first. A missing or malformed base address throws a
			// TypeInitializationException, and every later use of this class fails the same way.
			SetBaseUri(GetBaseUri());
		}

		/// <summary>
		/// Resolves every endpoint against baseUri, which needs its trailing '/'.
		/// </summary>
		public static void SetBaseUri(Uri baseUri)
		{
			BaseUri = baseUri;
			BasicInfo = new Uri(baseUri, "fvs_basic_info");
			FullInfo = new Uri(baseUri, "fvs_full_info");
			SubmitToManualAnalysis = new Uri(baseUri, "fvs_submit_manual");
			SubmitToManualAnalysisWithoutFileUpload = new Uri(baseUri, "fvs_submit_manual_sha1");
			SubmitToAutomaticAnalysis = new Uri(baseUri, "fvs_submit_auto");
			ManualStatus = new Uri(baseUri, "fvs_manual_status");
			RegisterWithMachineId = new Uri(baseUri, "fvs_register_with_machine_id");
			FinalizeScan = new Uri(baseUri, "apt_finalize_scan");
			StartScan = new Uri(baseUri, "apt_start_scan");
			EndScan = new Uri(baseUri, "apt_end_scan");
			RegisterWithCamLicense = new Uri(baseUri, "fvs_register_with_cam_license");
			RegisterWithCamCredentials = new Uri(baseUri, "fvs_register_with_cam_credentials");
			CheckAnalysisResult = new Uri(baseUri, "fvs_check_analysis_result");
			SubmitFilePaths = new Uri(baseUri, "fvs_submit_file_paths");
			SubmitEmail = new Uri(baseUri, "apt_submit_email");
		}

		public static Uri GetBaseUri()
		{
			// With an empty argument list, braces in the setting are still parsed as format text.
			// "{{" becomes "{", and "{0}" throws a FormatException.
			return new Uri(string.Format(ConfigurationManager.AppSettings["valkyrieBaseUrl"], Array.Empty<object>()));
		}

		/// <summary>
		/// Determines if the app environment is valkyrie's production server or not.
		/// </summary>
		public static bool IsProduction
		{
			get
			{
				// This reads the configuration again on each call and does a substring match on
				// the whole address, so the host text anywhere in it counts as production.
				return GetBaseUri().ToString().Contains("valkyrie.pelrevo.com");
			}
		}
	}
}
