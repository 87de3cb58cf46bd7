/*
 * Logs a user in to the security cam server and checks the session afterwards, blocking the caller
 * until each reply has been read. Login and CheckAuth each run a private async request method.
 * That method builds an HttpClient, adds the credential headers from GetHeaders, sends through
 * Request (which waits on SendAsync) and returns the body as a string. ParseJson then turns the
 * body into a root object, and the root object's code string is parsed into a LoginResults or
 * CheckAuthResults member, with a fixed fallback when parsing fails. CheckCamLicenseID instead
 * posts form fields to a separate license endpoint and reports whether the reply says SUCCESS. All
 * members are static and share only the base URLs from Settings.
 */
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Threading.Tasks;
using System;
using System.Collections.Specialized;
using System.Collections.Generic;
using MINEVEX.Common;
using MINEVEX.Core.Properties;
using System.Net;

namespace MINEVEX.COT.Login
{
    /// <summary>
    /// Provide security cam login services
    /// </summary>
    public sealed class LoginHelper
    {
        /// <summary>
        /// Read from Settings on every use, so a changed setting applies to the next request.
        /// </summary>
        private static string MAIN_URL => Settings.Default.loginBaseUrl;
        private const string LOGIN_ENDPOINT = @"/api/auth";
        private const string CHECK_ENDPOINT = @"/check-auth";

        /// <summary>
        /// Login method
        /// </summary>
        public static async Task<LoginResults> Login(SecurityCamCredentials userCredentials)
        {
            string resString;
            using (var loginTask = LoginAsync(userCredentials))
            {
                // The task has completed after this await, so reading Result on the next line does
                // not block.
                await Task.WhenAll(loginTask);
                resString = loginTask.Result;
            }
            var rootObject = ParseJson<LoginRootObject>(resString);
            // Stays the answer when the body cannot be parsed and ParseJson returns null.
            LoginResults res = LoginResults.ERR_AUTHENTICATION;
            var parsed = false;
            if (rootObject != null)
            {
                // Enum.TryParse also accepts alias names such as NoError and numeric strings such
                // as "0". When it fails it writes the enum's default value, 0, which is
                // SUCCESS_AUTHENTICATION.
                parsed = Enum.TryParse(rootObject.code, out res);
                if (!parsed)
                {
                    // Needed because the failed TryParse just set res to SUCCESS_AUTHENTICATION.
                    res = LoginResults.ERR_AUTHENTICATION;
                    LogHelper.Trace(TraceEventType.Information, "Result: {0}",
                        rootObject?.code);
                }
            }
            return res;
        }

        /// <summary>
        /// CheckAuth called after login
        /// </summary>
        public static CheckAuthResults CheckAuth(SecurityCamCredentials userCredentials)
        {
            string resString = string.Empty;
            using (var checkTask = CheckAuthAsync(userCredentials))
            {
                // Blocks the calling thread until the whole response body has been read, since
                // CheckAuth is synchronous.
                checkTask.Wait();
                resString = checkTask.Result;
            }

            var rootObject = ParseJson<CheckRootObject>(resString);
            CheckAuthResults res = CheckAuthResults.ERR_MISSING_PARAM;
            var parsed = false;
            if (rootObject != null)
            {
                // When TryParse fails it writes 0, which is ERR_NOT_AUTHENTICATED, so the next
                // lines restore ERR_MISSING_PARAM.
                parsed = Enum.TryParse(rootObject.code, out res);
                if (!parsed)
                {
                    res = CheckAuthResults.ERR_MISSING_PARAM;
                }
            }

            return res;
        }

