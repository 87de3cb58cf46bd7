/*
 * Outcomes of an OTP check: success, failed authentication, invalid OTP or invalid OTP key.
 */
namespace MINEVEX.COT.Login
{
    public enum OPTAuthResults
    {
        SUCCESS_OTP_AUTHENTICATION,

        ERR_OTP_AUTHENTICATION,

        ERR_OTP_INVALID,

        ERR_OTP_KEY_INVALID
    }
}
