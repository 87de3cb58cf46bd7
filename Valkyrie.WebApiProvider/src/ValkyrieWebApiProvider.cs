using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Valkyrie.WebApiProvider.Contracts;

namespace Valkyrie.WebApiProvider
{
	/// <summary>
	/// Posts each request to its ValkyrieApiUrls endpoint as a form with snake_case fields
	/// (multipart with the part "file" where a file is sent; arrays as JSON text) and reads the
	/// snake_case JSON answer.
	/// </summary>
	public class ValkyrieWebApiProvider : IValkyrieWebApiProvider
	{
		private static readonly JsonSerializerSettings JsonSettings = new JsonSerializerSettings
		{
			ContractResolver = new DefaultContractResolver { NamingStrategy = new SnakeCaseNamingStrategy() },
		};

		public void SetBaseUri(Uri uri)
		{
			ValkyrieApiUrls.SetBaseUri(uri);
		}

		public Uri GetBaseUri()
		{
			return ValkyrieApiUrls.BaseUri;
		}

		public RegisterWithResponse RegisterWithCamLicense(RegisterWithCamLicenseRequest request)
		{
			return Post<RegisterWithResponse>(ValkyrieApiUrls.RegisterWithCamLicense, new Dictionary<string, string>
			{
				{ "license_id", request.LicenseId },
				{ "product_name", request.ProductName },
				{ "product_version", request.ProductVersion },
				{ "api_key", string.Empty }
			});
		}

		public RegisterWithResponse RegisterWithCamCredentials(RegisterWithCamCredentials request)
		{
			return Post<RegisterWithResponse>(ValkyrieApiUrls.RegisterWithCamCredentials, new Dictionary<string, string>
			{
				{ "user_name", request.UserName },
				{ "password", request.Password },
				{ "product_name", request.ProductName },
				{ "product_version", request.ProductVersion }
			});
		}

		public StartAndFinalizeScanResponse StartScan(StartScanRequest request)
		{
			return Post<StartAndFinalizeScanResponse>(ValkyrieApiUrls.StartScan, new Dictionary<string, string> { { "api_key", request.ApiKey } });
		}

		public void EndScan(EndScanRequest request)
		{
			Post<ValkyrieResponse>(ValkyrieApiUrls.EndScan, new Dictionary<string, string>
			{
				{ "api_key", request.ApiKey },
				{ "machine_count", request.MachineCount.ToString() },
				{ "apt_scan_id", request.AptScanId }
			});
		}

		public void EndScanWithErrorHandling(EndScanRequest request)
		{
			try
			{
				EndScan(request);
			}
			catch (Exception e)
			{
				Trace.TraceError("apt_end_scan failed: {0}", e.Message);
			}
		}

		public BasicInfoResponse GetBasicInfo(InfoRequest request)
		{
			return Post<BasicInfoResponse>(ValkyrieApiUrls.BasicInfo, new Dictionary<string, string>
			{
				{ "sha1", request.Sha1 },
				{ "endpoint_id", request.EndpointId },
				{ "apt_scan_id", request.AptScanId },
				{ "api_key", request.ApiKey },
				{ "file_path", request.FilePath }
			});
		}

		/// <summary>
		/// A lookup of no file, which the service answers with SuccessfulyExecutedRequest.
		/// </summary>
		public BasicInfoResponse GetBasicInfoEmpty()
		{
			return GetBasicInfo(new InfoRequest(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty));
		}

		public SubmitToAutomaticResponse SubmitToAutomaticAnalysis(SubmitToAutomaticRequest request, Stream file, CancellationToken cancellationToken, string fileName)
		{
			var fields = new Dictionary<string, string>
			{
				{ "api_key", request.ApiKey },
				{ "submit_token", request.SubmitToken },
				{ "file_path", request.FilePath },
				{ "endpoint_id", request.EndpointId },
				{ "apt_scan_id", request.AptScanId },
				{ "file_name", fileName }
			};
			var boundary = "----" + Guid.NewGuid().ToString("N");
			return Send<SubmitToAutomaticResponse>(ValkyrieApiUrls.SubmitToAutomaticAnalysis, "multipart/form-data; boundary=" + boundary, body =>
			{
				var text = new StringBuilder();
				foreach (var field in fields)
				{
					text.Append($"--{boundary}\r\nContent-Disposition: form-data; name=\"{field.Key}\"\r\n\r\n{field.Value}\r\n");
				}
				text.Append($"--{boundary}\r\nContent-Disposition: form-data; name=\"file\"; filename=\"{fileName}\"\r\nContent-Type: application/octet-stream\r\n\r\n");
				Write(body, text.ToString());
				file.CopyTo(body);
				Write(body, $"\r\n--{boundary}--\r\n");
			}, cancellationToken);
		}

		public ValkyrieResponse FatSubmitFiles(FatSubmitFilePathsRequest request)
		{
			return Post<ValkyrieResponse>(ValkyrieApiUrls.SubmitFilePaths, new Dictionary<string, string>
			{
				{ "sha1", request.Sha1 },
				{ "api_key", request.ApiKey },
				{ "scan_id", request.ScanId },
				{ "file_paths", JsonConvert.SerializeObject(request.FilePaths, JsonSettings) }
			});
		}

		public CheckAnalysisResultResponse CheckAnalysisResult(CheckAnalysisResultRequest request)
		{
			return Post<CheckAnalysisResultResponse>(ValkyrieApiUrls.CheckAnalysisResult, new Dictionary<string, string>
			{
				{ "analysis_id", request.AnalysisId },
				{ "api_key", request.ApiKey }
			});
		}

		public ValkyrieResponse SubmitEmail(SubscribeEmailRequest request)
		{
			return Post<ValkyrieResponse>(ValkyrieApiUrls.SubmitEmail, new Dictionary<string, string>
			{
				{ "api_key", request.ApiKey },
				{ "scan_id", request.ScanId },
				{ "customer_emails", JsonConvert.SerializeObject(request.CustomerEmails) }
			});
		}

		private static TResponse Post<TResponse>(Uri uri, Dictionary<string, string> fields)
		{
			var form = new StringBuilder();
			foreach (var field in fields)
			{
				form.Append(form.Length == 0 ? "" : "&").Append(WebUtility.UrlEncode(field.Key)).Append('=').Append(WebUtility.UrlEncode(field.Value ?? string.Empty));
			}
			return Send<TResponse>(uri, "application/x-www-form-urlencoded", body => Write(body, form.ToString()), CancellationToken.None);
		}

		/// <summary>
		/// A cancelled token aborts the request, which then throws WebException with
		/// RequestCanceled.
		/// </summary>
		private static TResponse Send<TResponse>(Uri uri, string contentType, Action<Stream> writeBody, CancellationToken cancellationToken)
		{
			var request = (HttpWebRequest)WebRequest.Create(uri);
			request.Method = "POST";
			request.ContentType = contentType;
			if (ProxySettings.Proxy != null)
			{
				request.Proxy = ProxySettings.Proxy;
			}
			using (cancellationToken.Register(request.Abort))
			{
				using (var body = request.GetRequestStream())
				{
					writeBody(body);
				}
				using (var response = request.GetResponse())
				using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
				{
					return JsonConvert.DeserializeObject<TResponse>(reader.ReadToEnd(), JsonSettings);
				}
			}
		}

		private static void Write(Stream body, string text)
		{
			var bytes = Encoding.UTF8.GetBytes(text);
			body.Write(bytes, 0, bytes.Length);
		}
	}
}
