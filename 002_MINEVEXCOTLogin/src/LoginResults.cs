namespace MINEVEX.COT.Login
{
    /// <summary>
    /// Member names double as the server's code strings parsed in LoginHelper.Login, so renaming a
    /// member breaks that mapping.
    /// </summary>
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
    }
}
