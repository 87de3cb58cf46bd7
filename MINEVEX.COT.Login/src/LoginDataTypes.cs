/*
 * Classes that DataContractJsonSerializer fills from the JSON bodies LoginHelper.ParseJson reads:
 * CheckRootObject for the check-auth reply, and LoginRootObject, which nests Data, SessionData,
 * StartingProcessList, Params and LicenseKey, for the login reply. No attributes are applied, so
 * each public read/write property is matched to the JSON key with exactly the same name. That is
 * why the properties are lower case, and why @params and @namespace escape C# keywords to match
 * the keys "params" and "namespace". A key missing from the reply leaves its property at null,
 * false or 0. Of all these members, the shown code reads only the two code properties.
 */
using System.Collections.Generic;

/// <summary>
/// Declared outside the namespace, so it lives in the global namespace while LoginHelper still
/// names it directly.
/// </summary>
public class CheckRootObject
{
    public string status { get; set; }
    /// <summary>
    /// LoginHelper.CheckAuth parses this string against the member names of CheckAuthResults.
    /// </summary>
    public string code { get; set; }
    public string message { get; set; }
    /// <summary>
    /// Typed as object, so this class fixes no shape for the payload.
    /// </summary>
    public object data { get; set; }
}

namespace MINEVEX.COT.Login
{
    public class Params
    {
        public List<string> modules { get; set; }
    }

    public class StartingProcessList
    {
        public string name { get; set; }
        public bool blocking { get; set; }
        public int status { get; set; }
        public object values { get; set; }
        /// <summary>
        /// The @ prefix lets a C# keyword serve as the member name, so the JSON key "params" still
        /// matches.
        /// </summary>
        public Params @params { get; set; }
    }

    public class LicenseKey
    {
        /// <summary>
        /// Uses @ so the keyword matches the JSON key "namespace".
        /// </summary>
        public string @namespace { get; set; }
        public List<object> licenseKeys { get; set; }
    }

    public class SessionData
    {
        public string userId { get; set; }
        public string role { get; set; }
        public string email { get; set; }
        public string displayName { get; set; }
        /// <summary>
        /// A bool that is missing from the reply reads as false here, as hideRmm and azureEnable do
        /// too.
        /// </summary>
        public bool authorized { get; set; }
        public List<string> modules { get; set; }
        public List<string> provisioningModules { get; set; }
        public List<object> suspendedByBillModules { get; set;}
        public List<object> inactivatedByBillModules { get; set;}
        public List<object> suspendedByCamModules { get; set;}
        public List<object> inactivatedByCamModules { get; set;}
        public List<StartingProcessList> startingProcessList { get; set; }
        public string mspId { get; set; }
        public string mspName { get; set; }
        public string mspSubdomain { get; set; }
        public List<string> mspTypes { get; set; }
        public string mspContactEmail { get; set; }
        public string camLogin { get; set; }
        public bool hideRmm { get; set; }
        public string plainPassword { get; set; }
        public string phoneNumber { get; set; }
        public string accountAdminCamLogin { get; set; }
        public List<LicenseKey> licenseKeys { get; set; }
        public string entityType { get; set; }
        public bool azureEnable { get; set; }
        public string userOtpStatus { get; set; }
        public string userOtpConfigStatus { get; set; }
        public string browserStatus { get; set; }
        public string userPassed2FA { get; set; }
    }

    public class Data
    {
        public string token { get; set; }
        public SessionData sessionData { get; set; }
    }

    public class LoginRootObject
    {
        /// <summary>
        /// LoginHelper.Login parses this string against the member names of LoginResults.
        /// </summary>
        public string code { get; set; }
        public Data data { get; set; }
    }
}
