/*
 * Plain settable classes hold a login reply: a code plus nested OTP key data.
 */
namespace MINEVEX.COT.Login
{
    public class OtpData
    {
        public string otpKey { get; set; }
    }
    public class LoginOtpObject
    {
        public string code { get; set; }
        public OtpData data { get; set; }
    }
}
