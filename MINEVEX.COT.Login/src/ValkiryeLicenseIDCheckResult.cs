/*
 * The JSON reply of the license-registration endpoint, read by CheckCamLicenseIDInternal.
 */
namespace MINEVEX.COT.Login
{
    public class ValkiryeLicenseIDCheckResult
    {
        public string api_key { get; set; }
        public int return_code { get; set; }
        public string result_description { get; set; }
        public string result_message { get; set; }
    }
}
