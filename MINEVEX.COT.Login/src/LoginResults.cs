/*
 * Outcomes of a login. Each first-listed name is matched against the server's code string, and the
 * alias names share the same values, so Enum.TryParse accepts either. SUCCESS_AUTHENTICATION is
 * value 0, the value TryParse writes when it fails.
 */
namespace MINEVEX.COT.Login
{
    public enum LoginResults
    {
        SUCCESS_AUTHENTICATION,

        ERR_AUTHENTICATION,

        OTP_REQUIRED,

        OTP_CONF_REQUIRED,

        ERR_MISSING_PARAM,

        ALREADY_LOGGED_IN,
        
        ERR_USER_NOT_FOUND,

        LINCENSE_AVALIABLE,
        LINCENSE_NOT_AVALIABLE,

        GUEST_AUTHENTICATION,

        CONNECTION_ERROR,

        // The names the program shows the results by, one for each server code.
        NoError = SUCCESS_AUTHENTICATION,
        AccountNotFound = ERR_AUTHENTICATION,
        MTPRequired = OTP_REQUIRED,
        MTPFailed = OTP_CONF_REQUIRED,
        CAMCredentialsException = ERR_MISSING_PARAM,
        AlreadyLoggedIn = ALREADY_LOGGED_IN,
        UserNotFound = ERR_USER_NOT_FOUND,
        NoErrorLicense = LINCENSE_AVALIABLE,
        GotWrongLicense = LINCENSE_NOT_AVALIABLE,
        GuestAccount = GUEST_AUTHENTICATION,
        InnerError = CONNECTION_ERROR,
    }
}
