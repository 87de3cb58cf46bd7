/*
 * Sends usage events through a web API provider. Each public method picks an event id, parameter
 * value and group, then calls SendData. SendData merges these with the client's current account,
 * session and analyze identifiers, and RequestBuilder combines them with the shared general
 * parameters into the payload. ApplicationLaunched sets the account and session identifiers and
 * the product identifier. ScanStarted sets the analyze identifier. So events sent before those
 * calls carry null values. The virtual Get…Params methods let a subclass change the codes for most
 * events.
 */
using System;
using System.Globalization;
using MINEVEX.Core.CMC.Request;
using MINEVEX.Core.CMC.UFH;
using MINEVEX.Common;

namespace MINEVEX.Core.CMC
{
    public class CmcClient : ICmcClient
    {
        private readonly ICmcWebApiProvider _webApiProvider;
        /// <summary>
        /// Set only by ApplicationLaunched and read by SendData on every send. It is protected, so
        /// a subclass can read or replace it.
        /// </summary>
        protected string _accountIdentifier;
        protected string _sessionIdentifier;
        /// <summary>
        /// Replaced on each ScanStarted. The launch event, and any event before the first scan,
        /// carry null here.
        /// </summary>
        protected string _analyzeIdentifier;
        private readonly ICultureInfoProvider _cultureInfoProvider;
        private readonly ISystemInfoProvider _systemInfoProvider;
        /// <summary>
        /// Built once in the constructor and handed to a new RequestBuilder on every send.
        /// ApplicationLaunched later writes the product identifier into this same object.
        /// </summary>
        private readonly GeneralInfoParameters _generalInfoParameters;
        private readonly string _applicationIdentifier = "YOUR_APPLICATION_IDENTIFIER";

        public CmcClient(
            ICmcWebApiProvider icmcWebApiProvider,
            IMachineKeyProvider machineKeyProvider,
            ISystemInfoProvider systemInfoProvider,
            ICultureInfoProvider cultureInfoProvider
        )
        {
            _webApiProvider = icmcWebApiProvider;
            _systemInfoProvider = systemInfoProvider;
            _cultureInfoProvider = cultureInfoProvider;

            // Both machine code fields take the global machine key, so the two carry the same
            // value.
            _generalInfoParameters = new GeneralInfoParameters
            {
                GlobalMachineCode = machineKeyProvider.GlobalMachineKey,
                MachineCode = machineKeyProvider.GlobalMachineKey,
                ApplicationIdentifier = _applicationIdentifier,
            };
        }


        /// <summary>
        /// Seconds since 1970-01-01 in invariant digits, e.g. 1970-01-02 00:00 gives "86400". The
        /// int cast overflows for times after January 2038.
        /// </summary>
        private static string GetLinuxFormatTime(DateTime localTime)
        {
            // The epoch has unspecified kind, so the subtraction uses ticks as given. The caller
            // is responsible for passing a UTC value.
            var linuxTime = new DateTime(1970, 1, 1);
            return ((int)(localTime - linuxTime).TotalSeconds).ToString (CultureInfo.InvariantCulture);
        }

        protected void SendData(IRequest request, EventParams eventParams)
        {
            // Identifiers are read at send time, so each event carries whatever the most recent
            // launch and scan stored.
            var requestParameters = new RequestParameters
            {
                SessionIdentifier = _sessionIdentifier,
                AnalyzeIdentifier = _analyzeIdentifier,
                AccountIdentifier = _accountIdentifier,
                EventParamValue = eventParams.EventParamValue,
                EventId = eventParams.EventId,
                EventGroupId = eventParams.EventGroupId,
            };
            // A fresh builder is made for every event, but all builders share the same general
            // parameters object.
            var requestBuilder = new RequestBuilder(_generalInfoParameters);
            var generalInfo = requestBuilder.GenerateRequest(requestParameters, eventParams.AdditionalParameters, request);
            // Proxy credentials are passed only when a proxy is configured; otherwise null is
            // passed.
            _webApiProvider.SendData(generalInfo, global::Valkyrie.WebApiProvider.ProxySettings.Proxy?.Credentials);
        }

