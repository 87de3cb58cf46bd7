/*
 * Declares a call that tries to get a free licence id using network credentials.
 */
using System.Net;

namespace MINEVEX.Core.CamLicense
{
    public interface ICamLicenseProvider
    {
        string TryGetFreeLicense(NetworkCredential credential);
    }
}
