using System.Net;
using MINEVEX.Core.CamLicense;

namespace UFH.Application.Providers
{
    /// <summary>
    /// This program gives out no free licences: a user signs in or enters the licence id that the
    /// licence service checks (the sign-in window), so no credential gets a licence here.
    /// </summary>
    public class CamLicenseProviderUFH : ICamLicenseProvider
    {
        public string TryGetFreeLicense(NetworkCredential credential)
        {
            return null;
        }
    }
}
