/*
 * Outcomes that LoginHelper.CheckAuth maps the check-auth response code string onto.
 */
namespace MINEVEX.COT.Login
{
    public enum CheckAuthResults
    {
        ERR_NOT_AUTHENTICATED,

        SUCCESS_AUTHENTICATED,

        ERR_MISSING_PARAM,
    }
}
