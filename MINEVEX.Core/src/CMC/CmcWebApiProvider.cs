/*
 * Sends telemetry payloads as JSON POSTs to a configurable base URI through the system proxy.
 * SendData stores the proxy in the shared ProxySettings.Proxy before posting, and both Get and
 * Post read it from there, so a request built before any SendData call uses whatever proxy was
 * stored earlier. The base URI comes from application settings at construction and can be swapped
 * with SetBaseUri. Get logs the server's error body and rethrows.
 */
using System;
using System.IO;
using System.Management;
using System.Net;
using System.Text;
using MINEVEX.Core.Properties;
using Newtonsoft.Json;
using Valkyrie.WebApiProvider;

namespace MINEVEX.Core.CMC
{
    /// <summary>
    /// Plain holder for the OS family name, version string and process platform that
    /// SystemInfoProvider fills in.
    /// </summary>
    public class SystemInfo
    {
        public string FamilyName { get; set; }
        public string Version { get; set; }
        public string Platform { get; set; }
    }

    public class CmcWebApiProvider : ICmcWebApiProvider
    {
        /// <summary>
        /// Every SendData call posts to this URI as a whole; no path is appended.
        /// </summary>
        private Uri _cmcBaseUri;

        public Uri GetBaseUri()
        {
            return _cmcBaseUri;
        }

        public void SetBaseUri(Uri uri)
        {
            _cmcBaseUri = uri;
        }

        /// <summary>
        /// The proxy must be stored first because Post takes it from ProxySettings.Proxy, not from
        /// this instance.
        /// </summary>
        public void SendData(IGeneralInfo request, ICredentials networkCredential)
        {
            SetProxy(networkCredential);
            Post(_cmcBaseUri.ToString(), request);
        }

        public CmcWebApiProvider()
        {
            _cmcBaseUri = new Uri(Settings.Default.cmcWebApiProviderBaseUrl);
        }

        private void SetProxy(ICredentials networkCredential)
        {
            var proxy = WebRequest.GetSystemWebProxy();

            // With null credentials the system proxy keeps its own default credentials.
            if (networkCredential != null)
            {
                proxy.Credentials = networkCredential;
            }

            ProxySettings.Proxy = proxy;
        }

        /// <summary>
        /// Reads the whole response body as UTF-8 text.
        /// </summary>
        private static string Get(string url)
        {
            //create the request
            var request = (HttpWebRequest)WebRequest.Create(url);
            request.Proxy = ProxySettings.Proxy;

            //Get response content from server
            try
            {

                var response = request.GetResponse();

                using (var responseStream = response.GetResponseStream())
                {
                    var reader = new StreamReader(responseStream, Encoding.UTF8);
                    return reader.ReadToEnd();
                }

            }
            catch (WebException ex)
            {
                // On an HTTP error status the body of the error response is read so its text
                // reaches the log before rethrowing.
                var response = ex.Response;
                using (var responseStream = response.GetResponseStream())
                {
                    var reader = new StreamReader(responseStream, Encoding.GetEncoding("utf-8"));
                    var errorText = reader.ReadToEnd();
                    // log errorText
                    Common.LogHelper.Trace(System.Diagnostics.TraceEventType.Error, Common.TraceCategory.Application, errorText);
                }
                // A bare throw keeps the original stack trace for the caller.
                throw;
            }
        }

        /// <summary>
        /// Send failures are logged and swallowed, so callers never learn that an event was not
        /// delivered.
        /// </summary>
        private static void Post(string url, object obj)
        {
            var encoding = new UTF8Encoding();
            var json = JsonConvert.SerializeObject(obj);
            // The length sent is the UTF-8 byte count, not the string length; for example "é" is
            // one character but two bytes.
            var data = encoding.GetBytes(json);

            var responseLength = 0L;

            var request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "POST";
            request.ContentLength = data.Length;
            request.ContentType = "application/json";
            request.Proxy = ProxySettings.Proxy;
            try
            {
                // The body must be written and its stream closed before GetResponse, which sends
                // the request.
                using (var stream = request.GetRequestStream())
                {
                    stream.Write(data, 0, data.Length);
                }

                using (var response = (HttpWebResponse)request.GetResponse())
                {
                    responseLength = response.ContentLength;
                }
            }
            catch (WebException webException)
            {
                Common.LogHelper.Trace(System.Diagnostics.TraceEventType.Error,
                    String.Format("Cmc web api provider send data error: {0} {1}{2}{3}", webException.GetType(),
                        webException.Message, Environment.NewLine, webException.StackTrace));
            }
        }
    }
}