        /// <summary>
        /// parse result json object, returns null on parse error
        /// </summary>
        /// <param name="jsonRes"></param>
        private static TResult ParseJson<TResult>(string jsonRes) where TResult : class, new()
        {
            // Serializes by member name, so it needs the lower-case properties declared in
            // LoginDataTypes.
            var ser = new DataContractJsonSerializer(typeof(TResult), new DataContractJsonSerializerSettings());
            TResult res = default(TResult);
            try
            {
                using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(jsonRes)))
                {
                    // Any exception here, including the one Encoding.GetBytes throws for a null
                    // string, is caught below and leaves res null.
                    res = ser.ReadObject(stream) as TResult;
                }
            }
            catch (Exception ex)
            {
                Trace.TraceError(ex.Message);
            }
            return res;
        }

        /// <summary>
        /// Check the authentication state on the security cam server
        /// </summary>
        private static async Task<string> CheckAuthAsync(SecurityCamCredentials userCredentials)
        {
            var resString = string.Empty;
            using (var checkHttpClient = new HttpClient())
            {
                checkHttpClient.BaseAddress = new Uri(MAIN_URL);
                checkHttpClient.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("text/html"));
                var headers = GetHeaders(userCredentials);
                // The absolute URL is built here, so the request does not depend on BaseAddress.
                var url = $"{MAIN_URL}{CHECK_ENDPOINT}";
                using (var response = Request(checkHttpClient, HttpMethod.Get, url, string.Empty, headers))
                using (HttpContent httpContent = response.Content)
                {
                    resString = await httpContent.ReadAsStringAsync();
                }
            }
            return resString;
        }

        public static Tuple<bool, string> CheckCamLicenseID(string licenseId, string productName, string productVersion)
        {
            return CheckCamLicenseIDInternal(licenseId,productName,productVersion);
        }

        private static Tuple<bool, string> CheckCamLicenseIDInternal(string licenseId, string productName, string productVersion)
        {
            var baseUrl = Settings.Default.valkyrieBaseUrl;
            var actionUrl = @"fvs_register_with_cam_license";
            // TrimEnd removes any trailing slashes, so a base URL with or without one yields
            // exactly one slash before the action name.
            var uri = baseUrl.TrimEnd('/') + @"/" + actionUrl;
            string res = string.Empty;
            NameValueCollection inputs = new NameValueCollection
            {
                { "license_id", licenseId },
                { "product_name", productName },
                { "product_version", productVersion },
                { "api_key", string.Empty }
            };
            using (WebClient wc = new WebClient())
            {
                // UploadValues sends the collection as a form-encoded POST and returns the raw
                // response bytes.
                var result = wc.UploadValues(uri, inputs);
                res = Encoding.UTF8.GetString(result);
                Trace.WriteLine($"{DateTime.UtcNow:MM/dd/yy H:mm:ss.ffff} : Response for {uri} {Environment.NewLine}{res}");
            }

            var jsonRoot = ParseJson<ValkiryeLicenseIDCheckResult>(res);
            // Item1 is true only when result_message is exactly "SUCCESS"; Item2 carries the
            // server's description.
            return new Tuple<bool, string>(jsonRoot.result_message == "SUCCESS", jsonRoot.result_description);
        }
        /// <summary>
        /// Login to the security cam server
        /// </summary>
        private static async Task<string> LoginAsync(SecurityCamCredentials userCredentials)
        {
            var resString = string.Empty;
            using (var loginHttpClient = new HttpClient())
            {
                loginHttpClient.BaseAddress = new Uri(MAIN_URL);
                loginHttpClient.DefaultRequestHeaders.Accept.Add(
                    new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
                var headers = GetHeaders(userCredentials);
                // Doubled braces produce literal braces. An empty password makes ConvertToString
                // return null, EscapeJson passes null through, and interpolation writes it as "",
                // which gives "password": "".
                string userCredentialsAsJson = $"{{\"email\": \"{EscapeJson(userCredentials.Login)}\",\"password\": \"{EscapeJson(userCredentials.Password.ConvertToString())}\",\"nameSpace\": \"{EscapeJson(userCredentials.Namespace)}\"}}";
                var url = $"{MAIN_URL}{LOGIN_ENDPOINT}";
                using (var response = Request(loginHttpClient, HttpMethod.Post, url, userCredentialsAsJson, headers))
                using (HttpContent httpContent = response.Content)
                {
                    resString = await httpContent.ReadAsStringAsync();
                }
            }
            return resString;
        }

        private static string EscapeJson(string value)
        {
            // Backslashes are doubled before quotes are escaped. In the other order, the backslash
            // added before each quote would be doubled as well: a"b would become a\\"b instead of
            // a\"b.
            return value?.Replace("\\", "\\\\").Replace("\"", "\\\"");
        }

        private static Dictionary<string, string> GetHeaders(SecurityCamCredentials userCredentials)
        {
            // The same credentials go in request headers as well as in the login body, and they
            // are the only headers CheckAuth sends.
            var headers = new Dictionary<string, string>
            {
                {"email",userCredentials.Login},
                {"password",userCredentials.Password.ConvertToString()},
                {"nameSpace",userCredentials.Namespace}
            };
            return headers;
        }

        private static HttpResponseMessage Request(
            HttpClient client,
            HttpMethod pMethod,
            string pUrl,
            string pJsonContent,
            Dictionary<string, string> pHeaders)
        {
            var request = new HttpRequestMessage
            {
                Method = pMethod,
                RequestUri = new Uri(pUrl)
            };

            // Headers.Add validates each name and value as it adds them.
            foreach (var item in pHeaders)
            {
                request.Headers.Add(item.Key, item.Value);
            }
            switch (pMethod.Method)
            {
                case "POST":
                    HttpContent httpContent = new StringContent(pJsonContent, Encoding.UTF8, "application/json");
                    request.Content = httpContent;
                    var res = client.SendAsync(request);
                    // Waits for at most 20 seconds, and Result then yields the response
                    // synchronously to the async callers.
                    res.Wait(20000);
                    return res.Result;
                case "GET":
                    // The GET request also carries a body, here with the text/html media type.
                    httpContent = new StringContent(pJsonContent, Encoding.UTF8, "text/html");
                    request.Content = httpContent;
                    var resget = client.SendAsync(request);
                    resget.Wait(20000);
                    return resget.Result;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Logout securycam method
        /// </summary>
        public static bool Logout()
        {
            return true;
        }
    }
}