        /// <summary>
        /// The offset is formatted as text, e.g. +03:00 gives "GMT+03:00" and -05:00 gives
        /// "GMT-05:00". The negative case takes 6 characters so the sign is kept.
        /// </summary>
        private static string GetTimeZoneFormatted()
        {
            // TimeSpan text is hh:mm:ss, or -hh:mm:ss when negative. The first 5 or 6 characters
            // therefore keep the hours and minutes and drop the seconds.
            var span = TimeZone.CurrentTimeZone.GetUtcOffset( DateTime.Now );
            string timeZoneValue = string.Empty;

            if(span.Ticks >= 0)
            {
                timeZoneValue = "GMT+" + span.ToString().Substring( 0, 5 );
            }
            else
            {
                timeZoneValue = "GMT" + span.ToString().Substring( 0, 6 );
            }

            return timeZoneValue;
        }

        public void ApplicationLaunched(IApplicationLaunchedRequest request)
        {
            // Application launch starts a new session identifier, and every later event carries
            // it. Events sent before launch have a null session.
            _accountIdentifier = request.AcId;
            _sessionIdentifier = Guid.NewGuid().ToString();
            // The product identifier is stored in the shared general parameters, so it is included
            // in every later request too.
            _generalInfoParameters.ProductIdentifier = request.ProductIdentifier;
            // System and culture data are fetched again on every launch rather than cached.
            var systemInfo = _systemInfoProvider.GetSystemInfo();
            var culture = _cultureInfoProvider.GetCulture();
            // The local time is converted to UTC before the Unix-seconds conversion.
            var utcTime = TimeZone.CurrentTimeZone.ToUniversalTime(DateTime.Now);
            var timeZoneValue = GetTimeZoneFormatted();
            // The first five entries are marked IsApplication. The time zone and timestamp entries
            // leave it unset.
            var additionalParameters = new System.Collections.Generic.List<IParameter>
            {
                new Parameter { Name = "op_sy", Value = "Windows", IsApplication = true },
                new Parameter { Name = "op_ve", Value = systemInfo.Version, IsApplication = true },
                new Parameter { Name = "op_pl", Value = systemInfo.Platform, IsApplication = true },
                new Parameter { Name = "cul", Value = culture, IsApplication = true },
                new Parameter { Name = "pr_ve", Value = request.ProductVersion, IsApplication = true },
                new Parameter { Name = "iu_tz", Value = timeZoneValue },
                new Parameter { Name = "iu_ts", Value = GetLinuxFormatTime(utcTime) }
            };
            // The launch codes come from the virtual getter, then this list is assigned over them.
            // Any AdditionalParameters an override supplies are therefore discarded.
            var eventParams = GetApplicationLaunchedParams();
            eventParams.AdditionalParameters = additionalParameters;
            SendData(request, eventParams);
        }

        protected virtual EventParams GetApplicationLaunchedParams()
        {

            var eventParams = new EventParams
            {
                EventId = "ei_da",
                EventParamValue = "eh_pu",
                EventGroupId = "eg_da"
            };
            return eventParams;
        }

        public void AutoDiscoveryFinished(IAutoDiscoveryFinishedRequest request)
        {
            // The codes are built inline here and in EmailAction, unlike the scan and report
            // events. A subclass cannot replace them.
            var eventParams = new EventParams
            {
                EventParamValue = "eh_ad_adf",
                EventId = "ei_rp_ad",
                EventGroupId = "eg_da",
                AdditionalParameters = new System.Collections.Generic.List<MINEVEX.Core.CMC.IParameter>(),
            };
            SendData(request, eventParams);
        }

        public void EmailAction(IEmailActionRequest request)
        {
            var eventParams = new EventParams
            {
                EventParamValue = "eh_em_ee",
                EventId = "ei_rp_em",
                EventGroupId = "eg_da",
                AdditionalParameters = new System.Collections.Generic.List<MINEVEX.Core.CMC.IParameter>(),
            };
            SendData(request, eventParams);
        }

        public void ScanStarted(IScanStartedRequest request)
        {
            // Each scan start creates a new analyze identifier. The update and finish events reuse
            // it until the next scan starts.
            _analyzeIdentifier = Guid.NewGuid().ToString();
            // The new identifier is stored before SendData, so the start event itself already
            // carries it.
            var eventParams = GetScanStartedParams();
            SendData(request, eventParams);
        }

        protected virtual EventParams GetScanStartedParams()
        {
            return new EventParams
            {
                EventParamValue = "eh_sc_ss",
                EventId = "ei_rp_sc",
                EventGroupId = "eg_da",
                AdditionalParameters = new System.Collections.Generic.List<MINEVEX.Core.CMC.IParameter>(),
            };
        }

        public void ScanUpdated(IScanUpdatedRequest request)
        {
            // Reuses the analyze identifier from the last ScanStarted. If no scan has started, it
            // sends null.
            var eventParams = GetScanUpdatedParams();
            SendData(request, eventParams);
        }

        protected virtual EventParams GetScanUpdatedParams()
        {
            return new EventParams
            {
                EventParamValue = "eh_sc_su",
                EventId = "ei_rp_sc",
                EventGroupId = "eg_da",
                AdditionalParameters = new System.Collections.Generic.List<MINEVEX.Core.CMC.IParameter>(),
            };
        }

        public void ScanFinished(IScanFinishedRequest request)
        {
            // Does not clear the analyze identifier. An update sent after finishing still carries
            // the finished scan's identifier.
            var eventParams = GetScanFinishedParams();
            SendData(request, eventParams);
        }

        protected virtual EventParams GetScanFinishedParams()
        {
            return new EventParams
            {
                EventParamValue = "eh_sc_sf",
                EventId = "ei_rp_sc",
                EventGroupId = "eg_da",
                AdditionalParameters = new System.Collections.Generic.List<MINEVEX.Core.CMC.IParameter>(),
            };
        }

        public void ReportGenerated(IReportGeneratedRequest request)
        {
            // Both report events share the ei_rp_info id and differ only in their parameter value.
            var eventParams = GetReportGeneratedParams();

            SendData(request, eventParams);
        }

        protected virtual EventParams GetReportGeneratedParams()
        {
            return new EventParams
            {
                EventParamValue = "eh_rp_gen",
                EventId = "ei_rp_info",
                EventGroupId = "eg_da",
                AdditionalParameters = new System.Collections.Generic.List<MINEVEX.Core.CMC.IParameter>(),
            };
        }

        public void ReportPrintedOrSaved(IReportPrintedOrSavedRequest request)
        {
            var eventParams = GetReportPrintedOrSavedParams();
            SendData(request, eventParams);
        }

        protected virtual EventParams GetReportPrintedOrSavedParams()
        {
            return new EventParams
            {
                EventParamValue = "eh_rp_svd",
                EventId = "ei_rp_info",
                EventGroupId = "eg_da",
                AdditionalParameters = new System.Collections.Generic.List<MINEVEX.Core.CMC.IParameter>(),
            };
        }

        public void ApplicationClosed(IApplicationClosedRequest request)
        {
            // Close reuses the launch event id with a different parameter value. The session
            // identifier is not cleared, so events sent after close keep carrying it.
            var eventParams = GetApplicationClosedOrSavedParams();
            SendData(request, eventParams);
        }

        protected virtual EventParams GetApplicationClosedOrSavedParams()
        {
            return new EventParams
            {
                EventParamValue = "eh_pc",
                EventId = "ei_da",
                EventGroupId = "eg_da",
                AdditionalParameters = new System.Collections.Generic.List<MINEVEX.Core.CMC.IParameter>(),
            };
        }
    }
}
